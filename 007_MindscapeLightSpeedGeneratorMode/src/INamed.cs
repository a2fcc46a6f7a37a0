/*
 * Shared contract for any model element with a readable name.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public interface INamed
    {
        string Name { get; }
    }
}
