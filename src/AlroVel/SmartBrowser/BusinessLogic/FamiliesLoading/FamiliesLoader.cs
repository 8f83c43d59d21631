using AlroVel.Revit.SmartBrowser.ExternalCommands;
using AlroVel.SmartBrowser.UI.ViewModels.Browser.HelperViewModels;
using Autodesk.Revit.DB;

namespace AlroVel.SmartBrowser.BusinessLogic.FamiliesLoading
{
    /// <summary>
    /// Loads the checked library types into a document.
    /// </summary>
    public static class FamiliesLoader
    {
        /// <summary>
        /// Loads each checked type by itself, in one transaction; a type already in the document is
        /// reloaded with the library's values. Returns the families of the loaded types.
        /// </summary>
        public static List<Family> LoadChecked(Document document, IEnumerable<oTypeSelectionViewModel> types)
        {
            var selected = types.Where(t => t.IsSelected && !string.IsNullOrEmpty(t.FamilyPath)).ToList();
            var loaded = new List<Family>();
            if (selected.Count == 0)
                return loaded;

            using (var transaction = new Transaction(document, "Load families"))
            {
                transaction.Start();
                foreach (var type in selected)
                {
                    if (document.LoadFamilySymbol(type.FamilyPath!, type.Name!, new ExternalCommandUpdateFamiliesFromModifyForm.OverwriteFamilyLoadOptions(), out var symbol)
                        && symbol != null && !loaded.Contains(symbol.Family))
                        loaded.Add(symbol.Family);
                }
                transaction.Commit();
            }
            return loaded;
        }
    }
}
