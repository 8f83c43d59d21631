#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : ExternalCommandPurgeFamily.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Deletes the family types no instance uses and the families left without a type
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

#endregion

namespace AlroVel.Revit.SmartBrowser.ExternalCommands
{
    public static class ExternalCommandPurgeFamily
    {
        #region Execution

        /// <summary>
        /// Deletes, in one transaction, each family type that no FamilyInstance uses, and each
        /// family whose types are all unused. What was removed is written to message and shown in a
        /// dialog.
        /// </summary>
        public static Result ZALTEZAExecute(UIApplication uiApp, ref string message, ElementSet elements)
        {
            var doc = uiApp.ActiveUIDocument.Document;
            // The set is keyed on the id's Value, so a type appears once however many instances
            // use it.
            var usedSymbolIds = new HashSet<long>(new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>().Where(i => i.Symbol != null).Select(i => i.Symbol.Id.Value));

            var idsToDelete = new List<ElementId>();
            var removed = new List<string>();
            // Sorting by name makes the report list families alphabetically.
            foreach (var family in new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().OrderBy(f => f.Name))
            {
                var symbolIds = family.GetFamilySymbolIds();
                // Example: a family with types A, B and C where only B is placed gives unusedIds A
                // and C, so only those two are deleted.
                var unusedIds = symbolIds.Where(id => !usedSymbolIds.Contains(id.Value)).ToList();
                // A family keeps at least one type, so a family with no used type goes as a whole.
                if (unusedIds.Count == symbolIds.Count)
                {
                    // A family with no types at all also lands here, since 0 equals 0.
                    idsToDelete.Add(family.Id);
                    removed.Add(family.Name);
                    // Continuing skips listing the family's types, so the whole family appears
                    // once in the report.
                    continue;
                }
                foreach (var id in unusedIds)
                {
                    idsToDelete.Add(id);
                    // Each type is reported as "Family : Type".
                    removed.Add(family.Name + " : " + doc.GetElement(id).Name);
                }
            }

            // With nothing to remove, no transaction is opened and the result is still Succeeded.
            if (removed.Count == 0)
            {
                message = "Nothing to purge: every family type in the project is used.";
                TaskDialog.Show("Purge families", message);
                return Result.Succeeded;
            }

            using (var transaction = new Transaction(doc, "Purge families"))
            {
                transaction.Start();
                // All ids go into one Delete call; elements that depend on them may be deleted
                // with them and are not listed.
                doc.Delete(idsToDelete);
                transaction.Commit();
            }

            // The count is the number of report entries; a whole family counts once, not once per
            // type.
            message = "Removed " + removed.Count + " unused families and types:" + Environment.NewLine + string.Join(Environment.NewLine, removed);
            TaskDialog.Show("Purge families", message);
            return Result.Succeeded;
        }

        #endregion
    }
}
