/*
 * Hosts a CompanyLibraryRepositoryViewModel in a dialog window and tells it once when the window
 * has loaded. The view model's Close event sets the dialog result and closes the window. Both
 * closing paths unsubscribe from Close so the view model keeps no reference to this window.
 */
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using System.Windows;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for SimpleBrowserOptionsMainView.xaml
/// </summary>
public partial class SimpleBrowserOptionsMainView : Window
{
    public SimpleBrowserOptionsMainView(CompanyLibraryRepositoryViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;

        viewModel.Close += CloseView;
        Loaded += OptionsMainView_Loaded;
        Closed += OptionsMainView_Closed;
    }
    void OptionsMainView_Loaded(object sender, RoutedEventArgs e)
    {
        // Switching to manual sizing after the first layout keeps the content-derived size but
        // stops further automatic resizing.
        SizeToContent = SizeToContent.Manual;
          (DataContext as AlroVel.Wpf.Extensions.Base.ViewModelBase)?.ViewLoaded();

        // Detaching here makes ViewLoaded run only on the first Loaded event.
        Loaded -= OptionsMainView_Loaded;
    }

    private void CloseView(bool result)
    {
        // DialogResult can only be set on a window opened with ShowDialog.
        DialogResult = result;
        if (DataContext is AlroVel.Wpf.Extensions.Base.ViewModelBase viewModel)
            viewModel.Close -= CloseView;

        // The Closed handler is detached because this path has already unsubscribed from Close.
        Closed -= OptionsMainView_Closed;
        Close();
    }

    void OptionsMainView_Closed(object sender, EventArgs e)
    {
        if (DataContext is AlroVel.Wpf.Extensions.Base.ViewModelBase viewModel)
            viewModel.Close -= CloseView;
    }
}
