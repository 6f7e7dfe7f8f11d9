namespace ELDANOR.App.Core.Events
{
    /// <summary>
    /// One object for both sides: listeners are added and messages are sent through the same
    /// aggregator.
    /// </summary>
    public interface IEventAggregator : IEventPublisher, IEventSubscriptionManager
    {
    }
}
