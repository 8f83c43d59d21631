using System.Windows.Forms;

namespace AlroVel.Revit.Extentions.Utilities
{
    public static class FormUtilities
    {
        /// <summary>
        /// True when a form of that Name is open; the form is then restored and brought to the front.
        /// </summary>
        public static bool CheckIfFormIsAlreadyOpenAndBringToFron(string name)
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name);
            if (form == null) return false;

            if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
            form.BringToFront();
            form.Activate();
            return true;
        }
    }
}
