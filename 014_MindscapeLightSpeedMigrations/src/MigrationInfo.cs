using System.Collections.Generic;
using System.Linq;

namespace Mindscape.LightSpeed.Migrations
{
  /// <summary>
  /// Represents information about a specific migration.
  /// </summary>
  public class MigrationInfo
  {
    private readonly MigrationVersion _version;
    private readonly string _name;
    private readonly string _description;

    /// <summary>
    /// Initializes a new instance of the <see cref="MigrationInfo"/> class.
    /// </summary>
    /// <param name="version">The version.</param>
    /// <param name="name">The name.</param>
    /// <param name="description">The description.</param>
    public MigrationInfo(MigrationVersion version, string name, string description)
    {
      _version = version;
      _name = name;
      _description = description;
    }

    /// <summary>
    /// Gets the number of the migration.
    /// </summary>
    /// <value>The number.</value>
    public MigrationVersion Number
    {
      get
      {
        return _version;
      }
    }

    /// <summary>
    /// Gets the name of the migration.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get
      {
        return _name;
      }
    }

    /// <summary>
    /// Gets the description of the migration.
    /// </summary>
    /// <value>The description.</value>
    public string Description
    {
      get
      {
        return _description;
      }
    }

    /// <summary>
    /// Strictly newer migrations count as pending Up; one equal to the database version counts as
    /// ReachableDown.
    /// </summary>
    internal MigrationStatus GetStatusRelativeTo(MigrationVersion version)
    {
      if (this.Number > version)
      {
        return MigrationStatus.Up;
      }

      return MigrationStatus.ReachableDown;
    }

    /// <summary>
    /// Sorted newest first, this returns an exact match, or else the first migration older than the
    /// database version whose newer neighbour is past it. For migrations 1, 3 and 5 with a database
    /// at 4, it returns 3. It returns null when no migration is at or before the version.
    /// </summary>
    internal static MigrationInfo FindLastAppliedMigration(IEnumerable<MigrationInfo> migrations, MigrationVersion databaseVersion)
    {
      // migrations are a list of possibly applied migrations. We need to find the one that
      // is just prior to the database version version, or eqal to it.

      var previousNumber = new MigrationVersion(System.DateTime.MaxValue);
      foreach (var required in migrations.OrderByDescending(m => m.Number))
      {
        if (required.Number == databaseVersion || (required.Number < databaseVersion && previousNumber > databaseVersion))
        {
          return required;
        }

        previousNumber = required.Number;
      }

      return null;
    }

    /// <summary>
    /// Same rule as FindLastAppliedMigration, but it matches this instance by reference, so an
    /// equal-numbered copy from another list does not count.
    /// </summary>
    internal bool IsLastAppliedMigration(IEnumerable<MigrationInfo> migrations, MigrationVersion databaseVersion)
    {
      // migrations are a list of possibly applied migrations. We need to find the one that
      // is just prior to the database version version, or eqal to it.

      if (this.Number == databaseVersion)
      {
        return true;
      }

      var previousNumber = new MigrationVersion(System.DateTime.MaxValue);
      // previousNumber starts at DateTime.MaxValue, so the newest migration qualifies whenever it
      // is older than the database version.
      foreach (var required in migrations.OrderByDescending(m => m.Number))
      {
        if (object.ReferenceEquals(required, this) && required.Number < databaseVersion && previousNumber > databaseVersion)
        {
          return true;
        }

        previousNumber = required.Number;
      }

      return false;
    }
  }
}
