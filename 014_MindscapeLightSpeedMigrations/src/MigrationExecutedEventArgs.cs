/*
 * Event data for a finished migration that adds the direction it ran. The internal constructor
 * limits creation to this assembly, as in Migrator.OnMigrationExecuted.
 */
namespace Mindscape.LightSpeed.Migrations
{
    public class MigrationExecutedEventArgs : MigrationEventArgs
    {
        private readonly Direction _direction;

        internal MigrationExecutedEventArgs(Migration migration, Direction direction)
            : base(migration)
        {
            this._direction = direction;
        }

        public Direction Direction
        {
            get { return this._direction; }
        }
    }
}
