using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace Mindscape.LightSpeed.Migrations
{
	/// <summary>
	/// Loads migrations from types within a specified assembly. Each type must inherit from Migration
	/// and must have a MigrationAttribute defined that specifies the Version.
	/// </summary>
	public class AssemblyMigrationLoader : IMigrationLoader
	{
		/// <summary>
		/// Only the exported types of this assembly are scanned.
		/// </summary>
		private readonly Assembly _assembly;
		
		/// <summary>
		/// Initialises a new instance of AssemblyMigrationLoader
		/// </summary>
		/// <param name="assembly">The assembly containing migration classes.</param>
		public AssemblyMigrationLoader(Assembly assembly)
		{
			_assembly = assembly;
		}

		/// <summary>
		/// Initialises a new instance of AssemblyMigrationLoader
		/// </summary>
		/// <param name="assemblyFile">The path of the assembly containing migration classes.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFrom")]
		public AssemblyMigrationLoader(string assemblyFile)
		{
			_assembly = Assembly.LoadFrom(assemblyFile);
		}

		/// <summary>
		/// Gets the list of migrations.
		/// </summary>
		/// <returns>A list of Migration instances.</returns>
		public IEnumerable<Migration> GetMigrations()
		{
			// GetExportedTypes returns public types only, so migration classes must be public to
			// be found.
			foreach (var type in _assembly.GetExportedTypes())
			{
				if (typeof(Migration).IsAssignableFrom(type) && !type.IsAbstract)
				{
					// Each concrete Migration type needs a public parameterless constructor; it is
					// built before the attribute check, so types without the attribute are still
					// created and yielded with their default Version.
					Migration migration = (Migration) Activator.CreateInstance(type);
					if (type.IsDefined(typeof(MigrationAttribute), false))
					{
						// Indexing [0] is valid because IsDefined was checked first; inherit is
						// false, so an attribute on a base class is ignored.
						MigrationAttribute att = (MigrationAttribute) type.GetCustomAttributes(typeof (MigrationAttribute), false)[0];
						migration.Version = att.Version;
					}
					yield return migration;
				}
			}
 		}
	}
}
