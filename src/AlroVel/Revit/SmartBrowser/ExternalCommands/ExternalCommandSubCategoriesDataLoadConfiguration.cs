#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : ExternalCommandSubCategoriesDataLoadConfiguration.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Lets the user choose the subcategories whose data the browser loads
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using System.Windows.Forms;
using AlroVel.Revit.SmartBrowser.Forms;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

#endregion

namespace AlroVel.Revit.SmartBrowser.ExternalCommands
{
    public static class ExternalCommandSubCategoriesDataLoadConfiguration
    {
        #region Execution

        public static Result ZALTEZAExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            var doc = uiApp.ActiveUIDocument.Document;
            var categories = doc.Settings.Categories.Cast<Category>()
                .Where(c => c.SubCategories.Cast<Category>().Any())
                .OrderBy(c => c.Name)
                .ToList();
            if (categories.Count == 0)
            {
                message = "The document has no subcategories.";
                TaskDialog.Show("Subcategories data load configuration", message);
                return Result.Succeeded;
            }

            var saved = SubCategoriesDataLoadSettings.Load();
            using (var form = new SubCategoriesDataLoadConfigurationForm(categories, saved))
            {
                if (form.ShowDialog() != DialogResult.OK) return Result.Cancelled;

                // Choices kept for subcategories this document does not hold stay as they were.
                var listed = new HashSet<string>(form.ListedKeys);
                SubCategoriesDataLoadSettings.Save(saved.Where(k => !listed.Contains(k)).Concat(form.CheckedKeys));
            }
            return Result.Succeeded;
        }

        #endregion
    }
}
