#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : ExternalCommandTransferUnits.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Sets the active document's units into the family files of a chosen folder
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Application = Autodesk.Revit.ApplicationServices.Application;

#endregion

namespace AlroVel.Revit.SmartBrowser.ExternalCommands
{
    public static class ExternalCommandTransferUnits
    {
        #region Execution

        public static Result ZALTEZAExecute(UIApplication uiApp, ref string message, ElementSet elements, string filter)
        {
            var folder = ExternalCommandUpgradeFamilies.ChooseFolder(uiApp);
            if (folder == null) return Result.Cancelled;

            message = TransferUnits(uiApp.Application, uiApp.ActiveUIDocument.Document.GetUnits(), folder, filter);
            TaskDialog.Show("Transfer units", message);
            return Result.Succeeded;
        }

        /// <summary>
        /// Sets the units into every file of the folder that matches the filter and saves it.
        /// Returns the report.
        /// </summary>
        public static string TransferUnits(Application application, Units units, string folder, string filter)
        {
            return ExternalCommandUpgradeFamilies.ProcessFolder(application, folder, filter, doc =>
            {
                using (var transaction = new Transaction(doc, "Transfer units"))
                {
                    transaction.Start();
                    doc.SetUnits(units);
                    transaction.Commit();
                }
                doc.Save();
            }, "received the units");
        }

        #endregion
    }
}
