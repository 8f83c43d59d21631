using System.Windows.Forms;
using AlroVel.SmartBrowser.Mui;

namespace AlroVel.Revit.SmartBrowser.Forms
{
    /// <summary>
    /// The OK and Cancel buttons of a dialog form, below its content; then the form's texts.
    /// </summary>
    internal static class OkCancelButtons
    {
        public static void AddTo(Form form)
        {
            var buttonOk = new Button { Name = "buttonOk", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var buttonCancel = new Button { Name = "buttonCancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(buttonOk);
            buttons.Controls.Add(buttonCancel);
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            form.Controls.Add(buttons);
            SmartBrowserMui.SetControlsText(form);
        }
    }
}
