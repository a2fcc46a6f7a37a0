/*
 * A ViewModel that also references an EntityModel as its schema.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class ViewModelWithSchema : ViewModel
    {
        public EntityModel Schema { get; set; }
    }
}
