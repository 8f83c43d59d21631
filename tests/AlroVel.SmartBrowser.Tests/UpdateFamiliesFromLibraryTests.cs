/*
 * Checks the update-from-library command. The active library is chosen in the libraries
 * configuration stored under SettingsFolder. The command lists the project families that library
 * holds, and confirming reloads them so their types take the library's values. A missing
 * configuration fails the command. CantReplaceWarningSwallower is checked on its own to roll back
 * a transaction only when a cannot-make-type failure is posted. Each test runs with
 * SettingsFolder.Path pointed at its own folder, and Dispose restores the old path.
 */
using System.IO;
using System.Windows.Forms;
using AlroVel.Revit.Extentions.Forms;
using AlroVel.Revit.SmartBrowser.Forms;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using AlroVel.SmartBrowser.Commands;
using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlroVel.SmartBrowser.Tests
{
    public class UpdateFamiliesFromLibraryTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the previous path
        /// before it is replaced, and Dispose can put it back.
        /// </summary>
        private readonly string _oldFolder = SettingsFolder.Path;
        private readonly string _folder = FamilyModel.Folder();

        public UpdateFamiliesFromLibraryTests()
        {
            SettingsFolder.Path = _folder;
        }

        public void Dispose()
        {
            SettingsFolder.Path = _oldFolder;
        }

        /// <summary>
        /// One door family, 100, with type 900, 101, whose Width is 0.9. A reload from a file
        /// holding 1.2 therefore shows up on the type.
        /// </summary>
        private UIApplication Project() => FamilyModel.Open(Path.Combine(_folder, "p.rvt"), "Document|Project|2023",
            "Category|-2000023|Doors|Model", "Family|100|Door|-2000023", "FamilySymbol|101|900|100", "Parameter|101|Width|Double|0.9");

        [Fact]
        public void UpdateReloadsTheProjectFamiliesTheActiveLibraryHolds()
        {
            // Both library files give type 900 a Width of 1.2, but only Door also exists in the
            // project.
            foreach (var name in new[] { "Door", "Window" })
                File.WriteAllLines(Path.Combine(_folder, name + ".rfa"), new[] { "Document|Family|2023", "Category|-2000023|Doors|Model",
                    "FamilyParameter|Width|Double|Type", "FamilyType|900", "FamilyValue|900|Width|1.2" });
            var libraryXml = Path.Combine(_folder, "library.xml");
            File.WriteAllText(libraryXml, "<Library>" + string.Concat(new[] { "Door", "Window" }.Select(n =>
                $"<Family FamilyName=\"{n}\" Path=\"{Path.Combine(_folder, n + ".rfa")}\" CategoryName=\"Doors\"><Types><Type Name=\"900\" /></Types><Tags><Tag>Interior</Tag></Tags></Family>")) + "</Library>");
            // Two libraries are configured, so the command must use the one named by
            // ActiveLibraryID rather than the first.
            new LibrariesConfigFactory().Construct().Save(new BrowserLibrariesConfiguration
            {
                ActiveLibraryID = "lib",
                AvailableLibraries = { new LibraryLocation { ID = "other", StorageLocation = Path.Combine(_folder, "none.xml") },
                    new LibraryLocation { ID = "lib", StorageLocation = libraryXml } }
            });
            var uiApp = Project();
            var listed = new List<string>();
            // Polls for the update form. Once found, it records each checked family with its tags
            // and confirms the form with OK.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (Application.OpenForms["UpdateFamiliesFromLibraryForm"] is UpdateFamiliesFromLibraryForm form)
                {
                    timer.Stop();
                    listed.AddRange(form.CheckedFamilies.Select(f => f.FamilyName + ":" + string.Join(",", f.Tags)));
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();

            Assert.Equal(Result.Succeeded, new cUpdateFamiliesFromLibrary().Start(uiApp));

            var doc = uiApp.ActiveUIDocument.Document;
            // Only Door is listed: Window is in the library but not in the project.
            Assert.Equal(new[] { "Door:Interior" }, listed);
            // Type 101 now holds the library's 1.2, and the project still has a single family, so
            // the reload replaced the family rather than adding one.
            Assert.Equal(1.2, doc.GetElement(new ElementId(101)).LookupParameter("Width").AsDouble());
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(Family)));
        }

        [Fact]
        public void UpdateFailsWithNoLibraryConfigured()
        {
            // No configuration is saved in this test's fresh settings folder, so the command
            // fails.
            Assert.Equal(Result.Failed, new cUpdateFamiliesFromLibrary().Start(Project()));
        }

        [Theory]
        [InlineData(true, TransactionStatus.RolledBack, 1)]
        [InlineData(false, TransactionStatus.Committed, 0)]
        public void SwallowerRollsBackOnlyForCannotMakeType(bool cannotMakeType, TransactionStatus status, int familiesLeft)
        {
            var doc = Project().ActiveUIDocument.Document;
            var transaction = new Transaction(doc, "t");
            transaction.Start();
            // The swallower is installed before any failure is posted, so it sees every failure of
            // this transaction at commit.
            transaction.SetFailureHandlingOptions(transaction.GetFailureHandlingOptions().SetFailuresPreprocessor(new CantReplaceWarningSwallower()));
            // Deleting family 100 gives a visible effect: the family survives only if the
            // transaction rolls back.
            doc.Delete(new[] { new ElementId(100) });
            // An unrelated failure is always posted. The false case shows it alone does not cause
            // a rollback.
            doc.PostFailure(new FailureMessage(new FailureDefinitionId(Guid.NewGuid())));
            if (cannotMakeType)
                doc.PostFailure(new FailureMessage(BuiltInFailures.FamilyFailures.CannotMakeTypeCB));

            // With CannotMakeTypeCB the commit rolls back and the family stays (1). Without it the
            // commit goes through and the deletion holds (0).
            Assert.Equal(status, transaction.Commit());
            Assert.Equal(familiesLeft, new FilteredElementCollector(doc).OfClass(typeof(Family)).Count());
        }
    }
}
