/*
 * Binds the generic VistaDB extractor base to the VistaDBConnection type from VistaDB.Provider.
 */
using System.Data.Common;
using Mindscape.LightSpeed.Generator.Extraction;
using Mindscape.LightSpeed.Generator.Model;
using VistaDB.Provider;


namespace Mindscape.LightSpeed.Generator.Extraction
{
	public class VistaDB3 : VistaDBExtractorBase<VistaDBConnection>
	{
		protected override VistaDBConnection CreateConnection()
		{
			// Each call builds a new connection from the inherited ConnectionString.
			return new VistaDBConnection(ConnectionString);
		}
	}
}
