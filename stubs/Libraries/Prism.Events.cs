// Stand-in for Prism.Events (not served here): the event aggregator with parameterless
// publish/subscribe events, the only members the add-in calls.
namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var ev))
                {
                    ev = new TEventType();
                    _events[typeof(TEventType)] = ev;
                }
                return (TEventType)ev;
            }
        }
    }

    public abstract class EventBase
    {
    }

    public class SubscriptionToken
    {
        internal SubscriptionToken(Action action) => Action = action;
        internal Action Action { get; }
    }

    public class PubSubEvent : EventBase
    {
        private readonly List<SubscriptionToken> _subscriptions = new List<SubscriptionToken>();

        public SubscriptionToken Subscribe(Action action)
        {
            var token = new SubscriptionToken(action);
            lock (_subscriptions) _subscriptions.Add(token);
            return token;
        }

        public void Publish()
        {
            SubscriptionToken[] current;
            lock (_subscriptions) current = _subscriptions.ToArray();
            foreach (var s in current) s.Action();
        }
    }
}
