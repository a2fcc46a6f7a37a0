/*
 * A class-only attribute that tags a migration with its version, parsed from the string argument
 * by MigrationVersion.FromString when the attribute is built. AssemblyMigrationLoader copies that
 * version onto each instance it creates.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Migrations
{
    [AttributeUsage(AttributeTargets.Class)]
    [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
	public sealed class MigrationAttribute : Attribute
	{
		private readonly MigrationVersion _version;

		public MigrationAttribute(string version)
		{
			this._version = MigrationVersion.FromString(version);
		}

		public MigrationVersion Version
		{
			get {return this._version;}
		}
	}
}
