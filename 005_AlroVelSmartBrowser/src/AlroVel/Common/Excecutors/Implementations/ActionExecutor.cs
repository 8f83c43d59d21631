using System.Collections.Concurrent;
using Autodesk.Revit.UI;

namespace AlroVel.Common.Excecutors.Implementations
{
    /// <summary>
    /// Runs actions in the host's API context: each queued action runs when the host answers the
    /// external event raised for it. Create it where the API may be called (a command or start).
    /// </summary>
    public class ActionExecutor : IExternalEventHandler
    {
        private readonly ConcurrentQueue<Action<UIApplication>> _actions = new ConcurrentQueue<Action<UIApplication>>();
        private readonly ExternalEvent _externalEvent;

        /// <summary>
        /// The actions get the application the host hands to Execute, so uiApp may be null (the
        /// dockable pane is built before any command runs).
        /// </summary>
        public ActionExecutor(UIApplication uiApp)
        {
            _externalEvent = ExternalEvent.Create(this);
        }

        /// <summary>
        /// Queues the action and asks the host to run it.
        /// </summary>
        public void Run(Action<UIApplication> action)
        {
            _actions.Enqueue(action);
            _externalEvent.Raise();
        }

        /// <summary>
        /// Called by the host: runs every queued action with the host's application.
        /// </summary>
        public void Execute(UIApplication app)
        {
            while (_actions.TryDequeue(out var action))
                action(app);
        }

        public string GetName()
        {
            return nameof(ActionExecutor);
        }
    }
}
