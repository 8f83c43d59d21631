using Prism.Events;

namespace AlroVel.SmartBrowser.UI.ViewModels.Events
{
    /// <summary>
    /// Published when signing in fails; the browser's pane toggle answers it.
    /// </summary>
    public class LoginFailureEvent : PubSubEvent
    {
    }
}
