/*
 * Adds and removes message listeners, with a nullable flag for reference strength; each call
 * returns the manager, so calls can be chained.
 */
namespace ELDANOR.App.Core.Events
{
    public interface IEventSubscriptionManager
    {
        IEventSubscriptionManager AddListener(object listener, bool? holdStrongReference = null);

        IEventSubscriptionManager AddListener<T>(IListener<T> listener, bool? holdStrongReference = null);

        IEventSubscriptionManager RemoveListener(object listener);
    }
}
