using AlroVel.Revit.SmartBrowser.ExternalCommands;
using AlroVel.SmartBrowser.UI.ViewModels.Browser.HelperViewModels;
using Autodesk.Revit.DB;

namespace AlroVel.SmartBrowser.BusinessLogic.FamiliesLoading
{
    /// <summary>
    /// Loads the families of the checked library types into a document.
    /// </summary>
    public static class FamiliesLoader
    {
        /// <summary>
        /// Loads each family file of the checked types once, in one transaction; a family already
        /// in the document is reloaded with the library's values. Returns the loaded families.
        /// </summary>
        public static List<Family> LoadChecked(Document document, IEnumerable<oTypeSelectionViewModel> types)
        {
            var paths = types
                .Where(t => t.IsSelected && !string.IsNullOrEmpty(t.FamilyPath))
                .Select(t => t.FamilyPath!)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
            var loaded = new List<Family>();
            if (paths.Count == 0)
                return loaded;

            using (var transaction = new Transaction(document, "Load families"))
            {
                transaction.Start();
                foreach (var path in paths)
                {
                    if (document.LoadFamily(path, new ExternalCommandUpdateFamiliesFromModifyForm.OverwriteFamilyLoadOptions(), out var family) && family != null)
                        loaded.Add(family);
                }
                transaction.Commit();
            }
            return loaded;
        }
    }
}
