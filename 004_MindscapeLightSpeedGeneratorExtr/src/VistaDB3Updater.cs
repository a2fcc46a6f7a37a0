/*
 * Supplies the VistaDB 3 connection type and two SQL fragments for the shared VistaDB updater. The
 * foreign key constraint is named FK_{6}_{7}_{1}, and empty strings default to ''.
 */
using System.Data;
using VistaDB.Provider;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	internal class VistaDB3Updater : VistaDBUpdaterBase
	{
		protected override IDbConnection CreateConnection()
		{
			return new VistaDBConnection();
		}

		protected override string AddReferenceColumnSql
		{
			get { return "ALTER TABLE {0} ADD [{1}] {2} {3};\r\nALTER TABLE {0} ADD CONSTRAINT FK_{6}_{7}_{1} FOREIGN KEY ([{1}]) REFERENCES {4}({5});"; }
		}

		protected override string EmptyStringDefault
		{
			get { return "''"; }
		}
	}
}
