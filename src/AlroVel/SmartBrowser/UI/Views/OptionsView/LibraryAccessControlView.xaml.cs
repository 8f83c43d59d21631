/*
 * The constructor only builds this view's controls from its paired XAML markup.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for LibraryAccessControlView.xaml
///
public partial class LibraryAccessControlView
{
    public LibraryAccessControlView()
    {
        InitializeComponent();
    }
}
