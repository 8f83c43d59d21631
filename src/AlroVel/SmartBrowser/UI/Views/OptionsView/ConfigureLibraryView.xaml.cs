/*
 * The constructor only loads the XAML layout, so all visible content and behaviour come from the
 * markup.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for ConfigureLibraryView.xaml
///
public partial class ConfigureLibraryView
{
    public ConfigureLibraryView()
    {
        InitializeComponent();
    }
}
