/*
 * Wraps Ac.Mui Localization: string lookups pass the executing assembly along with the code and
 * fallback value, and setting control text is forwarded unchanged.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Ac.Mui;
using System.Windows.Forms;

namespace AlroVel.SmartBrowser.Mui
{
    public static class SmartBrowserMui
    {
        /// <summary>
        /// NoInlining keeps GetExecutingAssembly reporting this assembly rather than that of a
        /// caller this method could be inlined into.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string mlCode, string defaultValue = "")
        {
            return Localization.GetString(Assembly.GetExecutingAssembly(),
                mlCode, defaultValue, null, false, false);
        }

        public static void SetControlsText(Control container)
        {
            Localization.SetControlsText(container);
        }
    }

    public class SmartBrowserMuiHack
    {
        public SmartBrowserMuiHack()
        {
        }
    }
}
