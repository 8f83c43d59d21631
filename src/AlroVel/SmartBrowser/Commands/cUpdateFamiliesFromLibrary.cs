#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cUpdateFamiliesFromLibrary.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Implements the toolbar button  cUpdateFamiliesFromLibrary
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using System.IO;
using System.Windows.Forms;
using AlroVel.Common.Authorization;
using AlroVel.Common.Command;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.Revit.Extentions.Utilities;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.Common.Cloud;
using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.DAL.LibraryReaders.Cloud;
using AlroVel.SmartBrowser.DAL.XmlLibraryReaders;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.Mui;
using AlroVel.Utilities;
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
    public class cUpdateFamiliesFromLibrary : ICommandStart, ICommandStartEnabler, IExternalCommandAvailability
    {
        /// <summary>
        /// Named browse rather than feature_modify; it matters only through IsCommandAvailable in
        /// the PelvitiaCloud build.
        /// </summary>
        public IPermission Permission { get; set; } = new AlroVel.Common.Authorization.IdentityManager.Permission()
        {
            Name = "browse"
        };


        #region Execution
        /// <summary>
        /// Assigned in Start(UIApplication) and passed to ZALTEZAExecute when libraries are found.
        /// </summary>
        public UIApplication UiApp { get; set; }

        /// <summary>
        ///     A public method called by Add-in Manager to run the
        ///     command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Only the UIApplication is forwarded; message and elements from Revit are not passed
            // on.
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            // Stored before Core.Start so this object carries UiApp when Core receives it.
            this.UiApp = UiApp;
            var core = new Core();
            core.Start(this);
            return core.Result;
        }

        public Result Start()
        {
            // Four sources feed the configuration provider: library locations for the current
            // build, then local, company and cloud library configurations.
            var libraryTypeRepository = new BrowserLibraryLocationRepositoryFactory(Core.SmartBrowserVersion).Construct();
            var localRepository = new LibrariesConfigFactory().Construct();
            var companyRepository = new CompanyLibrariesConfigFactory().Construct();
            // Only the PelvitiaCloud build gives the cloud configuration a CloudReader, limited to
            // the workspace id favorites; every other build passes null to SetCloudReader.
            var cloudRepository = new CloudLibrariesConfigFactory()
                .SetCloudReader(
                    Core.SmartBrowserVersion == SmartBrowserType.PelvitiaCloud ?
                    new CloudReader().SetWorkspaceIdsToFilter("favorites") :
                    null)
                .Construct();

            // The provider takes the build type and all four repositories; a null result from
            // Provide is handled by the null-conditional check below.
            var browserLibraresConfigurationProvider = new SmartBrowserLibraresConfigurationProvider(
                Core.SmartBrowserVersion,
                libraryTypeRepository,
                localRepository,
                companyRepository,
                cloudRepository
            );
            var browserLibrariesConfiguration = browserLibraresConfigurationProvider.Provide();
            // Created on every run but used only on the success path.
            var xmlLibrariesFactory = new FamiliesXmlLibraryRepositoryFactory();

            // A null configuration, a null AvailableLibraries or an empty list all take the
            // failure branch; with zero available libraries the command returns Failed and opens
            // nothing.
            if (!CollectionUtils.IsNullOrEmptyIList(browserLibrariesConfiguration?.AvailableLibraries))
            {
                var message = string.Empty;
                // Sent before the update runs, so it records only that at least one library was
                // available.
                DataAnalytics.GoogleAnalytics.Ga4Helper.SendSuccessEventToGa("ToolbarUpdateFamiliesInProjectCmd");
                // The whole configuration and the XML repository factory go to ZALTEZAExecute,
                // whose result is returned to Revit.
                return Revit.SmartBrowser.ExternalCommands.ExternalCommandUpdateFamiliesFromModifyForm.ZALTEZAExecute(
                    UiApp,
                    ref message,
                    null,
                    browserLibrariesConfiguration,
                    xmlLibrariesFactory
                    );
            }
            else
            {
                // Only a failed event is sent and Failed returned; no message text is set for
                // Revit.
                DataAnalytics.GoogleAnalytics.Ga4Helper.SendFailedEventToGa("ToolbarUpdateFamiliesInProjectCmd");
                return Result.Failed;
            }
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Outside PelvitiaCloud the command is always available; inside it, CanHandle<User>
            // with the browse permission decides.
            if (Core.SmartBrowserVersion != SmartBrowserType.PelvitiaCloud)
                return true;
            
            return applicationData.CanHandle<User>(Permission);
        }
        #endregion Main Method
    }
}
