/*
 * Builds a three-level tree from the active document's families: one node per category, its
 * families under it, and each family's types under the family with a preview image. Families and
 * types are sorted by name. Every node carries a TreeNodeTagInfo holding the ids down to its own
 * level; the annotation group node holds none. ShowModlesProjecBrowser builds the nodes again and
 * opens a new form on every call.
 */
using System.Drawing;
using System.Windows.Forms;
using AlroVel.Revit.Extentions.Common.Controls;
using AlroVel.SmartBrowser.Mui;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlroVel.Revit.Extentions.Forms.Moddles
{
    /// <summary>
    /// Shows the active document's families as a tree category -> family -> type in a modeless form.
    /// </summary>
    public class ModlessProjectBrowserManager
    {
        /// <summary>
        /// The size requested from GetPreviewImage for each type's picture.
        /// </summary>
        private static readonly Size PreviewSize = new Size(128, 128);
        private readonly UIApplication _uiApp;

        public ModlessProjectBrowserManager(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        /// <summary>
        /// Puts the annotation categories under one "Annotation Symbols" node, as Revit's project browser does.
        /// </summary>
        public bool GroupAnnotationSymbolsAsInRevit { get; set; }

        public void ShowModlesProjecBrowser()
        {
            // Opens another form on every call; nothing here checks whether one is already open.
            new MCategoryBrowserForm(BuildNodes()).Show();
        }

        /// <summary>
        /// The tree's top nodes, sorted by text; every node's Tag is a TreeNodeTagInfo.
        /// </summary>
        public List<TreeNode> BuildNodes()
        {
            var doc = _uiApp.ActiveUIDocument.Document;
            var nodes = new List<TreeNode>();
            TreeNode annotationGroup = null;
            // Families without a category are left out, since the nodes are grouped by category.
            var families = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().Where(f => f.FamilyCategory != null);
            // Grouped on the category id's Value; the first family of each group supplies the
            // Category used to name the node.
            foreach (var byCategory in families.GroupBy(f => f.FamilyCategory.Id.Value))
            {
                var category = byCategory.First().FamilyCategory;
                var categoryNode = new TreeNode(category.Name) { Tag = new TreeNodeTagInfo(category.Id, null, null) };
                foreach (var family in byCategory.OrderBy(f => f.Name))
                {
                    var familyNode = new TreeNode(family.Name) { Tag = new TreeNodeTagInfo(category.Id, family.Id, null, null) };
                    // OfType drops any id that does not resolve to a FamilySymbol.
                    var symbols = family.GetFamilySymbolIds().Select(id => doc.GetElement(id)).OfType<FamilySymbol>();
                    foreach (var symbol in symbols.OrderBy(s => s.Name))
                    {
                        // The image may be null; NoImage records that case for the type node.
                        var image = symbol.GetPreviewImage(PreviewSize);
                        familyNode.Nodes.Add(new TreeNode(symbol.Name)
                        {
                            Tag = new TreeNodeTagInfo(category.Id, family.Id, symbol.Id, image) { NoImage = image == null }
                        });
                    }
                    categoryNode.Nodes.Add(familyNode);
                }

                // When grouping is off, or the category is not an annotation category, the
                // category node goes straight to the top level.
                if (GroupAnnotationSymbolsAsInRevit && category.CategoryType == CategoryType.Annotation)
                {
                    // The group node is created with the first annotation category only, so the
                    // top level holds it once.
                    if (annotationGroup == null)
                    {
                        annotationGroup = new TreeNode(SmartBrowserMui.GetString("nodeAnnotationSymbols", "Annotation Symbols"))
                        {
                            Tag = new TreeNodeTagInfo(null, null, null)
                        };
                        nodes.Add(annotationGroup);
                    }
                    annotationGroup.Nodes.Add(categoryNode);
                }
                else
                {
                    nodes.Add(categoryNode);
                }
            }

            // Categories join the group in grouping order, so they are sorted here. The top level
            // is sorted on return.
            if (annotationGroup != null) SortNodes(annotationGroup.Nodes);
            return nodes.OrderBy(n => n.Text).ToList();
        }

        private static void SortNodes(TreeNodeCollection nodes)
        {
            var sorted = nodes.Cast<TreeNode>().OrderBy(n => n.Text).ToArray();
            // The nodes are copied to an array first, because the collection is cleared before
            // they are added back in order.
            nodes.Clear();
            nodes.AddRange(sorted);
        }
    }
}
