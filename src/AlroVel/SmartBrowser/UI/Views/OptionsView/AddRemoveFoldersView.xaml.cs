/*
 * Code-behind whose constructor only builds the control tree declared in the paired XAML.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for AddRemoveFoldersView.xaml
///
public partial class AddRemoveFoldersView
{
    public AddRemoveFoldersView()
    {
        InitializeComponent();
    }
}
