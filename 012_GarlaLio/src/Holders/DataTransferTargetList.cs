using System.Collections.Generic;
using GarlaLio.DataTransfer;

namespace Holders
{
    internal sealed class DataTransferTargetList
    {
        /// <summary>
        /// Null until assigned; every caller shares this one static list.
        /// </summary>
        internal static List<GarlaLio.DataTransferTarget> Targets;
    }
}
