// Stand-in for Microsoft.Xaml.Behaviors (not served here): event triggers attached in XAML that run
// their actions when the named event of their element fires, and the sound action the preloader makes.
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors.Media")]

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public abstract class TriggerAction
    {
        public abstract void Invoke(object sender, object parameter);
    }

    public class TriggerCollection : Collection<EventTrigger>
    {
        private readonly DependencyObject _owner;
        internal TriggerCollection(DependencyObject owner) => _owner = owner;

        protected override void InsertItem(int index, EventTrigger item)
        {
            base.InsertItem(index, item);
            item.Attach(_owner);
        }
    }

    [ContentProperty("Actions")]
    public class EventTrigger
    {
        public string EventName { get; set; } = "Loaded";
        public Collection<TriggerAction> Actions { get; } = new Collection<TriggerAction>();

        internal void Attach(DependencyObject owner)
        {
            var ev = owner.GetType().GetEvent(EventName, BindingFlags.Public | BindingFlags.Instance);
            if (ev == null) return;
            var handler = Delegate.CreateDelegate(ev.EventHandlerType, this,
                typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            ev.AddEventHandler(owner, handler);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions) action.Invoke(sender, e);
        }
    }
}

namespace Microsoft.Xaml.Behaviors.Media
{
    public class PlaySoundAction : TriggerAction
    {
        public Uri Source { get; set; }

        public override void Invoke(object sender, object parameter)
        {
            if (Source != null)
                new System.Media.SoundPlayer(Source.LocalPath).Play();
        }
    }
}
