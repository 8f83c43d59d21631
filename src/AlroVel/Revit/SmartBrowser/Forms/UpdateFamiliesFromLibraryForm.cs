using System.Drawing;
using System.Windows.Forms;
using AlroVel.SmartBrowser.Models.FamilyLibrary;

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
            Size = new Size(400, 500);
            StartPosition = FormStartPosition.CenterScreen;

            _list = new CheckedListBox { Name = "checkedListBoxFamilies", Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = nameof(oFamily.FamilyName) };
            foreach (var family in families)
                _list.Items.Add(family, true);

            Controls.Add(_list);
            OkCancelButtons.AddTo(this);
        }

        public IEnumerable<oFamily> CheckedFamilies => _list.CheckedItems.Cast<oFamily>().ToList();
    }
}
