/*
 * Code-behind for a WPF user control whose constructor only loads the markup, so behavior comes
 * from XAML and bindings.
 */
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.CompanyLibraryRepository
{
    /// <summary>
    /// Interaction logic for CompanyStorageLocationView.xaml
    /// </summary>
    public partial class CompanyStorageLocationView : UserControl
    {
        public CompanyStorageLocationView()
        {
            InitializeComponent();
        }
    }
}
