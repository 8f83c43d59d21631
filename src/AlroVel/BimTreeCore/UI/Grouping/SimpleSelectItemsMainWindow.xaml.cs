/*
 * Code-behind for a window whose DataContext must be a ViewModelBase. On first load it calls the
 * view model's ViewLoaded. On closing it asks CanClose and cancels the close when that returns
 * false. Otherwise it detaches its CloseView handler from the view model's Close event before
 * calling the view model's CloseView.
 */
using System.Windows;
using AlroVel.Common.ExtensionMethods;
using AlroVel.Wpf.Extensions.Base;
using AlroVel.Wpf.Preload;

namespace AlroVel.BimTreeCore.UI.Grouping;

public partial class SimpleSelectItemsMainWindow
{
    public SimpleSelectItemsMainWindow()
    {
        Preloader.Load();
        Closing += ViewClosing;
        Loaded += MainView_Loaded;
        InitializeComponent();
    }
    
    private void MainView_Loaded(object sender, RoutedEventArgs e)
    {
        ((ViewModelBase)DataContext).ViewLoaded();
        // Removing the handler makes ViewLoaded run only once, even if Loaded is raised again.
        Loaded -= MainView_Loaded;
    }
    /// <summary> 
    /// Handles unsubscribing itself of the ViewModel, DataContext by calling CloseView.
    /// </summary>
    private void ViewClosing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        var viewModel = (ViewModelBase)DataContext;
        if (!viewModel.CanClose(null))
        {
            e.Cancel = true;
            return;
        }
        // Detached first so that a Close raised by the view model's CloseView no longer reaches
        // this window's CloseView, which would call Close again mid-close.
        viewModel.Close -= CloseView;
        viewModel.CloseView(true);
    }
    
    public void CloseView(bool result)
    {
        DialogResult = result;
        ((ViewModelBase)DataContext).Close -= CloseView;
        Close();
    }
}
