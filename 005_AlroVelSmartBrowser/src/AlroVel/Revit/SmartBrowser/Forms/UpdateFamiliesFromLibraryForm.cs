using System.Drawing;
using System.Windows.Forms;
using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.SmartBrowser.Mui;

namespace AlroVel.Revit.SmartBrowser.Forms
{
    /// <summary>
    /// The library families that can update the project's families, all checked; the checked ones
    /// are read after OK.
    /// </summary>
    public class UpdateFamiliesFromLibraryForm : Form
    {
        private readonly CheckedListBox _list;

        public UpdateFamiliesFromLibraryForm(IEnumerable<oFamily> families)
        {
            Name = "UpdateFamiliesFromLibraryForm";
            Text = SmartBrowserMui.GetString("titleUpdateFamiliesFromLibrary", "Update families from library");
            Size = new Size(400, 500);
            StartPosition = FormStartPosition.CenterScreen;

            _list = new CheckedListBox { Name = "checkedListBoxFamilies", Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = nameof(oFamily.FamilyName) };
            foreach (var family in families)
                _list.Items.Add(family, true);

            var buttonOk = new Button { Name = "buttonOk", Text = SmartBrowserMui.GetString("buttonOk", "OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var buttonCancel = new Button { Name = "buttonCancel", Text = SmartBrowserMui.GetString("buttonCancel", "Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(buttonOk);
            buttons.Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            Controls.Add(_list);
            Controls.Add(buttons);
        }

        public IEnumerable<oFamily> CheckedFamilies => _list.CheckedItems.Cast<oFamily>().ToList();
    }
}
