// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using System.Collections.Generic;

namespace GarlaLio.Interface.Constants
{
    public static partial class WpDefaultDocumentGuid
    {
        /// <summary>
        /// Positions of the asset-position report (VermoegenslageViewModel) whose number is read from the stored
        /// document value; the list is not part of this build, so it holds none.
        /// </summary>
        public static readonly List<Guid> ReportValuesGuids = new List<Guid>();

        // Housing-finance positions VermoegenslageViewModel drops from its rows; no default document of this build
        // stands for them, so their id is Guid.Empty, which no document carries.
        public static readonly Guid BaufinanzierungBankErstrangigPassiv = Guid.Empty;

        public static readonly Guid BaufinanzierungBankZweitrangigPassiv = Guid.Empty;

        public static readonly Guid Baudarlehen = Guid.Empty;

        public static readonly Guid ErhaltungsrueckstellungenPassiv = Guid.Empty;
    }
}
