using System;
using System.Windows;
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for BrowserOptionsMainView.xaml
///
public partial class BrowserOptionsMainView
{
    public BrowserOptionsMainView(OptionsMainViewModel viewModel)
    {
        InitializeComponent();
        // CloseView and the Closed handler find the view model through DataContext to unsubscribe,
        // so it must stay this view model.
        DataContext = viewModel;
        // Register the Close event handler of the view-model
        viewModel.Close += CloseView; // Event Registration
        Loaded       += OptionsMainView_Loaded;
        Closed       += OptionsMainView_Closed;
    }

    private void OptionsMainView_Loaded(object sender, RoutedEventArgs e)
    {
        if (DataContext is ViewModelBase vm)
            vm.ViewLoaded();

        // Detached after the first load so ViewLoaded runs once even if the window is loaded
        // again.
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
        // The view model is already unsubscribed here, so the Closed handler has nothing left to
        // do.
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
