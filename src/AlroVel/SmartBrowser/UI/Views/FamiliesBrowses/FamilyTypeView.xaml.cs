/*
 * Code-behind for a WPF user control defined entirely by its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for FamilyTypeView.xaml
    /// </summary>
    public partial class FamilyTypeView : UserControl
    {
        public FamilyTypeView()
        {
            // Parses the markup and hooks up the named fields and handlers declared there.
            InitializeComponent();
        }        
    }
}
