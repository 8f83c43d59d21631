/*
 * Checks the project family browser against one small project.
 * ModlessProjectBrowserManager.BuildNodes builds the category tree from the active document, and
 * cProjectBrowser opens the modeless browser form. The project has one model category, Doors,
 * whose family has types added in B-then-A order, and two annotation categories, each with one
 * family.
 */
using System.IO;
using System.Windows.Forms;
using AlroVel.Revit.Extentions.Common.Controls;
using AlroVel.Revit.Extentions.Forms.Moddles;
using AlroVel.SmartBrowser.Commands;
using AlroVel.SmartBrowser.Mui;
using Autodesk.Revit.UI;
using Xunit;

namespace AlroVel.SmartBrowser.Tests
{
    public class ProjectBrowserTests
    {
        /// <summary>
        /// This is a field initializer, and xUnit makes a new class instance per test, so each test
        /// gets its own project in a new temp folder.
        /// </summary>
        readonly UIApplication _uiApp = FamilyModel.Open(Path.Combine(FamilyModel.Folder(), "p.rvt"), "Document|Project|2023",
            "Category|1|Doors|Model", "Category|2|Generic Annotations|Annotation", "Category|3|Door Tags|Annotation",
            "Family|100|Door|1", "FamilySymbol|102|B|100", "FamilySymbol|101|A|100",
            "Family|110|Arrow|2", "FamilySymbol|111|Arrow|110", "Family|120|Door Tag|3", "FamilySymbol|121|Tag|120");

        /// <summary>
        /// Reads the labels of a node collection in display order.
        /// </summary>
        static string[] Texts(System.Collections.IEnumerable nodes) => nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        [Fact]
        public void TreeGroupsAnnotationCategoriesOnlyWhenAsked()
        {
            // With grouping on, both annotation categories move under one "Annotation Symbols"
            // node listed before "Doors". Type nodes come out sorted, A before B, though the
            // document lists B first.
            var grouped = new ModlessProjectBrowserManager(_uiApp) { GroupAnnotationSymbolsAsInRevit = true }.BuildNodes();
            Assert.Equal(new[] { "Annotation Symbols", "Doors" }, Texts(grouped));
            Assert.Equal(new[] { "Door Tags", "Generic Annotations" }, Texts(grouped[0].Nodes));

            var door = grouped[1].Nodes[0];
            Assert.Equal(new[] { "A", "B" }, Texts(door.Nodes));
            var tag = (TreeNodeTagInfo)door.Nodes[1].Tag;
            // The tag on type node B carries its category, family and type ids: 1, 100 and 102.
            Assert.Equal(new long[] { 1, 100, 102 }, new[] { tag.CategoryId.Value, tag.FamilyId.Value, tag.TypeId.Value });
            Assert.NotNull(tag.PreviewImage);

            // Without grouping, every category sits at the top level, sorted by name.
            Assert.Equal(new[] { "Door Tags", "Doors", "Generic Annotations" }, Texts(new ModlessProjectBrowserManager(_uiApp).BuildNodes()));
        }

        [Fact]
        public void CommandShowsOneModelessBrowser()
        {
            Assert.NotEmpty(SmartBrowserMui.GetString("messageProjectFamilyBrowser"));
            // Start succeeds and leaves the form open. The finally block closes it, so later tests
            // do not find it among the open forms.
            Assert.Equal(Result.Succeeded, new cProjectBrowser().Start(_uiApp));
            var form = Application.OpenForms["MCategoryBrowserForm"];
            try
            {
                Assert.Equal("Project Family Browser", form.Text);
                // Two top-level nodes means the form's tree matches the grouped build, not the
                // three-category one.
                Assert.Equal(2, ((TreeView)form.Controls.Find("treeViewFamilies", true)[0]).Nodes.Count);
                // A second Start while the browser is open is cancelled instead of opening another
                // window.
                Assert.Equal(Result.Cancelled, new cProjectBrowser().Start(_uiApp));
            }
            finally
            {
                form.Close();
            }
        }
    }
}
