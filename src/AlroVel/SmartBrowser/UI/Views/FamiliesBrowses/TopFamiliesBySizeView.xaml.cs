/*
 * Code-behind for a WPF user control whose content comes solely from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for TopFamiliesBySizeView.xaml
    /// </summary>
    public partial class TopFamiliesBySizeView : UserControl
    {
        public TopFamiliesBySizeView()
        {
            // Loads the markup, and without this call the control shows nothing at run time.
            InitializeComponent();
        }
    }
}
