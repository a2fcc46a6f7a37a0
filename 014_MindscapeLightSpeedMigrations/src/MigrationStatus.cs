/*
 * Five status values that a migration can be reported with.
 */
namespace Mindscape.LightSpeed.Migrations
{
    public enum MigrationStatus
    {
        Up,
        IrreversibleUp,
        ReachableDown,
        IrreversibleDown,
        UnreachableDown
    }
}
