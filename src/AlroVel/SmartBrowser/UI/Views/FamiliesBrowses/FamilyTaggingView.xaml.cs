/*
 * Code-behind for a tagging control that logs mouse enter and leave to the trace output and tells
 * the families tree view model whether the tags area should stay open.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for FamilyTaggingView.xaml
    /// </summary>
    public partial class FamilyTaggingView : UserControl
    {
        public FamilyTaggingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both handlers cast DataContext directly, so the control must sit under a
        /// FamiliesTreeViewModel; any other or null context throws.
        /// </summary>
        private void FamilyTaggingView_MouseLeave(object sender, MouseEventArgs e)
        {
            Trace.WriteLine("FamilyTaggingView_MouseLeave");
            ((AlroVel.SmartBrowser.UI.ViewModels.Browser.BrowserTreeOrganizer.FamiliesTreeViewModel)DataContext).SetTagsStaysOpenValue(false);
        }

        private void FamilyTaggingView_MouseEnter(object sender, MouseEventArgs e)
        {
            Trace.WriteLine("FamilyTaggingView_MouseEnter");
            ((AlroVel.SmartBrowser.UI.ViewModels.Browser.BrowserTreeOrganizer.FamiliesTreeViewModel)DataContext).SetTagsStaysOpenValue(true);
        }
    }
}
