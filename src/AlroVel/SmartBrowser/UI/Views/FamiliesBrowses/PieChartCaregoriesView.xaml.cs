/*
 * Code-behind for a pie chart categories control that only loads its XAML.
 */
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    public partial class PieChartCaregoriesView : UserControl
    {
        public PieChartCaregoriesView()
        {
            InitializeComponent();
        }
    }
}
