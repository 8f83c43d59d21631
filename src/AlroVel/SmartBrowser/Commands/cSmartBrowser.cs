#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cSmartBrowser.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Implements the toolbar launcher for the browser tool
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using System;
using System.Windows;
using AlroVel.Common.Command;
using AlroVel.Revit.SmartBrowser.LoggerUtilities;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewProviders;
using AlroVel.SmartBrowser.UI.ViewModels.Browser;
using AlroVel.SmartBrowser.UI.Views.FamiliesBrowses;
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
    public class cSmartBrowser : ICommandStart
    {
        #region Execution

        public UIApplication UiApp { get; set; }

        /// <summary>
        ///     A public method called by Add-in Manager to run the
        ///     command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// UiApp must be set before Core starts, because Core calls back into the parameterless
        /// Start, which reads it.
        /// </summary>
        public Result Start(UIApplication UiApp)
        {
            this.UiApp = UiApp;
            var core = new Core();
            core.Start(this);

            return core.Result;
        }

        public Result Start()
        {
            var result = Result.Succeeded;
            try
            {
                // A new EventAggregator is created on each run, so events published inside this
                // window reach only this window's view models.
                var browserMainViewModelProvider = new SmartBrowserMainViewModelProvider(Core.SmartBrowserVersion, new AlroVel.Common.Excecutors.Implementations.ActionExecutor(UiApp), new EventAggregator());
                var smartBrowserMainView = new SmartBrowserMainView(browserMainViewModelProvider);
                // The host window has a fixed size of 420 by 600. ShowDialog blocks until the user
                // closes it.
                var window = new Window { Content = smartBrowserMainView, Height = 420, Width = 600 };
                window.ShowDialog();
            }
            catch (Exception e)
            {
                // A failure to build or show the browser is logged and reported to Revit as Failed.
                LoggingUtilities.WriteToLogFile(e.Message);
                result = Result.Failed;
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
