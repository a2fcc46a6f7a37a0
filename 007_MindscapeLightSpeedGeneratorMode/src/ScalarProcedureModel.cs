/*
 * Procedure model whose ProcedureType is always Scalar, with ReturnType holding a model data type.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
    public class ScalarProcedureModel : ProcedureModel
    {
        public ModelDataType ReturnType { get; set; }

        public override ProcedureType ProcedureType
        {
            get { return ProcedureType.Scalar; } 
        }

    }
}
