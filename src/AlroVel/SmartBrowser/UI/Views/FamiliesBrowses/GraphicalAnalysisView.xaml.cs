/*
 * A window bound to a graphical analysis view model that closes itself when the view model raises
 * Close and detaches that handler once closed. It opens at 700 by 550, placed by the mouse on
 * first load.
 */
using System.Windows;
using AlroVel.Common.UI;
using AlroVel.SmartBrowser.UI.ViewModels.Browser;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    public partial class GraphicalAnalysisView
    {
        public GraphicalAnalysisView(GraphicalAnalysisViewModel graphicalAnalysisVm)
        {
            InitializeComponent();

            if (graphicalAnalysisVm is not null)
            {
                DataContext = graphicalAnalysisVm;
                graphicalAnalysisVm.Close += CloseView;
            }

            Loaded += ViewLoaded;
            Closed += ViewClosed;

            Height = 550;
            Width = 700;
        }

        private void ViewLoaded(object sender, RoutedEventArgs e)
        {
            WindowStateSettingsHelper.SetFormLocationByMouse(this);
            // Unsubscribing keeps the mouse-based placement to the first Loaded event only.
            Loaded -= ViewLoaded;
        }

        private void CloseView(bool result)
        {
            Close();
        }

        private void ViewClosed(object sender, System.EventArgs e)
        {
            // The empty catch absorbs a null or foreign DataContext, since the constructor skips
            // subscribing when given null.
            try
            {
                ((GraphicalAnalysisViewModel)DataContext).Close -= CloseView;
            }
            catch
            {
            }
        }
    }
}
