/*
 * Holds one procedure argument's shape; Size, Precision and Scale are nullable, so they can be
 * left unset rather than zero.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class ProcedureArgumentModel
    {
        public string Name { get; set; }
        public string ParameterName { get; set; }
        public ModelDataType DataType { get; set; }
        public int? Size { get; set; }
        public int? Precision { get; set; }
        public int? Scale { get; set; }
        public bool AllowNulls { get; set; }
        public ProcedureArgumentDirection Direction { get; set; }
    }
}
