using System;
using System.Windows;
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for FullOptionsMainView.xaml
///
public partial class FullOptionsMainView
{
    ///
    /// Interaction logic for FullOptionsMainView.xaml
    ///
    public FullOptionsMainView(FullOptionsMainViewModel viewModel)
    {
        InitializeComponent();

        // With a null view model, DataContext stays unset, so ViewLoaded never runs and no close
        // request can reach the window.
        if (viewModel != null)
        {
            DataContext = viewModel;
            // Register the Close event handler of the view-model
            viewModel.Close += CloseView; // Event Registration
        }
        Loaded += OptionsMainView_Loaded;
        Closed += OptionsMainView_Closed;
    }

    private void OptionsMainView_Loaded(object sender, RoutedEventArgs e)
    {
        // The window first sizes to its content; switching to Manual afterwards stops later
        // content changes from resizing it.
        SizeToContent = SizeToContent.Manual;//set min and max width and height of root view from xaml 
        if (DataContext is ViewModelBase vm)
            vm.ViewLoaded();

        // Detached after the first load so ViewLoaded runs once.
        Loaded -= OptionsMainView_Loaded;
    }

    ///
    /// Handle the Close event in the view-model to close the View Dialog
    ///
    private void CloseView(bool result)
    {
        // Only valid while the window is shown with ShowDialog; otherwise WPF throws
        // InvalidOperationException.
        DialogResult = result;
        if (DataContext is ViewModelBase viewModel) viewModel.Close -= CloseView;
        Closed -= OptionsMainView_Closed;
        Close();
    }

    private void OptionsMainView_Closed(object sender, EventArgs e)
    {
        // Covers closing by other means, such as the title bar, so the view model keeps no
        // reference to the closed window.
        if (DataContext is ViewModelBase viewModel) viewModel.Close -= CloseView;
    }
}
