/*
 * Abstract description of a stored procedure call: a model name, the database procedure name, and
 * an ordered, mutable argument list, with each subclass fixing the ProcedureType.
 */
using System.Collections.Generic;

namespace Mindscape.LightSpeed.Generator.Model
{
	public abstract class ProcedureModel : ClrAttributedElement, INamed
	{
		public string Name
		{
			get;
			set;
		}

		public string ProcedureName
		{
			get;
			set;
		}

		public IList<ProcedureArgumentModel> Arguments
		{
			get { return _arguments; }
		}

		public abstract ProcedureType ProcedureType { get; }

		private List<ProcedureArgumentModel> _arguments = new List<ProcedureArgumentModel>();
	}
}
