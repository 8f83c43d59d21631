/*
 * Code-behind for a WPF user control whose constructor only loads the markup, so behavior comes
 * from XAML and bindings.
 */
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.CloudLibraryRepository
{
    /// <summary>
    /// Interaction logic for CloudLibraryRepositoryView.xaml
    /// </summary>
    public partial class CloudLibraryRepositoryView : UserControl
    {
        public CloudLibraryRepositoryView()
        {
            InitializeComponent();
        }

    }
}
