/*
 * WPF user control code-behind whose constructor only loads the XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for TagsListView.xaml
    /// </summary>
    public partial class TagsListView : UserControl
    {
        public TagsListView()
        {
            // Code added here should follow this call, because named elements exist only
            // afterwards.
            InitializeComponent();
        }
    }
}
