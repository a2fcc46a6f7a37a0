/*
 * Procedure model whose ProcedureType is always NonQuery; name, procedure name and arguments come
 * from ProcedureModel.
 */
namespace Mindscape.LightSpeed.Generator.Model
{
	public class NonQueryProcedureModel : ProcedureModel
	{
		public override ProcedureType ProcedureType
		{
			get { return Model.ProcedureType.NonQuery; }
		}
	}
}
