#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cOpenAndModifyFamilies.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Implements the toolbar button  OpenAndModifyFamilies
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces
using System.Windows.Forms;
using AlroVel.Common.Authorization;
using AlroVel.Common.Command;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.Revit.Extentions.Utilities;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.DAL.LibraryReaders.Cloud;
using AlroVel.SmartBrowser.DAL.XmlLibraryReaders;
using AlroVel.SmartBrowser.Models;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlroVel.SmartBrowser.Common.Cloud.Models;

#endregion

namespace AlroVel.SmartBrowser.Commands
{
    /// <summary>
    /// Revit reads TransactionMode.Manual, so the command opens no transaction of its own; any
    /// document changes must be made inside transactions started by the code it calls.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class cOpenAndModifyFamilies : ICommandStart, ICommandStartEnabler, IExternalCommandAvailability
    {
        /// <summary>
        /// Checked by IsCommandAvailable, and only in the PelvitiaCloud build; every other build
        /// enables the button without reading it.
        /// </summary>
        public IPermission Permission { get; set; } = new AlroVel.Common.Authorization.IdentityManager.Permission()
        {
            Name = "feature_modify"
        };

        #region Execution

        /// <summary>
        /// Set by Start(UIApplication) before the object goes to Core, and read by the
        /// parameterless Start.
        /// </summary>
        public UIApplication UiApp { get; set; }

        /// <summary>
        ///     A public method called by Add-in Manager to run the
        ///     command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Only the UIApplication is passed on; message and elements from Revit are not
            // forwarded.
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            // Stored first so that UiApp is already in place when this object is handed to
            // Core.Start.
            this.UiApp = UiApp;
            var core = new Core();
            core.Start(this);
            // The command's result is whatever Core holds in Result after its Start returns.
            return core.Result;
        }

        public Result Start()
        {
            var message = string.Empty;
            // The success event is sent before the work runs, so it is recorded whatever
            // ZALTEZAExecute returns.
            DataAnalytics.GoogleAnalytics.Ga4Helper.SendSuccessEventToGa("ToolbarRunModificationsCmd");
            // The empty message goes in by reference but is not read afterwards; the
            // ZALTEZAExecute result goes back to Revit unchanged.
            return Revit.SmartBrowser.ExternalCommands.ExternalCommandOpenAndModifyFamilies.ZALTEZAExecute(UiApp, ref message, null);
        }
        
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Builds other than PelvitiaCloud return true with no permission check.
            if (Core.SmartBrowserVersion != SmartBrowserType.PelvitiaCloud)
                return true;
            
            return applicationData.CanHandle<User>(Permission);
        }
        #endregion Main Method
    }
}
