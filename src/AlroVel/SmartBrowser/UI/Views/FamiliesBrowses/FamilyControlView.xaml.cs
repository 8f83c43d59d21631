/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for FamilyControlView.xaml
    /// </summary>
    public partial class FamilyControlView : UserControl
    {
        public FamilyControlView()
        {
            // Keep this first, since later constructor code would see unloaded elements.
            InitializeComponent();
        }
    }
}
