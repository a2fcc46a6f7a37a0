using System.Reflection;
using GarlaLio.Models.Entities;
using log4net;

namespace Holders
{
    /// <summary>
    /// After a failed data transfer: the target year-end is written to the log, so the failed run can be found.
    /// </summary>
    internal sealed class TransferFailureLog
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal static void LogFailure(Jahresabschluss jahresabschluss)
        {
            Logger.Warn("Datentransfer nicht erfolgreich: Ziel-Jahresabschluss " + jahresabschluss?.Id);
        }
    }
}
