/*
 * Builds a WinForms window in code. The given nodes fill a tree, and selecting a node shows the
 * PreviewImage of its TreeNodeTagInfo tag, zoomed, in a picture box under the tree.
 */
using System.Drawing;
using System.Windows.Forms;
using AlroVel.Revit.Extentions.Common.Controls;
using AlroVel.SmartBrowser.Mui;

namespace AlroVel.Revit.Extentions.Forms.Moddles
{
    /// <summary>
    /// The project family browser: a tree of the given nodes and the preview of the selected type.
    /// </summary>
    public class MCategoryBrowserForm : Form
    {
        public MCategoryBrowserForm(IEnumerable<TreeNode> nodes)
        {
            // A fixed Name lets FormUtilities.CheckIfFormIsAlreadyOpenAndBringToFron find the open
            // form by name.
            Name = "MCategoryBrowserForm";
            Size = new Size(360, 600);
            StartPosition = FormStartPosition.CenterScreen;

            var preview = new PictureBox { Dock = DockStyle.Bottom, Height = 140, SizeMode = PictureBoxSizeMode.Zoom };
            var tree = new TreeView { Name = "treeViewFamilies", Dock = DockStyle.Fill, HideSelection = false };
            tree.Nodes.AddRange(nodes.ToArray());
            // A node whose Tag is not a TreeNodeTagInfo, or that has no image, clears the preview.
            tree.AfterSelect += (s, e) => preview.Image = (e.Node.Tag as TreeNodeTagInfo)?.PreviewImage;

            // The tree is added before the picture box, so the Fill tree takes only the space the
            // bottom-docked preview leaves.
            Controls.Add(tree);
            Controls.Add(preview);
            SmartBrowserMui.SetControlsText(this);
        }
    }
}
