/*
 * The constructor only calls InitializeComponent, so the whole layout is defined in this view's
 * XAML.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for LibraryInformationTemplateView.xaml
///
public partial class LibraryInformationTemplateView
{
    public LibraryInformationTemplateView()
    {
        InitializeComponent();
    }
}
