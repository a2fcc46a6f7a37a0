/*
 * Holds module name constants, with one entry, for the DMS module.
 */
namespace GarlaLio.Models.ModuleMigration
{
    public static class ModuleNames
    {
        public const string DMS_MODULE = "DMS";
    }
}
