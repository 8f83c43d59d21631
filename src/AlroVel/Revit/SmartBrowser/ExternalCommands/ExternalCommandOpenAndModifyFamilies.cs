#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : ExternalCommandOpenAndModifyFamilies.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Opens chosen family files and lets the user modify their types' parameters
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using System.Windows.Forms;
using AlroVel.Revit.SmartBrowser.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

#endregion

namespace AlroVel.Revit.SmartBrowser.ExternalCommands
{
    /// <summary>
    /// Holds the command's body as a static method that takes the application directly.
    /// </summary>
    public static class ExternalCommandOpenAndModifyFamilies
    {
        #region Execution

        /// <summary>
        /// Lets the user pick family files, loads them into OpenAndModifyFamiliesForm and shows
        /// that form modally. The method returns Cancelled only when the file dialog is dismissed.
        /// </summary>
        public static Result ZALTEZAExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            var files = ChooseFamilyFiles(uiApp);
            if (files == null) return Result.Cancelled;

            // The using block disposes the form once ShowDialog returns.
            using (var form = new OpenAndModifyFamiliesForm(uiApp.Application))
            {
                // The returned text is written to message and shown under "Not read:". An empty
                // string shows no dialog.
                message = form.LoadFamilies(files);
                if (message.Length > 0)
                    TaskDialog.Show(form.Text, "Not read:" + Environment.NewLine + message);
                // The form opens even when some files were not read.
                form.ShowDialog();
            }
            // The result is Succeeded whatever is done in the form.
            return Result.Succeeded;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The family files the user picks, starting at the active document's folder; null when
        /// cancelled.
        /// </summary>
        private static string[] ChooseFamilyFiles(UIApplication uiApp)
        {
            // The ?. operator leaves path null when no document is active. An unsaved document has
            // an empty PathName. In both cases the dialog starts at its default folder.
            var path = uiApp.ActiveUIDocument?.Document.PathName;
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = "Family files (*.rfa)|*.rfa" })
            {
                dialog.InitialDirectory = string.IsNullOrEmpty(path) ? string.Empty : Path.GetDirectoryName(path);
                // Multiselect lets FileNames hold several paths. Cancelling gives null, which the
                // caller turns into Cancelled.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : null;
            }
        }

        #endregion
    }
}
