// Stand-ins for the maker's Ac.* libraries (not served here): localization from the add-in's own
// string resources, the link launcher, the component settings file, the app interface and the
// WPF integer spinner. Only the members the add-in calls.
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Autodesk.Revit.UI;

namespace Ac.Mui
{
    public static class Localization
    {
        /// <summary>
        /// Looks the code up in the assembly's "&lt;AssemblyName&gt;.Strings" resource, else gives the default.
        /// </summary>
        public static string GetString(Assembly assembly, string code, string defaultValue, CultureInfo culture,
            bool unused1, bool unused2)
        {
            try
            {
                var value = new ResourceManager(assembly.GetName().Name + ".Strings", assembly)
                    .GetString(code, culture ?? CultureInfo.CurrentUICulture);
                return value ?? defaultValue;
            }
            catch (MissingManifestResourceException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Sets the text of the container and of each control below it whose name is a code in the
        /// resources of the container's assembly.
        /// </summary>
        public static void SetControlsText(System.Windows.Forms.Control container)
        {
            var assembly = container.GetType().Assembly;
            SetText(container, assembly);
        }

        private static void SetText(System.Windows.Forms.Control control, Assembly assembly)
        {
            if (!string.IsNullOrEmpty(control.Name))
                control.Text = GetString(assembly, control.Name, control.Text, null, false, false);
            foreach (System.Windows.Forms.Control child in control.Controls)
                SetText(child, assembly);
        }
    }
}

namespace Ac.Gui.Controls
{
    public static class HttpLinkLauncher
    {
        /// <summary>
        /// Hands the link to the system's handler for links.
        /// </summary>
        public static void OpenLink(string url)
        {
            // On Linux the system's handler for links is xdg-open; elsewhere the shell opens it.
            System.Diagnostics.Process.Start(Environment.OSVersion.Platform == PlatformID.Unix
                ? new System.Diagnostics.ProcessStartInfo("xdg-open", url) { UseShellExecute = false }
                : new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}

namespace Ac.AppApi.Controllers.Interfaces
{
    public interface ISmartRevitAppWithResult
    {
        Result Start(UIApplication uiApp);
    }
}

/// <summary>
/// The settings of the add-in component that calls it, read from "ComponentSettings.xml" beside
/// its assembly: &lt;Parameters&gt;&lt;Parameter Name="..." Value="..."/&gt;&lt;/Parameters&gt;.
/// </summary>
public class CurrentComponent
{
    private readonly string _settingsFile;
    private CurrentComponent(string settingsFile) => _settingsFile = settingsFile;

    public static CurrentComponent Component
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => new CurrentComponent(Path.Combine(
            Path.GetDirectoryName(new Uri(Assembly.GetCallingAssembly().CodeBase).LocalPath), "ComponentSettings.xml"));
    }

    public CurrentComponent Parameters => this;

    public string GetValue(string name)
    {
        if (!File.Exists(_settingsFile)) return null;
        return XDocument.Load(_settingsFile).Root?.Elements("Parameter")
            .FirstOrDefault(p => (string)p.Attribute("Name") == name)?.Attribute("Value")?.Value;
    }
}

namespace Ac.WpfControls
{
    public class IntegerUpDown : System.Windows.Controls.TextBox
    {
    }
}
