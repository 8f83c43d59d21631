/*
 * Code-behind for a WPF user control that loads its markup and declares a combo box selection
 * handler referenced from the XAML.
 */
using System.Runtime.ConstrainedExecution;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.LibraryRepository
{
    /// <summary>
    /// Interaction logic for StorageLocationView.xaml
    /// </summary>
    public partial class StorageLocationView : UserControl
    {
        public StorageLocationView()
        {
            // InitializeComponent builds the declared elements and hooks handlers named in the
            // markup.
            InitializeComponent();
        }

        private void comboBoxLibraryStorageLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
