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

        // The old 6.x database formats (6.13, 6.14, 6.55, 6.58 beta, 6.70): the database list offers only
        // WpSoftDbType members, so no source is one of them and the flags keep their defaults.
        private static bool IsSourceWpSoft613 { get; set; }
        private static bool IsSourceWpSoft614_1 { get; set; }
        private static bool IsSourceWpSoft614_2 { get; set; }
        private static bool IsSourceWpSoft614_3 { get; set; }
        private static bool IsSourceWpSoft655 { get; set; }
        private static bool IsSourceWpSoft658Beta { get; set; }
        private static bool IsSourceWpSoft670 { get; set; }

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
            // A target names the value it writes.
            internal bool IsTransferTargetAllowed(DataTransferTarget target) { return !string.IsNullOrEmpty(target.PersistenceId); }
            // A legacy document whose counterpart among the year-end's documents was found (DocumentCollector).
            internal bool IsLegacyDocumentSupported(LegacyDocumentInfo document) { return document.TargetWpDoc != null; }
            // The first three document kinds of Mapping (MappingSchema: 1 BilanzAktiv, 2 BilanzPassiv, 3 GuV).
            internal bool HasDocumentCategoryOne(WpDocument document) { return document.Mapping == 1; }
            internal bool HasDocumentCategoryTwo(WpDocument document) { return document.Mapping == 2; }
            internal bool HasDocumentCategoryThree(WpDocument document) { return document.Mapping == 3; }
            // A listed database other than the client database.
            internal bool IsDatabaseType(WpSoftDb database) { return database.DbType != WpSingleton.Instance.ClientDbType; }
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

        /// <summary>
        /// A new source choice starts the progress window afresh: the messages and the bar of an earlier transfer go.
        /// </summary>
        private void setDataTransferProgress(bool inProgress)
        {
            if (!inProgress)
            {
                progressWindow.Reset(0, 0);
            }
            progressWindow.IsProgressbar = inProgress;
        }

        /// <summary>
        /// A finished year-end: it is frozen.
        /// </summary>
        private static bool IsAnnualStatementComplete(Jahresabschluss jahresabschluss)
        {
            return jahresabschluss.IsFreezed;
        }

        /// <summary>
        /// The documents of an old document layout (a paragraph table per year-end). The database of this program
        /// keeps the documents of every year-end as rows of one table, which the transfer reads itself
        /// (DataTransferManager.CloneJap), so an old-layout list has no entries here.
        /// </summary>
        private static class CopyLegacyData
        {
            internal static List<LegacyDocumentInfo> GetKonzernabschlussDetailsFile(Guid jahresabschlussId, string dbName, string additionalConditions)
            {
                return new List<LegacyDocumentInfo>();
            }
        }

        private sealed partial class ImportWorker
        {
            /// <summary>
            /// Lists the loaded documents on the worker's tab: one check box each, in the order RunImport left
            /// them. The box holds its document (DataContext) and the hash code of the document's id (Tag), which
            /// is how the window finds the boxes and reads the selection (FindCheckBoxes, GetCheckBoxDocumentInfo).
            /// Then the caller's step runs.
            /// </summary>
            internal void OnLoadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                if (Documents != null)
                {
                    foreach (var document in Documents)
                    {
                        var box = (CheckBox)Owner.CreateCheckBox(document.Name);
                        box.Tag = document.Id.GetHashCode();
                        box.DataContext = new DocumentItem { Document = document };
                        ButtonPanel.Children.Add(box);
                    }
                }
                OnCompleted?.Invoke();
            }

            /// <summary>
            /// A document of the year-end the tree was loaded for.
            /// </summary>
            private bool IsPriorPeriodDocument(WpDocument document)
            {
                return document.JahresabschlussId == Owner.PreviousAnnualStatement.Id;
            }

            private int GetDocumentOrder(WpDocument document)
            {
                return document.Position;
            }

            /// <summary>
            /// The contents folder, which leads the list (as on a later load).
            /// </summary>
            private bool IsPinnedDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.OrdnerInhalte;
            }

            /// <summary>
            /// The report of the number module.
            /// </summary>
            private bool IsNumberModuleReport(WpDocument document)
            {
                return document.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.Zahlenmodul;
            }

            /// <summary>
            /// A legacy document without a counterpart among the year-end's documents is listed as a document of
            /// its own.
            /// </summary>
            private bool IsLegacyDocumentValid(LegacyDocumentInfo document)
            {
                return document.TargetWpDoc == null;
            }
        }
    }
}
