#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : ExternalCommandUpgradeFamilies.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Opens the files of a chosen folder and saves them in the running version
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Application = Autodesk.Revit.ApplicationServices.Application;

#endregion

namespace AlroVel.Revit.SmartBrowser.ExternalCommands
{
    public static class ExternalCommandUpgradeFamilies
    {
        #region Execution

        /// <summary>
        /// filter: file patterns separated by '|', e.g. "*.rvt|*.rte".
        /// </summary>
        public static Result ZALTEZAExecute(UIApplication uiApp, ref string message, ElementSet elements, string filter)
        {
            var folder = ChooseFolder(uiApp);
            if (folder == null) return Result.Cancelled;

            message = UpgradeFolder(uiApp.Application, folder, filter);
            TaskDialog.Show("Upgrade", message);
            return Result.Succeeded;
        }

        /// <summary>
        /// Opens every file of the folder that matches the filter, saves it in the running version
        /// and closes it. Returns the report.
        /// </summary>
        public static string UpgradeFolder(Application application, string folder, string filter)
        {
            return ProcessFolder(application, folder, filter, doc => doc.Save(), "upgraded to version " + application.VersionNumber);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The folder the user picks, starting at the active document's folder; null when cancelled.
        /// </summary>
        internal static string ChooseFolder(UIApplication uiApp)
        {
            var path = uiApp.ActiveUIDocument?.Document.PathName;
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = string.IsNullOrEmpty(path) ? string.Empty : Path.GetDirectoryName(path);
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }

        /// <summary>
        /// Opens each file matching one of the '|'-separated patterns, runs the work on it and closes
        /// it; a file whose opening or work throws is listed as failed.
        /// </summary>
        internal static string ProcessFolder(Application application, string folder, string filter, Action<Document> work, string doneText)
        {
            var files = filter.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .SelectMany(pattern => Directory.GetFiles(folder, pattern.Trim()))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(f => f)
                .ToList();

            var done = 0;
            var failed = new List<string>();
            foreach (var file in files)
            {
                Document doc = null;
                try
                {
                    doc = application.OpenDocumentFile(file);
                    work(doc);
                    done++;
                }
                catch (Exception e)
                {
                    failed.Add(Path.GetFileName(file) + ": " + e.Message);
                }
                finally
                {
                    doc?.Close(false);
                }
            }

            var report = done + " of " + files.Count + " files " + doneText + ".";
            if (failed.Count > 0)
                report += Environment.NewLine + "Failed:" + Environment.NewLine + string.Join(Environment.NewLine, failed);
            return report;
        }

        #endregion
    }
}
