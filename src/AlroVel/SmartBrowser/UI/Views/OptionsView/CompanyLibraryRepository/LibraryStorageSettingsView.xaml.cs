/*
 * Code-behind for a library storage settings view; its constructor only loads the layout declared
 * in XAML.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView.CompanyLibraryRepository;
///
/// Interaction logic for LibraryStorageSettingsView.xaml
///
public partial class LibraryStorageSettingsView
{
    public LibraryStorageSettingsView()
    {
        InitializeComponent();
    }
}
