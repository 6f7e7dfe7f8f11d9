using System;
using System.Collections.Generic;
using System.Linq;

namespace ELDANOR.App.Core.Events
{
    /// <summary>
    /// Delivers each message to every added listener that implements IListener for the message's
    /// type. Listeners are held by weak reference unless a strong one is asked for, so a view
    /// model that is no longer used is not kept alive by having listened.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly object sync = new object();
        private readonly List<ListenerReference> listeners = new List<ListenerReference>();

        public IEventSubscriptionManager AddListener(object listener, bool? holdStrongReference = null)
        {
            lock (sync)
            {
                // Adding the same listener twice still delivers each message to it once.
                if (listeners.Any(l => ReferenceEquals(l.Target, listener)))
                    return this;

                listeners.Add(new ListenerReference(listener, holdStrongReference == true));
            }

            return this;
        }

        public IEventSubscriptionManager AddListener<T>(IListener<T> listener, bool? holdStrongReference = null)
        {
            return AddListener((object)listener, holdStrongReference);
        }

        public IEventSubscriptionManager RemoveListener(object listener)
        {
            lock (sync)
            {
                listeners.RemoveAll(l => ReferenceEquals(l.Target, listener));
            }

            return this;
        }

        public void SendMessage<TMessage>(TMessage message, Action<Action> marshal = null)
        {
            // The matching listeners are taken under the lock and handled outside it, so a handler
            // may add or remove listeners itself.
            IListener<TMessage>[] receivers;
            lock (sync)
            {
                listeners.RemoveAll(l => !l.IsAlive);
                receivers = listeners.Select(l => l.Target).OfType<IListener<TMessage>>().ToArray();
            }

            void Deliver()
            {
                foreach (var receiver in receivers)
                {
                    receiver.Handle(message);
                }
            }

            if (marshal == null)
            {
                Deliver();
            }
            else
            {
                marshal(Deliver);
            }
        }

        public void SendMessage<TMessage>(Action<Action> marshal = null) where TMessage : new()
        {
            SendMessage(new TMessage(), marshal);
        }

        /// <summary>
        /// Holds a listener either strongly or weakly.
        /// </summary>
        private class ListenerReference
        {
            private readonly object strong;
            private readonly WeakReference weak;

            public ListenerReference(object listener, bool holdStrongReference)
            {
                if (holdStrongReference)
                    strong = listener;
                else
                    weak = new WeakReference(listener);
            }

            /// <summary>
            /// Null once a weakly held listener has been collected.
            /// </summary>
            public object Target => strong ?? weak.Target;

            public bool IsAlive => strong != null || weak.IsAlive;
        }
    }
}
