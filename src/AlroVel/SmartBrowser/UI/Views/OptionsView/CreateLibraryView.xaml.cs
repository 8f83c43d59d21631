/*
 * Code-behind with no logic beyond building the XAML-declared control tree.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for CreateLibraryView.xaml
///
public partial class CreateLibraryView
{
    public CreateLibraryView()
    {
        InitializeComponent();
    }
}
