/*
 * Handles one message type; `in` lets a listener for a base type accept messages of derived types.
 */
namespace ELDANOR.App.Core.Events
{
    public interface IListener<in TMessage>
    {
        void Handle(TMessage message);
    }
}
