/*
 * Code-behind with no logic beyond loading the control tree declared in XAML.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for LibraryInformationView.xaml
///
public partial class LibraryInformationView
{
    public LibraryInformationView()
    {
        InitializeComponent();
    }
}
