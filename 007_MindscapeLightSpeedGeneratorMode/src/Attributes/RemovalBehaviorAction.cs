/*
 * Three removal actions: set null, no action, or no action and no check.
 */
namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    public enum RemovalBehaviorAction
    {
        SetNull,
        NoAction,
        NoActionNoCheck
    }
}
