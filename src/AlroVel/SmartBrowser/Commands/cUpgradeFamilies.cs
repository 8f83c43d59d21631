#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cUpgradeFamilies.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Implements the toolbar button that upgrades family files
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces
using AlroVel.Common.Authorization;
using AlroVel.Common.Command;
using AlroVel.DataAnalytics.GoogleAnalytics;
using AlroVel.Revit.Extentions.Utilities;
using AlroVel.SmartBrowser.Models;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlroVel.SmartBrowser.Common.Cloud.Models;

#endregion

namespace AlroVel.SmartBrowser.Commands
{
    /// <summary>
    ///     Contains the Entry point of the library the Execute method
    ///     It uses Add-in Manager Implementation of the IExternalCommand
    ///     Interface and does not implement a DB transaction or regeneration
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class cUpgradeFamilies : ICommandStart, ICommandStartEnabler, IExternalCommandAvailability
    {
        /// <summary>
        /// Checked only in the cloud edition. It shares the "feature_modify" permission name with
        /// the other editing commands.
        /// </summary>
        public IPermission Permission { get; set; } = new AlroVel.Common.Authorization.IdentityManager.Permission()
        {
            Name = "feature_modify"
        };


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
            var message = string.Empty;
            // The event is sent before the upgrade runs, so it counts launches, not outcomes.
            Ga4Helper.SendSuccessEventToGa("ToolbarUpgradeFamiliesCmd");
            // The "*.rfa" filter limits this command to family files. Project upgrades use the
            // same command with a different filter.
            return Revit.SmartBrowser.ExternalCommands.ExternalCommandUpgradeFamilies.ZALTEZAExecute(UiApp, ref message, null, "*.rfa");
        }

        /// <summary>
        /// Outside the cloud edition this is always enabled. In the cloud edition it needs the
        /// "feature_modify" permission.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (Core.SmartBrowserVersion != SmartBrowserType.PelvitiaCloud)
                return true;
            
            return applicationData.CanHandle<User>(Permission);
        }
        #endregion Main Method
    }
}
