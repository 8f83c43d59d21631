/*
 * Builds a dialog that lists each given category as a node, with its subcategories as check-box
 * children underneath. A child starts checked when its "category|subcategory" key is in the passed
 * set. After the dialog closes, the caller reads CheckedKeys and ListedKeys. Both walk only the
 * second tree level, so the check boxes on the category nodes themselves are never read. Keys come
 * from SubCategoriesDataLoadSettings.Key, so they match what that class saves and loads.
 */
using System.Drawing;
using System.Windows.Forms;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using Autodesk.Revit.DB;

namespace AlroVel.Revit.SmartBrowser.Forms
{
    /// <summary>
    /// Subcategories grouped by category, each with a check box; the checked keys are read after OK.
    /// </summary>
    public class SubCategoriesDataLoadConfigurationForm : Form
    {
        private readonly TreeView _tree;

        public SubCategoriesDataLoadConfigurationForm(IEnumerable<Category> categories, ICollection<string> checkedKeys)
        {
            Name = "SubCategoriesDataLoadConfigurationForm";
            Size = new Size(400, 560);
            StartPosition = FormStartPosition.CenterScreen;

            _tree = new TreeView { Name = "treeViewSubCategories", Dock = DockStyle.Fill, CheckBoxes = true };
            foreach (var category in categories)
            {
                var categoryNode = _tree.Nodes.Add(category.Name);
                // Children are sorted by name. A category with no subcategories still gets an
                // empty node.
                foreach (var subCategory in category.SubCategories.Cast<Category>().OrderBy(c => c.Name))
                {
                    var key = SubCategoriesDataLoadSettings.Key(category.Name, subCategory.Name);
                    categoryNode.Nodes.Add(new TreeNode(subCategory.Name) { Tag = key, Checked = checkedKeys.Contains(key) });
                }
                categoryNode.Expand();
            }

            Controls.Add(_tree);
            OkCancelButtons.AddTo(this);
        }

        /// <summary>
        /// Keys of all subcategories listed, checked or not.
        /// </summary>
        public IEnumerable<string> ListedKeys => SubCategoryNodes.Select(n => (string)n.Tag);

        /// <summary>
        /// These are the listed keys whose box is ticked at the moment of reading, in tree order.
        /// </summary>
        public IEnumerable<string> CheckedKeys => SubCategoryNodes.Where(n => n.Checked).Select(n => (string)n.Tag);

        private IEnumerable<TreeNode> SubCategoryNodes => _tree.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>());
    }
}
