/*
 * Control for the selected family whose code loads its XAML and, when the parameters section is
 * expanded, reports a success event to Google Analytics.
 */
using System.Windows;
using System.Windows.Controls;
using AlroVel.DataAnalytics.GoogleAnalytics;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    public partial class SelectedFamilyView : UserControl
    {
        public SelectedFamilyView()
        {
            InitializeComponent();
        }

        private void BrowserParametersExpanded(object sender, RoutedEventArgs e)
        {
            Ga4Helper.SendSuccessEventToGa("SmartBrowserParametersOpen", "None");
        }
    }
}
