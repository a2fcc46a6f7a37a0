/*
 * Marks a class as a migration of one module, with the version used for ordering.
 */
using System;

namespace GarlaLio.Models.ModuleMigration
{
    /// <summary>
    /// Only one version is allowed per class, and subclasses of a marked class inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ModuleMigrationAttribute : Attribute
    {
        public ModuleMigrationAttribute(long version, string moduleName)
        {
            this.Version = version;
            this.ModuleName = moduleName;
        }

        public long Version { get; }
        public string ModuleName { get; }
    }
}
