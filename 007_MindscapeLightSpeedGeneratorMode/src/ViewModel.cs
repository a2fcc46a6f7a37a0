/*
 * Pairs a model name with a view name and view owner.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class ViewModel : INamed
    {
        public string Name { get; set; }
        public string ViewName { get; set; }
        public string ViewOwner { get; set; }
    }
}
