#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cSubCategoriesDataLoadConfiguration.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Implements the toolbar button cSubCategoriesDataLoadConfiguration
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
    /// With TransactionMode.Manual Revit opens no transaction, so any document change must run
    /// inside transactions started by the called code.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class cSubCategoriesDataLoadConfiguration : ICommandStart, ICommandStartEnabler, IExternalCommandAvailability
    {
        /// <summary>
        /// Named feature_modify; read by IsCommandAvailable only when the build is PelvitiaCloud.
        /// </summary>
        public IPermission Permission { get; set; } = new AlroVel.Common.Authorization.IdentityManager.Permission()
        {
            Name = "feature_modify"
        };

        #region Execution
        /// <summary>
        /// Assigned in Start(UIApplication) and passed to ZALTEZAExecute by the parameterless
        /// Start.
        /// </summary>
        public UIApplication UiApp { get; set; }

        /// <summary>
        ///     A public method called by Add-in Manager to run the
        ///     command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Forwards only the UIApplication; message and elements from Revit are not passed on.
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            // Set before Core.Start so the object carries UiApp when Core receives it.
            this.UiApp = UiApp;
            var core = new Core();
            core.Start(this);
            // The result is whatever Core holds in Result after its Start returns.
            return core.Result;
        }

        public Result Start()
        {
            var message = string.Empty;
            // No analytics event is sent; an empty message goes in by reference with null as the
            // third argument, and the ZALTEZAExecute result goes straight back to Revit.
            return Revit.SmartBrowser.ExternalCommands.ExternalCommandSubCategoriesDataLoadConfiguration.ZALTEZAExecute(UiApp, ref message, null);
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Non-PelvitiaCloud builds return true without a check; PelvitiaCloud asks
            // CanHandle<User> with feature_modify.
            if (Core.SmartBrowserVersion != SmartBrowserType.PelvitiaCloud)
                return true;
            
            return applicationData.CanHandle<User>(Permission);
        }
        #endregion Main Method
    }
}
