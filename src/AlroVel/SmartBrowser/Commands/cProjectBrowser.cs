/*
 * Opens the modeless project browser from a Revit toolbar button and decides when that button is
 * enabled. Revit enters through Execute, which stores the UIApplication and hands the command
 * object to Core. The parameterless Start opens nothing if a form named MCategoryBrowserForm is
 * reported open, and otherwise shows the browser and records a success analytics event. Any
 * exception there is shown in a message box, sent as a failed event and returned as Cancelled.
 * IsCommandAvailable gates the button by the browse permission only in the PelvitiaCloud build.
 */
using System;
using System.Windows.Forms;
using AlroVel.Common.Authorization;
using AlroVel.Common.Command;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.Revit.Extentions.Forms.Moddles;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.DAL.LibraryReaders.Cloud;
using AlroVel.SmartBrowser.DAL.XmlLibraryReaders;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.Common.Cloud;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlroVel.Utilities;
using AlroVel.Utilities.AppDomainUtils;
using System.Windows;
using AlroVel.Revit.Extentions;
using AlroVel.Revit.Extentions.Utilities;
using AlroVel.SmartBrowser.Common.Cloud.Models;
using AlroVel.SmartBrowser.Mui;
using AlroVel.SmartBrowser.UI.ViewModels.Browser;
using AlroVel.SmartBrowser.UI.Views.FamiliesBrowses;
using Application = Autodesk.Revit.ApplicationServices.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace AlroVel.SmartBrowser.Commands
{
    /// <summary>
    ///     Contains the Entry point of the library the Execute method
    ///     It uses Add-in Manager Implementation of the IExternalCommand
    ///     Interface and does not implement a DB transaction or regeneration
    /// </summary>
    [Transaction(TransactionMode.Manual)] [Regeneration(RegenerationOption.Manual)]
    public class cProjectBrowser : ICommandStart, ICommandStartEnabler, IExternalCommandAvailability
    {
        /// <summary>
        /// Named browse; read by IsCommandAvailable only when the build is PelvitiaCloud.
        /// </summary>
        public IPermission Permission { get; set; } = new AlroVel.Common.Authorization.IdentityManager.Permission()
        {
            Name = "browse"
        };

        #region Execution

        /// <summary>
        /// Assigned by Start(UIApplication) and passed to the browser manager by the parameterless
        /// Start.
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

        /// <summary>
        /// UiApp is stored before Core.Start so this object already carries it when Core receives
        /// it.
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
                // When FormUtilities reports MCategoryBrowserForm as open, the command ends as
                // Cancelled and creates no second browser.
                if (FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron("MCategoryBrowserForm")) return Result.Cancelled;
                // GroupAnnotationSymbolsAsInRevit is set in the initializer, so it is in place
                // before the browser is shown.
                var manager = new ModlessProjectBrowserManager(UiApp)
                {
                    GroupAnnotationSymbolsAsInRevit = true
                };
                manager.ShowModlesProjecBrowser();

                // Reached only if creating and showing the browser threw nothing.
                DataAnalytics.GoogleAnalytics.Ga4Helper.SendSuccessEventToGa("ToolbarProjectBrowserCmd");
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                // The localized prefix and the exception text are shown together; the command then
                // reports Cancelled rather than Failed.
                MessageBox.Show(AlroVel.SmartBrowser.Mui.SmartBrowserMui.GetString("messageProjectFamilyBrowser") + e.Message, ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = Result.Cancelled;
                DataAnalytics.GoogleAnalytics.Ga4Helper.SendFailedEventToGa("ToolbarProjectBrowserCmd");
            }

            return result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Outside PelvitiaCloud the button is always available; inside it, CanHandle<User>
            // with the browse permission decides.
            if(Core.SmartBrowserVersion != SmartBrowserType.PelvitiaCloud)
                return true;
            
            return applicationData.CanHandle<User>(Permission);
        }

        #endregion Main Method
    }
}
