using System.Collections.Concurrent;
using Autodesk.Revit.UI;

namespace AlroVel.Common.Excecutors.Implementations
{
    /// <summary>
    /// Runs actions in the host's API context: made inside a command with its application, at once;
    /// made with none (the dockable pane, built at start), each queued action runs when the host
    /// answers the external event raised for it.
    /// </summary>
    public class ActionExecutor : IExternalEventHandler
    {
        private readonly ConcurrentQueue<Action<UIApplication>> _actions = new ConcurrentQueue<Action<UIApplication>>();
        private readonly ExternalEvent _externalEvent;
        private readonly UIApplication _uiApp;

        public ActionExecutor(UIApplication uiApp)
        {
            _uiApp = uiApp;
            _externalEvent = ExternalEvent.Create(this);
        }

        /// <summary>
        /// Runs the action with the command's application, or queues it and asks the host to run it.
        /// </summary>
        public void Run(Action<UIApplication> action)
        {
            if (_uiApp != null)
            {
                action(_uiApp);
                return;
            }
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
