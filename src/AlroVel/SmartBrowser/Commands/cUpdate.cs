#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cUpdate.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Opens the update download page
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces
using System.IO;
using Ac.Gui.Controls;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.AppApi.Controllers.Interfaces;

#endregion

namespace AlroVel.SmartBrowser.Commands
{
    /// <summary>
    ///     Contains the Entry point of the library the Execute method
    ///     It uses Add-in Manager Implementation of the IExternalCommand
    ///     Interface and does not implement a DB transaction or regeneration
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Journaling(JournalingMode.NoCommandData)]
    public class cUpdate : IExternalCommand, ISmartRevitAppWithResult
    {
        /// <summary>
        ///     A public method called by Add-in Manager to run the
        ///     command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Runs outside Core, so no permission or availability check applies. The command is
            // ReadOnly and never changes the model.
            return Start(commandData.Application);
        }

        /// <summary>
        /// Fallback used when the component defines no "UpdateUrl" parameter.
        /// </summary>
        public static string UpdateUrl = "http://downloads.vendor.example/Smart-Browser-download-page/";

        /// <summary>
        /// A component parameter overrides the default. Only null falls back, so an empty parameter
        /// value is returned as it is.
        /// </summary>
        public static string GetUpdateURL()
        {
            var param = CurrentComponent.Component.Parameters.GetValue("UpdateUrl");
            if (param != null)
            {
                return param;
            }
            else
            {
                return UpdateUrl;
            }
        }

        public Result Start(UIApplication UiApp)
        {
            HttpLinkLauncher.OpenLink( GetUpdateURL() );
            return Result.Succeeded;
        }
    }
}
