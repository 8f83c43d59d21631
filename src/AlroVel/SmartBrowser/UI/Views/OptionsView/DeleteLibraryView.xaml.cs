/*
 * Code-behind that only loads the paired XAML layout when constructed.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for DeleteLibraryView.xaml
///
public partial class DeleteLibraryView
{
    public DeleteLibraryView()
    {
        InitializeComponent();
    }
}
