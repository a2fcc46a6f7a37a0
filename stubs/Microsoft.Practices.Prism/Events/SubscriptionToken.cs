// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events.SubscriptionToken): names one subscription.
namespace Microsoft.Practices.Prism.Events
{
    public class SubscriptionToken
    {
    }
}
