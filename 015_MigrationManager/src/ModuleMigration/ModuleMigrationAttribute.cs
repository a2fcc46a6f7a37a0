/*
 * Tags a class as a module migration with its version, which orders and filters migrations, and
 * the module it belongs to; only one is allowed per class.
 */
using System;

namespace MigrationManager.ModuleMigration
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ModuleMigrationAttribute : Attribute
    {
        public ModuleMigrationAttribute(long version, string moduleName)
        {
            Version = version;
            ModuleName = moduleName;
        }

        public long Version { get; }
        public string ModuleName { get; }
    }
}
