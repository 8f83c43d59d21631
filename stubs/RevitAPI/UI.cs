// Stand-in for the Revit API (Autodesk.Revit.UI): the UI application, commands, ribbon, dockable panes,
// external events and task dialogs. Nothing here builds WPF content.
using System.IO;
using Autodesk.Revit.DB;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace Autodesk.Revit.UI;

public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }
public enum TaskDialogResult { None = 0, Close = 8 }
public enum ExternalEventRequest { Accepted, Denied }

public interface IExternalCommand
{
    Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
}

public interface IExternalApplication
{
    Result OnStartup(UIControlledApplication application);
    Result OnShutdown(UIControlledApplication application);
}

public interface IExternalCommandAvailability
{
    bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
}

public interface IExternalEventHandler
{
    void Execute(UIApplication app);
    string GetName();
}

public interface IDockablePaneProvider
{
    void SetupDockablePane(DockablePaneProviderData data);
}

public class ExternalCommandData
{
    public ExternalCommandData(UIApplication application) { Application = application; }
    public UIApplication Application { get; }
}

public class UIDocument
{
    public UIDocument(Document document) { Document = document; }
    public Document Document { get; }
}

public static class TaskDialog
{
    /// <summary>
    /// This only writes the title and instruction to the console and always returns Close, whereas
    /// Revit shows a modal dialog and returns the button the user picks.
    /// </summary>
    public static TaskDialogResult Show(string title, string mainInstruction)
    {
        Console.WriteLine("TaskDialog: " + title + ": " + mainInstruction);
        return TaskDialogResult.Close;
    }
}

public class DockablePaneId : ApiValue<Guid>
{
    public DockablePaneId(Guid value) : base(value) { }
}

public class DockablePaneProviderData
{
    /// In Revit a System.Windows.FrameworkElement; typed object so that loading this class never
    /// needs PresentationFramework (WPF does not run under Mono).
    public object FrameworkElement { get; set; }
}

/// A registered pane; its provider is never asked to build its (WPF) content.
public class DockablePane
{
    readonly string title;
    bool shown;
    internal DockablePane(DockablePaneId id, string title) { Id = id; this.title = title; }
    internal DockablePaneId Id { get; }
    public bool IsShown() => shown;
    public void Show() { shown = true; Console.WriteLine("DockablePane " + title + ": shown"); }
    public void Hide() { shown = false; Console.WriteLine("DockablePane " + title + ": hidden"); }
}

public class UIApplication
{
    internal static UIApplication Current;
    readonly List<DockablePane> panes = new List<DockablePane>();
    readonly List<RibbonPanel> panels = new List<RibbonPanel>();

    public UIApplication(RevitApplication application) { Application = application; Current = this; }

    public RevitApplication Application { get; }
    public UIDocument ActiveUIDocument { get; private set; }
    internal IEnumerable<PushButtonData> Buttons => panels.SelectMany(p => p.items);

    public UIDocument OpenAndActivateDocument(string fileName)
    {
        var full = Path.GetFullPath(fileName);
        var doc = Application.documents.FirstOrDefault(d => d.PathName == full) ?? Application.OpenDocumentFile(full);
        return ActiveUIDocument = new UIDocument(doc);
    }

    public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
    {
        if (panes.Any(p => p.Id == id))
            throw new ArgumentException("A dockable pane with this id is already registered: " + id);
        panes.Add(new DockablePane(id, title));
    }

    public DockablePane GetDockablePane(DockablePaneId id) =>
        panes.FirstOrDefault(p => p.Id == id) ?? throw new InvalidOperationException("No dockable pane is registered with id " + id);

    public RibbonPanel CreateRibbonPanel(string panelName)
    {
        if (panels.Any(p => p.Name == panelName))
            throw new ArgumentException("The ribbon panel already exists: " + panelName);
        var panel = new RibbonPanel(panelName);
        panels.Add(panel);
        return panel;
    }
}

/// What an add-in's OnStartup sees; it shares the ribbon and panes of the UIApplication it wraps.
public class UIControlledApplication
{
    readonly UIApplication app;
    public UIControlledApplication(UIApplication application) { app = application; }
    public RibbonPanel CreateRibbonPanel(string panelName) => app.CreateRibbonPanel(panelName);
    public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider) =>
        app.RegisterDockablePane(id, title, provider);
    public DockablePane GetDockablePane(DockablePaneId id) => app.GetDockablePane(id);
}

public class PushButtonData
{
    public PushButtonData(string name, string text, string assemblyName, string className) =>
        (Name, Text, AssemblyName, ClassName) = (name, text, assemblyName, className);

    public string Name { get; }
    public string Text { get; set; }
    public string AssemblyName { get; set; }
    public string ClassName { get; set; }
    public string AvailabilityClassName { get; set; }
}

public class RibbonPanel
{
    internal readonly List<PushButtonData> items = new List<PushButtonData>();
    internal RibbonPanel(string name) { Name = name; }
    public string Name { get; }

    public void AddItem(PushButtonData itemData)
    {
        if (items.Any(i => i.Name == itemData.Name))
            throw new ArgumentException("The panel already holds an item named " + itemData.Name);
        items.Add(itemData);
    }
}

/// Raised events wait in a queue until the host runner is idle and answers them (RunRaised).
public class ExternalEvent
{
    static readonly Queue<ExternalEvent> raised = new Queue<ExternalEvent>();
    readonly IExternalEventHandler handler;
    ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

    public static ExternalEvent Create(IExternalEventHandler handler) =>
        new ExternalEvent(handler ?? throw new ArgumentNullException(nameof(handler)));

    /// The handler runs later, when the host is idle (RunRaised), never inside a command.
    public ExternalEventRequest Raise()
    {
        if (UIApplication.Current == null)
            return ExternalEventRequest.Denied;
        // Every Raise queues the event again, so raising twice before the host is idle runs the
        // handler twice; Revit instead answers Pending for an event already waiting and runs it
        // once.
        raised.Enqueue(this);
        return ExternalEventRequest.Accepted;
    }

    /// Called by the host runner when idle: answers each raised event.
    internal static void RunRaised()
    {
        while (raised.Count > 0)
            raised.Dequeue().handler.Execute(UIApplication.Current);
    }
}
