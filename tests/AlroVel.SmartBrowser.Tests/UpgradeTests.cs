/*
 * Checks the upgrade and unit-transfer commands on a folder of small documents. The folder holds
 * two families, a project and a template, each stamped with a different version and feet units,
 * plus a text file and an unreadable .rfa. Each command's dialog is answered through FormDriver.
 * The upgrade report is captured by redirecting Console.Out, which finally restores.
 */
using System.IO;
using System.Windows.Forms;
using AlroVel.SmartBrowser.Commands;
using Autodesk.Revit.UI;
using Xunit;

namespace AlroVel.SmartBrowser.Tests
{
    public class UpgradeTests
    {
        readonly string _dir = FamilyModel.Folder();
        readonly Autodesk.Revit.ApplicationServices.Application _app = new Autodesk.Revit.ApplicationServices.Application();

        public UpgradeTests()
        {
            // The second field is Family for .rfa names and Project for .rvt and .rte, so each
            // command's file pattern can be checked.
            foreach (var name in new[] { "a.rfa", "b.rfa", "p.rvt", "t.rte" })
                File.WriteAllLines(Path.Combine(_dir, name), new[] { "Document|" + (name.EndsWith("rfa") ? "Family" : "Project") + "|2019", "Units|Length=Feet" });
            File.WriteAllText(Path.Combine(_dir, "notes.txt"), "Document|Project|2019");
            File.WriteAllText(Path.Combine(_dir, "broken.rfa"), "not a model");
        }

        string Text(string name) => File.ReadAllText(Path.Combine(_dir, name));

        /// <summary>
        /// A saved file carries the running application's version number, which is how an upgrade
        /// is detected.
        /// </summary>
        bool Upgraded(string name) => Text(name).Contains("|" + _app.VersionNumber);

        [Fact]
        public void UpgradeCommandsSaveTheFilesOfTheirPatternsAndReportFailures()
        {
            var uiApp = FamilyModel.Open(Path.Combine(_dir, "active.rvt"), "Document|Project|2023");
            var console = Console.Out;
            var report = new StringWriter();
            Console.SetOut(report);
            try
            {
                // Only .rfa files are upgraded. broken.rfa fails, giving 2 of 3, and the report
                // names the failing file.
                Assert.Equal(Result.Succeeded, FormDriver.Run(() => new cUpgradeFamilies().Start(uiApp), f => f.DialogResult = DialogResult.OK));
                Assert.True(Upgraded("a.rfa") && Upgraded("b.rfa"));
                Assert.False(Upgraded("p.rvt") || Upgraded("t.rte") || Upgraded("notes.txt"));
                Assert.Contains("2 of 3", report.ToString());
                Assert.Contains("broken.rfa", report.ToString());

                // The project command takes both .rvt and .rte files. It still skips the .txt
                // file, even though its content reads as a project.
                Assert.Equal(Result.Succeeded, FormDriver.Run(() => new cUpgradeProjects().Start(uiApp), f => f.DialogResult = DialogResult.OK));
                Assert.True(Upgraded("p.rvt") && Upgraded("t.rte"));
                Assert.False(Upgraded("notes.txt"));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void TransferUnitsUsesTheFolderChosenAndCancelTouchesNothing()
        {
            // The dialog starts at the active document's folder.
            var uiApp = FamilyModel.Open(Path.Combine(_dir, "active.rvt"), "Document|Project|2023", "Units|Length=Meters");
            // Cancelling the dialog returns Cancelled and leaves the family's feet units in place.
            Assert.Equal(Result.Cancelled, FormDriver.Run(() => new cTransferUnits().Start(uiApp), f => f.DialogResult = DialogResult.Cancel));
            Assert.Contains("Length=Feet", Text("a.rfa"));

            // The active document's meters go into the family in the chosen folder, while the
            // project file there keeps feet.
            Assert.Equal(Result.Succeeded, FormDriver.Run(() => new cTransferUnits().Start(uiApp), f => f.DialogResult = DialogResult.OK));
            Assert.Contains("Length=Meters", Text("a.rfa"));
            Assert.Contains("Length=Feet", Text("p.rvt"));
        }
    }
}
