// Stand-in for the Revit API (Autodesk.Revit.UI): the UI application, commands, ribbon, dockable panes,
// external events and task dialogs. Nothing here builds WPF content.
using System.IO;
using Autodesk.Revit.DB;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Yes = 6, No = 7, Close = 8 }
    public enum ExternalEventRequest { Accepted, Pending, Denied, TimedOut }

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
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine("TaskDialog: " + title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }
    }

    public class DockablePaneId : IEquatable<DockablePaneId>
    {
        public DockablePaneId(Guid value) { Guid = value; }
        public Guid Guid { get; }
        public bool Equals(DockablePaneId other) => other is not null && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as DockablePaneId);
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(DockablePaneId a, DockablePaneId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(DockablePaneId a, DockablePaneId b) => !(a == b);
    }

    public class DockablePaneProviderData
    {
        /// In Revit a System.Windows.FrameworkElement; typed object so that loading this class never
        /// needs PresentationFramework (WPF does not run under Mono).
        public object FrameworkElement { get; set; }
    }

    public class DockablePane
    {
        readonly PaneRecord record;
        internal DockablePane(PaneRecord record) { this.record = record; }
        public DockablePaneId Id => record.Id;
        public string GetTitle() => record.Title;
        public bool IsShown() => record.Shown;
        public void Show() { record.Shown = true; Console.WriteLine("DockablePane " + record.Title + ": shown"); }
        public void Hide() { record.Shown = false; Console.WriteLine("DockablePane " + record.Title + ": hidden"); }
    }

    /// A registered pane: its provider is kept but never asked to build its (WPF) content.
    internal class PaneRecord
    {
        public DockablePaneId Id;
        public string Title;
        public IDockablePaneProvider Provider;
        public bool Shown;
    }

    public class UIApplication
    {
        internal static UIApplication Current;
        internal readonly List<PaneRecord> panes = new List<PaneRecord>();
        internal readonly List<string> tabs = new List<string>();
        internal readonly List<RibbonPanel> panels = new List<RibbonPanel>();

        public UIApplication(RevitApplication application)
        {
            Application = application;
            Current = this;
        }

        public RevitApplication Application { get; }
        public UIDocument ActiveUIDocument { get; private set; }

        public UIDocument OpenAndActivateDocument(string fileName)
        {
            var full = Path.GetFullPath(fileName);
            var doc = Application.documents.FirstOrDefault(d => d.PathName == full) ?? Application.OpenDocumentFile(full);
            return ActiveUIDocument = new UIDocument(doc);
        }

        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            if (panes.Any(p => p.Id == id))
                throw new ArgumentException("A dockable pane with this id is already registered: " + id.Guid);
            panes.Add(new PaneRecord { Id = id, Title = title, Provider = provider });
        }

        public DockablePane GetDockablePane(DockablePaneId id) =>
            new DockablePane(panes.FirstOrDefault(p => p.Id == id) ?? throw new InvalidOperationException("No dockable pane is registered with id " + id?.Guid));

        public void CreateRibbonTab(string tabName)
        {
            if (tabs.Contains(tabName))
                throw new ArgumentException("The ribbon tab already exists: " + tabName);
            tabs.Add(tabName);
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel("Add-Ins", panelName);

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (tabName != "Add-Ins" && !tabs.Contains(tabName))
                throw new ArgumentException("The ribbon tab does not exist: " + tabName);
            if (panels.Any(p => p.Tab == tabName && p.Name == panelName))
                throw new ArgumentException("The ribbon panel already exists: " + panelName);
            var panel = new RibbonPanel(tabName, panelName);
            panels.Add(panel);
            return panel;
        }

        internal IEnumerable<PushButton> Buttons => panels.SelectMany(p => p.items).OfType<PushButton>();
    }

    /// What an add-in's OnStartup sees; it shares the ribbon and panes of the UIApplication it wraps.
    public class UIControlledApplication
    {
        readonly UIApplication app;
        public UIControlledApplication(UIApplication application) { app = application; }

        public void CreateRibbonTab(string tabName) => app.CreateRibbonTab(tabName);
        public RibbonPanel CreateRibbonPanel(string panelName) => app.CreateRibbonPanel(panelName);
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName) => app.CreateRibbonPanel(tabName, panelName);
        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider) => app.RegisterDockablePane(id, title, provider);
        public DockablePane GetDockablePane(DockablePaneId id) => app.GetDockablePane(id);
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string ToolTip { get; set; }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string Text { get; set; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(string name) { Name = name; }
        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data.Name)
        {
            ItemText = data.Text;
            ToolTip = data.ToolTip;
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
            AvailabilityClassName = data.AvailabilityClassName;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
        public string AvailabilityClassName { get; set; }
    }

    public class RibbonPanel
    {
        internal readonly List<RibbonItem> items = new List<RibbonItem>();
        internal RibbonPanel(string tab, string name) { Tab = tab; Name = name; }
        internal string Tab { get; }
        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (items.Any(i => i.Name == itemData.Name))
                throw new ArgumentException("The panel already holds an item named " + itemData.Name);
            var item = itemData is PushButtonData b ? new PushButton(b) : new RibbonItem(itemData.Name);
            items.Add(item);
            return item;
        }

    }

    /// Raise runs the handler at once with the current UIApplication (the host has no idle loop).
    public class ExternalEvent : IDisposable
    {
        readonly IExternalEventHandler handler;
        bool disposed;
        ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler) =>
            new ExternalEvent(handler ?? throw new ArgumentNullException(nameof(handler)));

        public ExternalEventRequest Raise()
        {
            if (disposed || UIApplication.Current == null)
                return ExternalEventRequest.Denied;
            handler.Execute(UIApplication.Current);
            return ExternalEventRequest.Accepted;
        }

        public void Dispose() { disposed = true; }
    }
}
