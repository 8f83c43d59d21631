using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.CloudLibraryRepository;

public partial class CloudLibraryRepositoryView : UserControl
{
    public CloudLibraryRepositoryView()
    {
        // Assigns the public comboBoxLibraryCloudName field, which stays null before this call.
        InitializeComponent();
    }
}
