/*
 * Code-behind whose constructor only builds the control tree declared in the paired XAML file.
 */
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for LibraryInformationReviewView.xaml
///
public partial class LibraryInformationReviewView
{
    public LibraryInformationReviewView()
    {
        InitializeComponent();
    }
}
