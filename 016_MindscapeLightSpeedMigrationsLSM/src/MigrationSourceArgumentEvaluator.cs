/*
 * Turns the -s argument into a migration loader. An empty argument means source files in the
 * current directory, a path that loads as an assembly gives an assembly loader, and any other path
 * is treated as a source directory.
 */
using System;
using Mindscape.LightSpeed.CommandLine;
using System.Reflection;
using System.IO;

namespace Mindscape.LightSpeed.Migrations.LSMigrate
{
    /// <summary>
    /// Command line argument evaluator for the migrations source
    /// </summary>
    public class MigrationSourceArgumentEvaluator : ICommandLineArgumentEvaluator
    {
        #region ICommandLineArgumentEvaluator Members

        /// <summary>
        /// Implementation of Evaluate
        /// </summary>
        public object Evaluate(string argument)
        {
            if (string.IsNullOrEmpty(argument))
            {
                return new SourceDirectoryMigrationLoader(Environment.CurrentDirectory);
            }

            string fullPath = Path.GetFullPath(argument);

            try
            {
                // Any exception from loading, for instance when the path names a directory, is
                // swallowed, and the same full path goes to the directory loader instead.
                Assembly assembly = Assembly.LoadFrom(fullPath);
                return new AssemblyMigrationLoader(assembly);
            }
            catch (Exception)
            {
                return new SourceDirectoryMigrationLoader(fullPath);
            }
        }

        /// <summary>
        /// Implementation of ErrorMessage
        /// </summary>
        public string ErrorMessage
        {
            get { return "Source must be a directory or assembly"; }
        }
        #endregion
    }
}
