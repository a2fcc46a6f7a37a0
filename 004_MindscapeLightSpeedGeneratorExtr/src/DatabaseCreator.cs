using System;

namespace Mindscape.LightSpeed.Generator.Extraction
{
  /// <summary>
  /// Represents an object that can create a new database.
  /// </summary>
  public abstract class DatabaseCreator
  {
    /// <summary>
    /// Creates the database according to the connection string
    /// provided in the constructor.
    /// </summary>
    protected abstract void CreateDatabase();

    /// <summary>
    /// Determines whether the given provider is supported by DatabaseCreator.
    /// </summary>
    public static bool CanCreateDatabase(ProviderType providerType)
    {
      // This list must match the cases in CreateCreator below; a provider listed here but missing
      // there throws NotSupportedException.
      switch (providerType)
      {
        case ProviderType.MySql5: case ProviderType.PostgreSql8:
        case ProviderType.PostgreSql9:
        case ProviderType.SqlServer2005: case ProviderType.SqlServer2008:
        case ProviderType.SqlServer2012: case ProviderType.SqlServerCE4:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// Creates a new database using the supplied connection string.
    /// </summary>
    public static void CreateDatabase(ProviderType providerType, string desiredConnectionString)
    {
      // The connection string is set after construction and before CreateDatabase, so subclasses
      // can read it only once this method has been called.
      DatabaseCreator creator = CreateCreator(providerType);
      creator.DesiredConnectionString = desiredConnectionString;
      creator.CreateDatabase();
    }

    /// <summary>
    /// Creates the specialized DatabaseCreator for the given ProviderType.
    /// </summary>
    private static DatabaseCreator CreateCreator(ProviderType providerType)
    {
      switch (providerType)
      {
        case ProviderType.MySql5:
          return new MySql5Creator();
        case ProviderType.PostgreSql8: case ProviderType.PostgreSql9:
          return new PostgreSql8Creator();
        case ProviderType.SqlServer2005: case ProviderType.SqlServer2008: case ProviderType.SqlServer2012:
          return new SqlServer2005Creator();
        case ProviderType.SqlServerCE4:
          // SQL Server CE 4 support is loaded through ExternalProvider rather than constructed
          // directly.
          return ExternalProvider.CreateCreator("SqlServerCe4");
        default:
          throw new NotSupportedException();
      }
    }
    
    /// <summary>
    /// The desired connection string supplied on construction.
    /// </summary>
    protected string DesiredConnectionString { get; private set; }
  }
}
