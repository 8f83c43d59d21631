/*
 * The constructor only calls InitializeComponent, which builds the control tree defined in XAML.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for DownloadLibraryView.xaml
///
public partial class DownloadLibraryView
{
    public DownloadLibraryView()
    {
        InitializeComponent();
    }
}
