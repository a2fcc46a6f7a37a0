using VistaDB.Provider;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  ///<summary>
  /// Supports VistaDB 3.x databases
  ///</summary>
  public class VistaDB3 : VistaDBExtractorBase<VistaDBConnection>
  {
    /// <summary>
    /// Returns a new VistaDBConnection.
    /// </summary>
    /// <returns></returns>
    protected override VistaDBConnection CreateConnection()
    {
      // The connection is created unopened; the base class decides when to open it.
      return new VistaDBConnection(ConnectionString);
    }
  }
}
