/*
 * Contract for a module migration; the runner assigns DbContext before it calls Up.
 */
namespace MigrationManager.ModuleMigration
{
    public interface IModuleMigration
    {
        ModuleDbMigrationManager DbContext { get; set; }
        void Up();
    }
}
