/*
 * Builds the view from XAML and passes clicked hyperlinks to the operating system shell.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;
///
/// Interaction logic for AdditionalInformationView.xaml
///
public partial class AdditionalInformationView
{
    public AdditionalInformationView()
    {
        InitializeComponent();
    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        // Shell execution opens the URI in its default handler, and setting Handled then stops
        // further routing of the event.
        Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) {UseShellExecute = true});
        e.Handled = true;
    }
}
