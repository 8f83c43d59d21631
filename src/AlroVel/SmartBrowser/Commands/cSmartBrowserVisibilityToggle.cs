#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cSmartBrowserVisibilityToggle.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Implements the toolbar button cSmartBrowserVisibilityToggle - this toggles the visibily of the dockable pane
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------

#endregion

#region Namespaces

using System;
using AlroVel.Common.Command;
using AlroVel.Common.UI.RevitMenuItems;
using AlroVel.DataAnalytics.GoogleAnalytics;
using AlroVel.Revit.SmartBrowser.LoggerUtilities;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.UI.ViewModels.Browser;
using AlroVel.SmartBrowser.UI.ViewModels.Events;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Prism.Events;

#endregion

namespace AlroVel.SmartBrowser.Commands
{
    /// <summary>
    ///     Contains the Entry point of the library the Execute method
    ///     It uses Add-in Manager Implementation of the IExternalCommand
    ///     Interface and does not implement a DB transaction or regeneration
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class cSmartBrowserVisibilityToggle : ICommandStart
    {
        /// <summary>
        /// Set only through SetEvent and null until then; Start skips publishing while it is null.
        /// </summary>
        private static IEventAggregator _eventAggregator;
        /// <summary>
        /// Must be assigned before Start or a LoginFailureEvent runs, since both call it without a
        /// null check; in Start a null here is caught and logged.
        /// </summary>
        public static DockablePaneToggleButton SmartBorwserDockablePane;
        public static Guid SmartBrowserDockPaneId;
        public static DockablePaneId SmartBrowserDockDockablePaneId;
        /// <summary>
        /// Each call subscribes LoginFailure on the aggregator passed in and replaces the
        /// aggregator that Start publishes to.
        /// </summary>
        public static void SetEvent(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<LoginFailureEvent>().Subscribe(LoginFailure);
        }

        private static void LoginFailure()
        {
            // Runs the same toggle pair as Start, so a login failure flips the pane just as a
            // button press does.
            SmartBorwserDockablePane.Toggle();
            SmartBorwserDockablePane.ToggleDockVisibility();
        }

        #region Execution

        /// <summary>
        /// Assigned in Start(UIApplication); the toggle work in the parameterless Start does not
        /// read it.
        /// </summary>
        public UIApplication UiApp { get; set; }

        /// <summary>
        ///     A public method called by Add-in Manager to run the
        ///     command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            this.UiApp = UiApp;
            // UiApp is stored first so this object carries it when handed to Core.Start.
            Core core = new Core();
            core.Start(this);

            return core.Result;
        }

        public Result Start()
        {
            Result result = Result.Succeeded;
            try
            {
                // Both calls run before ToggleState is read, so the check below sees the state
                // left by this press.
                SmartBorwserDockablePane.Toggle();
                SmartBorwserDockablePane.ToggleDockVisibility();
                // MainVisibilityChangedEvent is published only when the pane ends visible and
                // SetEvent has supplied an aggregator; a press that hides the pane publishes
                // nothing.
                if(SmartBorwserDockablePane.ToggleState == ToggleStatus.VisibilityTrue && _eventAggregator != null)
                    _eventAggregator.GetEvent<MainVisibilityChangedEvent>().Publish();

                // Sent only when the toggle and any publish finished without an exception.
                Ga4Helper.SendSuccessEventToGa("ToolbarFamilyBrowserCmd");
            }
            catch (Exception e)
            {
                // The exception is logged and a failed event sent, but result is not changed, so
                // Revit receives Succeeded in either case.
                LoggingUtilities.WriteToLogFile(e.Message);
                Ga4Helper.SendFailedEventToGa("ToolbarFamilyBrowserCmd");
            }

            return result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        #endregion Main Method
    }
}
