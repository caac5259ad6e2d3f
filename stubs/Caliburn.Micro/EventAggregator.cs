// Stand-in for Caliburn.Micro 1.x's event aggregator: a published message goes to each subscriber
// that implements IHandle<T> for a T that the message is.
using System.Collections.Generic;
using System.Linq;

namespace Caliburn.Micro
{
    public interface IHandle<TMessage>
    {
        void Handle(TMessage message);
    }

    public interface IEventAggregator
    {
        void Subscribe(object instance);

        void Publish(object message);
    }

    public class EventAggregator : IEventAggregator
    {
        /// <summary>
        /// Subscribers are kept here by strong references, so each stays reachable;
        /// Caliburn.Micro's aggregator holds them by weak references.
        /// </summary>
        private readonly List<object> subscribers = new List<object>();

        public void Subscribe(object instance)
        {
            lock (subscribers)
            {
                if (!subscribers.Contains(instance))
                    subscribers.Add(instance);
            }
        }

        public void Publish(object message)
        {
            object[] current;
            lock (subscribers)
                current = subscribers.ToArray();

            foreach (var subscriber in current)
            {
                var handlers = subscriber.GetType().GetInterfaces()
                    .Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IHandle<>) && x.GetGenericArguments()[0].IsInstanceOfType(message));
                foreach (var handler in handlers)
                    handler.GetMethod("Handle").Invoke(subscriber, new[] { message });
            }
        }
    }
}
