using System;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Migrations.LSMigrate
{
    /// <summary>
    /// Implementation of IGenerationLog that outputs messages to the console
    /// </summary>
    public class ConsoleLog : IGenerationLog
    {
        #region IGenerationLog Members

        /// <summary>
        /// Logs an error
        /// </summary>
        public void LogError(string message)
        {
            // All three levels go to standard output unprefixed, so errors and warnings look the
            // same as informational messages.
            Console.WriteLine(message);
        }

        /// <summary>
        /// Logs a warning
        /// </summary>
        public void LogWarning(string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Logs information
        /// </summary>
        public void LogInformational(string message)
        {
            Console.WriteLine(message);
        }
        #endregion
    }
}
