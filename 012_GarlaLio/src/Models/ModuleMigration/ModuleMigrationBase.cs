/*
 * Base for migrations: the manager sets DbContext before calling Up, which does nothing by
 * default.
 */
namespace GarlaLio.Models.ModuleMigration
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
