namespace Mindscape.LightSpeed.Migrations
{
  /// <summary>
  /// Provides information about the execution of a migration.
  /// </summary>
  public class MigrationExecutingEventArgs : MigrationEventArgs
  {
    /// <summary>
    /// Direction is fixed when the args are created; Cancel is the only field a handler can change.
    /// </summary>
    private readonly Direction _direction;

    internal MigrationExecutingEventArgs(Migration migration, Direction direction)
      : base(migration)
    {
      _direction = direction;
    }

    /// <summary>
    /// Gets the direction of the migration being executed.
    /// </summary>
    /// <value>The direction.</value>
    public Direction Direction
    {
      get
      {
        return _direction;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to cancel the executing migration.
    /// </summary>
    /// <value><c>true</c> to cancel; otherwise, <c>false</c>.</value>
    public bool Cancel
    {
      // Defaults to false; a handler sets it to true to ask that this migration not run.
      get;
      set;
    }
  }
}
