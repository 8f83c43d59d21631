/*
 * Code-behind for a WPF user control that only builds its content from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for FamilyCollectionsView.xaml
    /// </summary>
    public partial class FamilyCollectionsView : UserControl
    {
        public FamilyCollectionsView()
        {
            // Named elements stay null until this call loads the markup.
            InitializeComponent();
        }        
    }
}
