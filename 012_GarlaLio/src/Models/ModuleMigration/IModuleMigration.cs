
/*
 * Module migration contract: a settable migration manager property and a parameterless Up step.
 */
namespace GarlaLio.Models.ModuleMigration
{
    public interface IModuleMigration
    {
        ModuleDbMigrationManager DbContext { get; set; }
        void Up();
    }
}
