/*
 * Declares publishing of typed messages, with an optional marshal callback that is given an action
 * to run; the second overload needs no instance because TMessage must have a parameterless
 * constructor.
 */
using System;

namespace ELDANOR.App.Core.Events
{
    public interface IEventPublisher
    {
        void SendMessage<TMessage>(TMessage message, Action<Action> marshal = null);

        void SendMessage<TMessage>(Action<Action> marshal = null) where TMessage : new();
    }
}
