/*
 * Holds FamilyModel, the shared helper that makes a new temp folder and opens a document, written
 * as pipe-separated record lines, in a fresh UIApplication. Also checks that purging families
 * removes unused types and families and that a second run finds nothing.
 */
using System.IO;
using AlroVel.Revit.SmartBrowser.ExternalCommands;
using AlroVel.SmartBrowser.Commands;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlroVel.SmartBrowser.Tests
{
    internal static class FamilyModel
    {
        public static string Folder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static UIApplication Open(string path, params string[] lines)
        {
            // The record lines become the document's contents. OpenAndActivateDocument then makes
            // it the active document that commands read through ActiveUIDocument.
            File.WriteAllLines(path, lines);
            var uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            uiApp.OpenAndActivateDocument(path);
            return uiApp;
        }
    }

    public class PurgeTests
    {
        [Fact]
        public void PurgeRemovesUnusedTypesAndFamiliesAndASecondRunFindsNothing()
        {
            // Door has one used type, 101, placed by instance 200, and one unused type. Window has
            // no instances, so both its types are unused and then so is the family itself.
            var uiApp = FamilyModel.Open(Path.Combine(FamilyModel.Folder(), "p.rvt"), "Document|Project|2023",
                "Category|-2000023|Doors|Model", "Family|100|Door|-2000023", "FamilySymbol|101|Used|100",
                "FamilySymbol|102|Unused|100", "Family|110|Window|-2000023", "FamilySymbol|111|A|110",
                "FamilySymbol|112|B|110", "FamilyInstance|200|101");
            var doc = uiApp.ActiveUIDocument.Document;

            Assert.Equal(Result.Succeeded, new commandPurgeFamily().Start(uiApp));
            // Only the door family, its used type and the instance remain.
            Assert.Equal(new long[] { 100, 101, 200 }, new FilteredElementCollector(doc).Select(e => e.Id.Value).OrderBy(v => v));

            var message = "";
            // The second run goes through ZALTEZAExecute, reports "Nothing to purge" in the
            // message and deletes no element.
            Assert.Equal(Result.Succeeded, ExternalCommandPurgeFamily.ZALTEZAExecute(uiApp, ref message, null));
            Assert.StartsWith("Nothing to purge", message);
            Assert.Equal(3, new FilteredElementCollector(doc).Count());
        }
    }
}
