// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.EventBase): base of the events the aggregator hands out.
namespace Microsoft.Practices.Prism.Events
{
    public abstract class EventBase
    {
    }
}
