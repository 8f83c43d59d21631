// Host runner playing Revit's part for the Revit API stand-in: loads the add-in from its .addin manifest,
// opens the model file as the active document, calls OnStartup, presses the named commands, saves back.
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WinForms = System.Windows.Forms;

namespace RevitHost;

internal static class Program
{
    [STAThread]
    private static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: mono RevitHost.exe <manifest.addin> <model file> <command full class name> [<command> ...]");
            return 2;
        }
        try { return Run(args); }
        catch (Exception e)
        {
            Console.Error.WriteLine("RevitHost: " + e.GetType().Name + ": " + e.Message);
            return 1;
        }
    }

    private static int Run(string[] args)
    {
        var manifest = Path.GetFullPath(args[0]);
        var addIns = XDocument.Load(manifest).Root.Elements("AddIn").ToList();
        var assemblies = addIns.Select(a => Load(Path.Combine(Path.GetDirectoryName(manifest), (string)a.Element("Assembly")))).ToList();

        var uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
        // The model is opened as the active document before any OnStartup runs, whereas Revit
        // starts add-ins before any document is open.
        var doc = uiApp.OpenAndActivateDocument(args[1]).Document;
        var controlled = new UIControlledApplication(uiApp);
        var applications = addIns.Zip(assemblies, (a, asm) => (a, asm))
            .Where(x => (string)x.a.Attribute("Type") == "Application")
            .Select(x => (IExternalApplication)Activator.CreateInstance(Find(x.asm, (string)x.a.Element("FullClassName"))))
            .ToList();
        foreach (var app in applications)
            Console.WriteLine("OnStartup " + app.GetType().FullName + ": " + app.OnStartup(controlled));

        // Commands are pressed while modeless forms stay open, as a user would; then the message
        // loop runs until the last form is closed. Raised external events are answered when idle.
        foreach (var name in args.Skip(2))
        {
            Press(uiApp, name, assemblies);
            WinForms.Application.DoEvents();
            ExternalEvent.RunRaised();
        }
        while (WinForms.Application.OpenForms.Count > 0)
        {
            WinForms.Application.DoEvents();
            ExternalEvent.RunRaised();
            Thread.Sleep(20);
        }

        // The document is saved whenever it is still valid, which Revit never does on its own
        // after commands run.
        if (doc.IsValidObject)
            doc.Save();
        foreach (var app in applications)
            app.OnShutdown(controlled);
        return 0;
    }

    private static void Press(UIApplication uiApp, string name, List<Assembly> assemblies)
    {
        var button = uiApp.Buttons.FirstOrDefault(b => b.ClassName == name);
        if (button != null && !assemblies.Any(a => a.GetType(name) != null))
            assemblies.Add(Load(button.AssemblyName));
        var type = assemblies.Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        if (type == null)
        {
            Console.WriteLine(name + ": Failed: no such command class");
            return;
        }
        try
        {
            var command = (IExternalCommand)Activator.CreateInstance(type);
            var availability = command as IExternalCommandAvailability;
            if (availability == null && !string.IsNullOrEmpty(button?.AvailabilityClassName))
                availability = (IExternalCommandAvailability)Activator.CreateInstance(Find(type.Assembly, button.AvailabilityClassName));
            // The selected categories passed here are always empty, whereas Revit passes those of
            // the current selection.
            if (availability != null && !availability.IsCommandAvailable(uiApp, new CategorySet()))
            {
                Console.WriteLine(name + ": unavailable");
                return;
            }
            string message = "";
            var result = command.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet());
            Console.WriteLine(string.IsNullOrEmpty(message) ? name + ": " + result : name + ": " + result + ": " + message);
        }
        catch (Exception e)
        {
            var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            Console.WriteLine(name + ": " + Result.Failed + ": " + inner.GetType().Name + ": " + inner.Message);
        }
    }

    private static Type Find(Assembly assembly, string fullName) =>
        assembly.GetType(fullName) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null)
        ?? throw new TypeLoadException("Class not found: " + fullName);

    /// Loads an add-in assembly; its dependencies are looked for beside it.
    private static Assembly Load(string path)
    {
        var dir = Path.GetDirectoryName(Path.GetFullPath(path));
        AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
        {
            var file = Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        };
        return Assembly.LoadFrom(path);
    }
}
