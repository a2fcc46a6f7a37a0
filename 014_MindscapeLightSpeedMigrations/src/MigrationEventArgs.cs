/*
 * Event data carrying the migration involved. Migrator raises it directly for irreversible
 * migrations and extends it for completed ones.
 */
using System;

namespace Mindscape.LightSpeed.Migrations
{
    public class MigrationEventArgs : EventArgs
    {
        private readonly Migration _migration;

        public MigrationEventArgs(Migration migration)
        {
            this._migration = migration;
        }

        public Migration Migration
        {
            get { return this._migration; }
        }
    }
}
