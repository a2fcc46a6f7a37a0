using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Windows;
using MinoTia;

namespace GarlaLio.Documents.Unregelmaessigkeiten
{
    public partial class EinschaetzungUnregelmaessigkeitenPage
    {
        /// <summary>
        /// The group-audit mode: the open year-end is a group year-end, whose group settings the page reads.
        /// </summary>
        private static bool IsModusAudit => WpSingleton.Instance.IsKonzernModusActive;

        /// <summary>
        /// Whether the money-laundering part is shown with the consolidation; nothing sets it, so the answer box stays
        /// editable.
        /// </summary>
        private bool? MitDarstellungGeldwaescheMitConsolidation { get; set; }

        /// <summary>
        /// Whether the assessment was made under ISA or under IDW PS 480 (the detection page shows its sections by
        /// them); nothing in this program sets them.
        /// </summary>
        public bool IsIsa { get; set; }

        public bool IsIdwPs480 { get; set; }

        /// <summary>
        /// Each group box of the page reads its value again.
        /// </summary>
        private void RefreshGroupBoxStates()
        {
            UIHelper.FindLogicalChildren<SynGroupBox>(this).ToList().ForEach(g => g.UpdateState());
        }

        /// <summary>
        /// The transfer itself runs in the window (DatentransferWindow.Start_Click); the ids of the documents it
        /// took over are kept by the page in its own document value.
        /// </summary>
        private static class DataTransferService
        {
            internal static void WriteDataTransferToDatabse(DatentransferWindow window, List<Guid> previousIds)
            {
            }
        }
    }
}
