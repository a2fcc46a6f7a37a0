// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.IEventAggregator): the event bus interface.
namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
