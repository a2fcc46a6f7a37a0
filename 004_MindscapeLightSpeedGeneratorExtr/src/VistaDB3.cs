using VistaDB.Provider;

namespace Mindscape.LightSpeed.Generator.Extraction
{
	/// <summary>
	/// Represents a VistaDB 3 database provider
	/// </summary>
	public class VistaDB3 : VistaDBExtractorBase<VistaDBConnection>
	{
		/// <see cref="Provider.CreateConnection"/>
		protected override VistaDBConnection CreateConnection()
		{
			// Created unopened with the current connection string; the caller opens it.
			return new VistaDBConnection(ConnectionString);
		}
	}
}
