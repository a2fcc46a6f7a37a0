using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mindscape.LightSpeed.Migrations.Properties;

namespace Mindscape.LightSpeed.Migrations
{
	/// <summary>
	/// Loads migrations from the C# (*.cs) and Visual Basic (*.vb) source files of a directory. The files of
	/// each language are compiled in memory with CodeDom, and the Migration classes of the result are
	/// returned with the Version of their MigrationAttribute, as AssemblyMigrationLoader does.
	/// </summary>
	public class SourceDirectoryMigrationLoader : IMigrationLoader
	{
		private readonly string _directory;

		/// <summary>
		/// Initialises a new instance of SourceDirectoryMigrationLoader
		/// </summary>
		/// <param name="directory">The directory holding the migration source files.</param>
		public SourceDirectoryMigrationLoader(string directory)
		{
			_directory = directory;
		}

		/// <summary>
		/// Gets the list of migrations.
		/// </summary>
		/// <returns>A list of Migration instances.</returns>
		public IEnumerable<Migration> GetMigrations()
		{
			var migrations = new List<Migration>();
			foreach (Language language in new[] { Language.CSharp, Language.VisualBasic })
			{
				string[] files = Directory.GetFiles(_directory, language == Language.CSharp ? "*.cs" : "*.vb");
				if (files.Length > 0)
				{
					migrations.AddRange(new AssemblyMigrationLoader(Compile(language, files)).GetMigrations());
				}
			}
			return migrations;
		}

		private static Assembly Compile(Language language, string[] files)
		{
			string languageName = language == Language.CSharp ? "CSharp" : "VisualBasic";
			if (!CodeDomProvider.IsDefinedLanguage(languageName))
			{
				throw new MigrationException(Resources.NoLanguageProviderAvailable);
			}

			using (CodeDomProvider provider = CodeDomProvider.CreateProvider(languageName))
			{
				var parameters = new CompilerParameters { GenerateExecutable = false, GenerateInMemory = true };
				parameters.ReferencedAssemblies.Add("System.dll");
				parameters.ReferencedAssemblies.Add("System.Core.dll");
				parameters.ReferencedAssemblies.Add("System.Data.dll");
				parameters.ReferencedAssemblies.Add(typeof(Migration).Assembly.Location);

				CompilerResults results = provider.CompileAssemblyFromFile(parameters, files);
				if (results.Errors.HasErrors)
				{
					string errors = string.Join(Environment.NewLine, results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ToString()));
					throw new MigrationException(StringUtils.FormatCurrentCulture(Resources.CompilationFailed, Environment.NewLine + errors));
				}

				if (results.CompiledAssembly == null)
				{
					throw new MigrationException(Resources.NoAssemblyGenerated);
				}

				return results.CompiledAssembly;
			}
		}
	}
}
