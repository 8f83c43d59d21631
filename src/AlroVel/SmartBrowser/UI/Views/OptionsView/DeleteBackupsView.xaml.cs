/*
 * The constructor only builds the controls declared in this view's XAML.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for DeleteBackupsView.xaml
///
public partial class DeleteBackupsView
{
    public DeleteBackupsView()
    {
        InitializeComponent();
    }
}
