/*
 * Writes debug lines marking where a calling method starts and ends; the caller's member name is
 * supplied automatically when no name is passed.
 */
using System.Runtime.CompilerServices;
using log4net;

namespace GarlaLio.FrameworkExtensions
{
    /// <summary>
    /// Debug log lines that mark where a method starts and ends.
    /// </summary>
    public static class LogExtensions
    {
        public static void LogMethodStart(this ILog logger, [CallerMemberName] string methodName = null)
        {
            // Checking first skips building the message string when debug output is off.
            if (logger.IsDebugEnabled)
            {
                logger.Debug(methodName + " start");
            }
        }

        public static void LogMethodEnd(this ILog logger, [CallerMemberName] string methodName = null)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(methodName + " end");
            }
        }
    }
}
