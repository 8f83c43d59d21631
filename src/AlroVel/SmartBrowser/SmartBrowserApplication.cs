/*
 * Runs as the Revit entry point. On startup it reads the edition setting and adds one push button
 * per command class to a "Smart Browser" ribbon panel. It then registers the dockable pane, whose
 * content BrowserPaneProvider builds. The pane ids and a toggle button are stored in static fields
 * of cSmartBrowserVisibilityToggle. The single event aggregator goes both to that toggle and to
 * the pane's view model, which subscribes to MainVisibilityChangedEvent on it. The edition must be
 * set before the pane is set up, because the provider reads it then.
 */
using System.Reflection;
using AlroVel.Common.Excecutors.Implementations;
using AlroVel.Common.UI.RevitMenuItems;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewProviders;
using AlroVel.SmartBrowser.Commands;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.UI.Views.FamiliesBrowses;
using Autodesk.Revit.UI;
using Prism.Events;

namespace AlroVel.SmartBrowser
{
    /// <summary>
    /// The add-in's start: the edition from the component settings, the ribbon buttons of the
    /// commands and the browser's dockable pane with its toggle.
    /// </summary>
    public class SmartBrowserApplication : IExternalApplication
    {
        /// <summary>
        /// Revit identifies the pane by this fixed GUID, and the toggle command receives the same
        /// value.
        /// </summary>
        private static readonly Guid PaneGuid = new Guid("5B1C7C64-3C0F-4E5A-9B8B-2D5A7E3F1A10");
        /// <summary>
        /// One aggregator per application instance, shared by the toggle and the pane's view model
        /// so their events meet.
        /// </summary>
        private readonly IEventAggregator _eventAggregator = new EventAggregator();

        public Result OnStartup(UIControlledApplication application)
        {
            // If the parameter is missing or names no SmartBrowserType value, TryParse fails and
            // Core.SmartBrowserVersion keeps its previous value. Numeric strings that match a
            // member's value also parse.
            if (Enum.TryParse(CurrentComponent.Component.Parameters.GetValue("Edition"), out SmartBrowserType edition))
                Core.SmartBrowserVersion = edition;

            var panel = application.CreateRibbonPanel("Smart Browser");
            var assemblyPath = Assembly.GetExecutingAssembly().Location;
            foreach (var command in new[]
                     {
                         typeof(cSmartBrowser), typeof(cSmartBrowserVisibilityToggle), typeof(cProjectBrowser),
                         typeof(cQuickHide), typeof(commandPurgeFamily), typeof(cUpgradeFamilies),
                         typeof(cUpgradeProjects), typeof(cTransferUnits), typeof(cOpenAndModifyFamilies),
                         typeof(cUpdateFamiliesFromLibrary), typeof(cSubCategoriesDataLoadConfiguration), typeof(cUpdate)
                     })
            {
                // The button's name and text are the class's short name. The assembly path plus
                // the full type name tell Revit which class to create when the button is pressed.
                var button = new PushButtonData(command.Name, command.Name, assemblyPath, command.FullName);
                // A command that also implements IExternalCommandAvailability is its own
                // availability class, so Revit asks it whether the button is enabled.
                if (typeof(IExternalCommandAvailability).IsAssignableFrom(command))
                    button.AvailabilityClassName = command.FullName;
                panel.AddItem(button);
            }

            var paneId = new DockablePaneId(PaneGuid);
            application.RegisterDockablePane(paneId, "Smart Browser", new BrowserPaneProvider(_eventAggregator));
            cSmartBrowserVisibilityToggle.SmartBrowserDockPaneId = PaneGuid;
            cSmartBrowserVisibilityToggle.SmartBrowserDockDockablePaneId = paneId;
            cSmartBrowserVisibilityToggle.SmartBorwserDockablePane = new DockablePaneToggleButton(application, paneId);
            cSmartBrowserVisibilityToggle.SetEvent(_eventAggregator);
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// Builds the browser's view inside the pane when the host first shows it.
        /// </summary>
        private class BrowserPaneProvider : IDockablePaneProvider
        {
            private readonly IEventAggregator _eventAggregator;

            public BrowserPaneProvider(IEventAggregator eventAggregator) => _eventAggregator = eventAggregator;

            /// <summary>
            /// Reads Core.SmartBrowserVersion when Revit calls this method, so the edition parsed
            /// in OnStartup applies.
            /// </summary>
            public void SetupDockablePane(DockablePaneProviderData data)
            {
                data.FrameworkElement = new SmartBrowserMainView(new SmartBrowserMainViewModelProvider(
                    Core.SmartBrowserVersion, new ActionExecutor(null), _eventAggregator));
            }
        }
    }
}
