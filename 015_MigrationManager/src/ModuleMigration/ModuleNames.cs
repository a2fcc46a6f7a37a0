/*
 * Module names matched against ModuleMigrationAttribute.ModuleName and stored as keys in
 * x_ModuleDbVersion.
 */
namespace MigrationManager.ModuleMigration
{
    public static class ModuleNames
    {
        public const string DMS_MODULE = "DMS";
    }
}
