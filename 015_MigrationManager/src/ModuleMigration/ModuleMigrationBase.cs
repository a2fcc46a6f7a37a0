/*
 * Base for module migrations: holds the DbContext that the runner assigns, and its Up does nothing
 * unless overridden.
 */
namespace MigrationManager.ModuleMigration
{
    public class ModuleMigrationBase : IModuleMigration
    {
        public ModuleMigrationBase()
        {
        }

        public ModuleDbMigrationManager DbContext { get; set; }

        public virtual void Up()
        {
        }
    }
}
