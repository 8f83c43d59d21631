/*
 * Checks the subcategory load configuration command. FormDriver answers the modal form each run
 * opens, so the test can tick subcategories, press OK or Cancel, and then read what was saved to
 * the settings folder. The first run saves Doors|Panel. The second run shows that choice checked
 * and, being cancelled, leaves the saved list unchanged. A document without subcategories ends
 * with a message instead.
 */
using System.IO;
using System.Windows.Forms;
using AlroVel.Revit.SmartBrowser.ExternalCommands;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using AlroVel.SmartBrowser.Commands;
using Autodesk.Revit.UI;
using Xunit;

namespace AlroVel.SmartBrowser.Tests
{
    /// <summary>Answers the first modal form that the run opens.</summary>
    internal static class FormDriver
    {
        public static T Run<T>(Func<T> run, Action<Form> answer)
        {
            // A WinForms timer ticks on the thread that made it, and the modal loop inside run()
            // pumps those ticks, so answer runs on the thread that owns the form.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Polls every 100 ms until a modal form is open. The timer stops before
                    // answering, so the form is answered once.
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (form == null) return;
                    timer.Stop();
                    answer(form);
                };
                timer.Start();
                // The timer is disposed when run returns, so a run that opens no modal form leaves
                // nothing ticking.
                return run();
            }
        }
    }

    public class SubCategoriesTests
    {
        /// <summary>
        /// These are the children of the first category node, the Doors subcategories in list
        /// order: [0] Frame, [1] Panel.
        /// </summary>
        static TreeNodeCollection Doors(Form form) => ((TreeView)form.Controls.Find("treeViewSubCategories", true)[0]).Nodes[0].Nodes;

        static void Press(Form form, string button) => ((Button)form.Controls.Find(button, true)[0]).PerformClick();

        [Fact]
        public void CheckedSubcategoriesAreSavedAndShownCheckedNextTime()
        {
            // A fresh settings folder means saved settings start empty, and the project file sits
            // beside them.
            SettingsFolder.Path = FamilyModel.Folder();
            var uiApp = FamilyModel.Open(Path.Combine(SettingsFolder.Path, "p.rvt"), "Document|Project|2023", "Category|-2000023|Doors|Model",
                "SubCategory|-3000001|Frame|-2000023", "SubCategory|-3000002|Panel|-2000023");
            var command = new cSubCategoriesDataLoadConfiguration();

            Assert.Equal(Result.Succeeded, FormDriver.Run(() => command.Start(uiApp), form =>
            {
                Doors(form)[1].Checked = true;
                Press(form, "buttonOk");
            }));
            string[] shown = null;
            Assert.Equal(Result.Cancelled, FormDriver.Run(() => command.Start(uiApp), form =>
            {
                shown = Doors(form).Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text).ToArray();
                // Frame is ticked and then cancelled, so it must not be saved, which the Load
                // check below confirms.
                Doors(form)[0].Checked = true;
                Press(form, "buttonCancel");
            }));
            Assert.Equal(new[] { "Panel" }, shown);
            // Each saved entry joins category and subcategory names with a pipe.
            Assert.Equal(new[] { "Doors|Panel" }, SubCategoriesDataLoadSettings.Load());

            var message = "";
            uiApp = FamilyModel.Open(Path.Combine(SettingsFolder.Path, "w.rvt"), "Document|Project|2023", "Category|-2000014|Walls|Model");
            // Walls has no subcategory, so the command sets this message and opens no form for
            // FormDriver to answer.
            ExternalCommandSubCategoriesDataLoadConfiguration.ZALTEZAExecute(uiApp, ref message, null);
            Assert.Equal("The document has no subcategories.", message);
        }
    }
}
