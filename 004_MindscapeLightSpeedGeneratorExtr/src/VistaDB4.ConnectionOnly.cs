/*
 * Same code as VistaDB3; only the class name differs, with the same base and connection type.
 */
using System.Data.Common;
using Mindscape.LightSpeed.Generator.Extraction;
using Mindscape.LightSpeed.Generator.Model;
using VistaDB.Provider;


namespace Mindscape.LightSpeed.Generator.Extraction
{
	public class VistaDB4 : VistaDBExtractorBase<VistaDBConnection>
	{
		protected override VistaDBConnection CreateConnection()
		{
			// Returns a new connection on every call; none is cached here.
			return new VistaDBConnection(ConnectionString);
		}
	}
}
