using Prism.Events;

namespace AlroVel.SmartBrowser.UI.ViewModels.Events
{
    /// <summary>
    /// Published when the browser's pane has just been shown.
    /// </summary>
    public class MainVisibilityChangedEvent : PubSubEvent
    {
    }
}
