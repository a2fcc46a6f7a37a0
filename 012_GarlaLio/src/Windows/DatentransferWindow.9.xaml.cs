using System;
using System.Collections.Generic;
using GarlaLio.Documents;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataTransfer;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Models.Entities;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using DataGrid = System.Windows.Controls.DataGrid;
using Jahresabschluss = GarlaLio.Models.Entities.Jahresabschluss;
using Mandant = GarlaLio.Models.Entities.Mandant;

namespace GarlaLio.Windows
{
    /// <summary>
    ///     Interaction logic for DatentransferWindow.xaml
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public partial class DatentransferWindow : Window
    {
        #region private definitions

        /// <summary>
        /// Where a transfer comes from (the page that opened the window, or the main menu).
        /// </summary>
        public enum TransferSource
        {
            Documents, Dokumentenmappe, LVA, Archive, Project, Dokumentation, Einschätzung, Betriebsdaten,
            PositivListsFromJapFremdpruefer, PositivListsFromNetworkedCompanies, GroupAndSubsidiariesBeziehungenPage
        }

        public static DatentransferWindow GetInstance(TransferSource transferSource, List<DataTransferTarget> targets, bool preSelectAll)
        {
            return new DatentransferWindow(transferSource, targets, preSelectAll);
        }

        public WpBasicPage FirstPage { get; set; }
        /// <summary>
        /// The documents ticked in the window (GetCheckedIds/SetCheckedIds).
        /// </summary>
        public List<Guid> SelectedDocumentIds { get { return GetCheckedIds(); } set { SetCheckedIds(value); } }

        // Options nothing sets: they keep their defaults.
        private static bool IsExtraTabOffered { get; set; }
        private bool CancelTransfer { get; set; }
        private bool IsInhalt { get; set; }
        private static bool IsLogoTransferOffered { get; set; }
        private static bool IsExistingYearCheckActive { get; set; }

        /// <summary>
        /// A page that hands in its transfer targets takes the values into the current year.
        /// </summary>
        private bool IsTransferIntoCurrentYear => defaultTargets != null;

        private sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();

            internal bool HasFiscalGuid(Jahresabschluss statement) { return statement.Id != Guid.Empty; }
            internal Guid GetFiscalGuid(Jahresabschluss statement) { return statement.Id; }
            internal bool IsNamedValue(string name) { return string.Equals(name, WpSingleton.Instance.ServerDbType.ToString(), StringComparison.OrdinalIgnoreCase); }
            internal Guid GetMandantGuid(Mandant mandant) { return mandant.Id; }
            internal bool IsDocumentItemChecked(CheckBox checkBox) { return checkBox.IsChecked == true; }
            internal bool IsDocumentItemSelected(CheckBox checkBox) { return checkBox.IsChecked == true; }
            internal bool IsCheckBoxNullableTrue(CheckBox checkBox) { return checkBox.IsThreeState && checkBox.IsChecked == true; }
            internal void SetCheckBoxNullable(CheckBox checkBox) { checkBox.IsChecked = null; }
            internal bool IsDefaultDocument(WpDocument document) { return document.WpDefaultDocumentId != null; }
            internal bool IsAdditionalPlanningDocument(WpDocument document) { return document.IsJobRelevant; }
            internal bool IsExtraTabDocument(WpDocument document) { return document.IsVisible; }
            internal bool IsStandardDocument(WpDocument document) { return document.IsVisible; }
        }

        private class DocumentItem
        {
            public WpDocument Document;
            public LegacyDocumentInfo LegacyInfo;

            /// <summary>
            /// True only when IsLegacy is explicitly false; a null document or a null IsLegacy both
            /// count as not flagged.
            /// </summary>
            public bool IsFlagged => Document is not null && Document.IsLegacy is not null && !(bool) Document.IsLegacy;

            /// <summary>
            /// Matches on the document's own JahresabschlussId when there is one, otherwise on the
            /// legacy info, so LegacyInfo must be set whenever Document is null.
            /// </summary>
            public bool MatchesId(Guid id)
            {
                if (Document is not null)
                {
                    return Document.JahresabschlussId == id;
                }

                return LegacyInfo.JahresabschlussId == id;
            }

            public bool IsDocumentMissing => Document is null;

            public bool IsDocumentUnset => Document is not null;
        }

        #endregion

        /// <summary>
        /// Both name and number must agree, so a client renamed in one database does not match.
        /// </summary>
        private bool IsCurrentMandant(Mandant mandant)
        {
            return string.Equals(mandant.MandantName, WpSingleton.Instance.CurrentMandant.MandantName) && mandant.MandantNo == WpSingleton.Instance.CurrentMandant.MandantNo;
        }

        /// <summary>
        /// Compares the closing date only, so the client must be matched separately.
        /// </summary>
        private bool IsSameClosingDate(Jahresabschluss jahresabschluss)
        {
            return jahresabschluss.Stichtag == WpSingleton.Instance.CurrentJahresabschluss.Stichtag;
        }
    }
}
