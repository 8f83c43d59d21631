/*
 * Code-behind with no members beyond a constructor that loads the XAML-declared layout.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

///
/// interaction logic for EditLibraryInfoView.xaml
///
public partial class EditLibraryInfoView
{
    public EditLibraryInfoView()
    {
        InitializeComponent();
    }
}
