/*
 * Runs a migration from the command line. Fewer than two arguments prints the usage text and
 * returns 0. Otherwise the arguments are parsed into MigrationSettings, a migrator is built from
 * them, and each executed migration is logged with its version and direction. The exit code is 1
 * on a parse failure or any exception, and the exception is printed with full details only when -x
 * was set.
 */
using System;
using Mindscape.LightSpeed.CommandLine;
using Mindscape.LightSpeed.Migrations;
using System.Diagnostics;
using System.Globalization;

namespace Mindscape.LightSpeed.Migrations.LSMigrate
{
    /// <summary>
    /// Main program entry point for LSMigrate
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Main program entry point for LSMigrate
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                PrintInstructions();
                return 0;
            }

            ConsoleLog log = new ConsoleLog();
            // Created outside the try so the catch block can read PrintExceptionDetails. If
            // parsing throws before the switch is set, it stays false and only the short message
            // prints.
            MigrationSettings settings = new MigrationSettings();

            try
            {
                bool result = CommandLineParser.InitializeFromCommandLine(settings, args, log);

                if (result)
                {
                    var migrator = Migrator.CreateMigrator(settings.Source, settings.Provider, settings.ConnectionString, settings.ToVersion, false);

                    // Subscribed before Execute so every migration that runs is reported through
                    // the console log.
                    migrator.MigrationExecuted += (s, e) => 
                        log.LogInformational(e.Migration.Version.ToString() + " " + e.Direction);

                    migrator.Execute();
                    return 0;
                }
                else
                {
                    Console.WriteLine("For help type {0} without any options", Process.GetCurrentProcess().ProcessName);
                    return 1;
                }

            }
            catch (Exception ex)
            {
                PrintException(ex, settings.PrintExceptionDetails);
                return 1;
            }
        }

        private static void PrintInstructions()
        {
            Console.WriteLine("Mindscape LightSpeed Migrations");
            Console.WriteLine("Copyright Example Software Ltd 2009");
            Console.WriteLine();

            foreach (string line in CommandLineParser.GetCommandLineSummary(typeof(MigrationSettings)))
            {
                Console.WriteLine(line);
            }
        }

        private static void PrintException(Exception ex, bool printDetails)
        {
            // For example, an InvalidOperationException with message "No table" prints as "Failed:
            // No table (InvalidOperationException)".
            string errorMessage = string.Format(CultureInfo.CurrentCulture,
                 "Failed: {0} ({1})", ex.Message, ex.GetType().Name);

            if (printDetails)
            {
                errorMessage += Environment.NewLine + Environment.NewLine + ex.ToString();
            }

            Console.WriteLine(errorMessage);
        }

    }
}
