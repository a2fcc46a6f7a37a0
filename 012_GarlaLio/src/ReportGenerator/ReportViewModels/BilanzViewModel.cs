/*
 * Builds the balance-sheet report for a Jahresabschluss and checks that its totals agree. The
 * constructor runs a fixed sequence of base-class steps, with GenerateReport in the middle.
 * GenerateReport writes the first block of rows and its sum row, then a second headline and the
 * rows under it, and splits the rows at that headline to compare both sums. The differences and
 * totals are stored as numbered results in the database. CheckReport then compares the two halves
 * again and reports errors. Numbering, totals and error text share the fields
 * m_eigenkapitalDocuments, m_bilanzsummen and errorMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using GarlaLio.Models.Entities;
using ReportGenerator.ReportModels;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Reports.ReportViewModels;
using MinoTia;
using VirtualMappingType = GarlaLio.Models.Entities.VirtualMappingType;

namespace ReportGenerator.ReportViewModels
{
    public partial class BilanzViewModel : AbstractReportViewModel
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Direct children of the Eigenkapital document. LoadEigenkapitalDocuments fills it, and
        /// GetNumbering reads it to give those documents Roman rather than Arabic numbers at level
        /// 2.
        /// </summary>
        private readonly List<WpDocument> m_eigenkapitalDocuments;

        /// <summary>
        /// Index 0 holds the current-year total and index 1 the previous-year total. GenerateReport
        /// sets it and UpdateEmptySumRow overwrites it.
        /// </summary>
        private double[] m_bilanzsummen;

        /// <summary>
        /// Messages collected for CheckReport. Any text in it, whatever step added it, marks the
        /// report silent and shows an error box unless the run is an automatic generation.
        /// </summary>
        protected StringBuilder errorMsg;

        /// <summary>
        /// The shorter overloads pass false for every flag they do not take.
        /// </summary>
        public BilanzViewModel(Jahresabschluss jap)
            : this(jap, false, false, false)
        {

        }

        public BilanzViewModel(Jahresabschluss jap, bool isSilent)
            : this(jap, isSilent, false)
        {

        }

        public BilanzViewModel(Jahresabschluss jap, bool isSilent, bool isMicroBilGSchema)
            : this(jap, isSilent, isMicroBilGSchema, false)
        {

        }

        public BilanzViewModel(Jahresabschluss jap, bool isSilent, bool isMicroBilGSchema, bool renumberReport)
            : base(jap)
        {
            m_eigenkapitalDocuments = new List<WpDocument>();
            errorMsg = new StringBuilder();
            CheckParameterInOverLoadedConstructorWithJapParam(this, isSilent);

            IsMicroBilGSchema = isMicroBilGSchema;
            // A full GuV view model is built with the same flags only to copy its two Bilanzgewinn
            // flags.
            var guvViewModel = new GuVViewModel(Jahresabschluss, isSilent, isMicroBilGSchema, renumberReport);
            IsBilanzGewinnPreviousUsed = guvViewModel.IsBilanzGewinnPreviousUsed;
            IsBilanzGewinnCurrentUsed = guvViewModel.IsBilanzGewinnCurrentUsed;

            // The order matters: the Eigenkapital list must be loaded before CreateNumbering reads
            // it, and CheckReport runs last because it reads the finished rows.
            CreateStructure(this, false);
            InitializeDocuments(this);
            LoadEigenkapitalDocuments();
            CreateEmptyRootNode(this);
            CreateSpacerElders(this);
            CreateGuVElemente(this);
            GenerateReport();
            MoveSumDownward(this);
            FilterEmptyGroups(this);
            CreateNumbering();
            CheckBilanzgewinnItems();

            // Empty elements are removed only when renumbering is requested, and only after
            // numbering and the Bilanzgewinn check.
            if (renumberReport)
            {
                DeleteEmptyElements(this);
            }

            CreateBalance(this);

            CollapseChildren(this);

            CheckReport();
        }

        private bool IsBilanzGewinnCurrentUsed { get; }

        private bool IsBilanzGewinnPreviousUsed { get; }

        /// <summary>
        /// Only direct children of the first Eigenkapital document are collected. If there is no
        /// such document, the list stays empty and no level-2 item counts as Eigenkapital.
        /// </summary>
        private void LoadEigenkapitalDocuments()
        {
            var eigenkapitalDoc = CurrentWpDocuments.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.Eigenkapital);
            if (eigenkapitalDoc != default(WpDocument))
            {
                m_eigenkapitalDocuments.AddRange(CurrentWpDocuments.Where(x => x.ParentWpDocumentId == eigenkapitalDoc.Id).ToList());
            }
        }

        /// <summary>
        /// The report tree is rooted at the MenuV default document.
        /// </summary>
        protected override void SetRootGuid()
        {
            RootGuid = WpDefaultDocumentGuid.MenuV;
        }

        /// <summary>
        /// The rows are split at the first visible, named level-0 row found from index 1 onward.
        /// The search starts at 1, so index 0 is never a split point, and the check runs only when
        /// the first half has at least two rows. Example: halves summing to 1000.00 and 999.50
        /// differ by 0.50, which is at least 0.01, so a message is appended. A first half summing
        /// to 0.004 skips the comparison.
        /// </summary>
        public override void CheckReport()
        {
            var isSilent = false;
            var passivRowIndex = Report.ReportItems.FindIndex(1, item => item.IsVisible && item.Level == 0 && !string.IsNullOrEmpty(item.Name));
            if (passivRowIndex > 1)
            {
                var bilSumCurrentRows = Report.ReportItems.GetRange(0, passivRowIndex);
                var bilSumCurrentValues = GetSumDoubleValues(this, bilSumCurrentRows);
                var bilSumCurrent = Math.Abs(bilSumCurrentValues[0]);

                var bilSumpreviousRows = Report.ReportItems.GetRange(passivRowIndex, Report.ReportItems.Count - passivRowIndex);
                var bilSumPreviuosValues = GetSumDoubleValues(this, bilSumpreviousRows);
                var bilSumPrevious = Math.Abs(bilSumPreviuosValues[0]);

                var suminDiffenz = Math.Abs(bilSumCurrent - bilSumPrevious);


                if (bilSumCurrent >= 0.01)
                {
                    if (suminDiffenz >= 0.01)
                    {
                        errorMsg.Append(string.Format("Achtung: Bilanzsumme Vorjahr ({2}) stimmt nicht mit der Bilanzsumme Vorjahr ({1}) des vorherigen Jahresabschlusss ({0}) überein", Report.Jahr, FormatNumberValueToString(this, bilSumCurrent), FormatNumberValueToString(this, bilSumPrevious), FormatNumberValueToString(this, suminDiffenz)));
                    }
                }
            }

            // isSilent becomes true whenever errors exist, even in automatic runs where no message
            // box is shown.
            if (errorMsg.Length > 0)
            {
                isSilent = true;
                if (!IsAutoGeneration(this))
                {
                    SynMessageBox.ShowError(errorMsg.ToString(), ResourceManagerWrapper.SelectRessource(SupportedLanguage.Resources.MbErrortitle), SupportedLanguage.Resources.MbErrortout, SynMessageBoxIcons.Error);
                }
            }

            SetReportIsvalid(this, isSilent);
        }

        /// <summary>
        /// The database context is created here and disposed in finally, so it is released even if
        /// a step throws. Results are saved only after all rows are built.
        /// </summary>
        protected override void GenerateReport()
        {
            var db = new WpSoftDatabase(GarlaLio.WpSingleton.Instance.DbContext.ConnectionString);

            try
            {
                AddHeadline(this, HelperResource.CreateOveriewBilanz_AddItemToRowOverview, 1, 1);

                // The Sonderposten entry is found by its key's default id. Only its
                // IngangsetzungsAufwand documents are placed here, ahead of the headers. The whole
                // collection is passed on after the second headline.
                var sonderposten = DocumentDictionary.FirstOrDefault(kv => kv.Key.WpDefaultDocumentId == WpDefaultDocumentGuid.SonderpostenBilanz).Value;
                if (sonderposten != null)
                {
                    if (sonderposten.Any())
                    {
                        AddIngangsetzungsAufwandToOverviewBilanz(sonderposten.Where(item => item.WpDefaultDocumentId == WpDefaultDocumentGuid.IngangsetzungsAufwand).ToList());
                    }
                }

                var currentOrdering = DocumentDictionary.Where(kv => kv.Key.VirtualMappingType == VirtualMappingType.Header)
                        .Select(kv => kv.Key)
                        .OrderBy(item => item.Zorder).ToList();

                AddDocumentsToOverviewBilanz(this, 1, 1, currentOrdering);

                bool sumsAreOK = true;

                // Level-1 documents are ordered by Zorder and then handled once per distinct
                // mapping type, each with its own documents.
                var positions = DocumentDictionary.Where(kv => kv.Key.Level == 1)
                        .Select(kv => kv.Key)
                        .OrderBy(item => item.Zorder).ToList();
                var mappingTypes = positions.Select(item => item.VirtualMappingType).Distinct().ToList();

                foreach (var mappingType in mappingTypes)
                {
                    var documents = positions.Where(item => item.VirtualMappingType == mappingType).ToList();

                    if (mappingType == VirtualMappingType.AnlageVermoegen)
                    {
                        // The active sums are taken before and after adding fixed assets; a change
                        // of a cent or more in the current or previous column means the fixed
                        // asset block altered the totals, and both differences are stored under
                        // result index 1.
                        var anlageVermoegenValues = GetSumDoubleValues(this);

                        var anlageVermoegen = CurrentWpDocuments.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.AnlageVermoegen);
                        if (anlageVermoegen != default(WpDocument))
                        {
                            AddDocumentToOverviewBilanz(this, anlageVermoegen, 1, 1, documents);
                        }

                        var anlageVermoegenValuesUpdated = GetSumDoubleValues(this);
                        var anlageVermoegenSumDifference = anlageVermoegenValuesUpdated[0] - anlageVermoegenValues[0];
                        var anlageVermoegenPreviousDifference = anlageVermoegenValuesUpdated[1] - anlageVermoegenValues[1];

                        if (Math.Abs(anlageVermoegenSumDifference) >= 0.01 || Math.Abs(anlageVermoegenPreviousDifference) >= 0.01)
                        {
                            sumsAreOK = false;
                            AddReportToResultSetAndSaveToDatabase(this, db, 1, anlageVermoegenSumDifference, anlageVermoegenPreviousDifference);
                        }
                    }
                    else if (mappingType == VirtualMappingType.UmlaufVermoegen)
                    {
                        var umlaufVermoegen = CurrentWpDocuments.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.UmlaufVermoegen);
                        if (umlaufVermoegen != default(WpDocument))
                        {
                            AddDocumentToOverviewBilanz(this, umlaufVermoegen, 1, 1, documents);
                        }
                    }
                    else
                    {
                        // A RechnungsAbgrenzungsPostenAktiv parent counts only children with a
                        // nonzero amount on themselves or on their linked document. If exactly one
                        // counts and it is the Sonstige child, the parent is added as a single row
                        // and removed from the list, so it is not added again below. Two nonzero
                        // children take the normal path.
                        bool addRechnungsAbgrenzung = false;
                        var rechnungsAbgrenzung = documents.FirstOrDefault(x => WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktiv.Equals(x.WpDefaultDocumentId));
                        if (rechnungsAbgrenzung != null)
                        {
                            var children = CurrentWpDocuments.Where(x => x.ParentWpDocumentId.Equals(rechnungsAbgrenzung.Id)
                                    && ((x.Amount.HasValue && Math.Abs(x.Amount.Value) > 0.0)
                                        || (x.LinkedDocument != null && x.LinkedDocument.Amount.HasValue && Math.Abs(x.LinkedDocument.Amount.Value) > 0.0)))
                                    .ToList();
                            if (children.Count == 1)
                            {
                                if (children.Any(x => WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktivSonstige.Equals(x.WpDefaultDocumentId)))
                                {
                                    addRechnungsAbgrenzung = true;
                                }
                            }
                        }

                        if (addRechnungsAbgrenzung)
                        {
                            ReportItem reportItem = GetReportItem(rechnungsAbgrenzung, 1, 1);
                            AddReportItemToResultSet(this, reportItem);
                            documents.RemoveAll(x => x.Id == rechnungsAbgrenzung.Id);
                        }

                        AddDocumentsToOverviewBilanz(this, 1, 1, documents);
                    }
                }

                // Totals of everything added so far. A sum row with an empty name at level 0 and
                // sum level 1 closes the first block.
                m_bilanzsummen = GetSumDoubleValues(this);

                // Bilanzsumme Aktiv
                AddSumRow(this, "", 0, 1, m_bilanzsummen);

                if (!sumsAreOK)
                {
                    // Result 2 records only that the fixed-asset check in the loop failed. It
                    // carries no values.
                    AddReportToResultSetAndSaveToDatabase(this, db, 2, null, null);
                }

                AddHeadline(this, HelperResource.CreateOveriewBilanz_SetSumCell, 1, 1);

                AddSonderpostenBilanzToOverviewBilanz(db, sonderposten);

                // Rows are split at the second headline. If that headline is missing or at index
                // 0, both lists stay empty, only a warning is logged, and the sums below are taken
                // over empty lists.
                int passivIndex = Report.ReportItems.FindIndex(item => item.Level == 0 && item.Name.Equals(HelperResource.CreateOveriewBilanz_SetSumCell));
                var aktivItems = new List<ReportItem>();
                var passivItems = new List<ReportItem>();

                if (passivIndex > 0 && Report.ReportItems.Count > passivIndex)
                {
                    aktivItems = Report.ReportItems.GetRange(0, passivIndex);
                    passivItems = Report.ReportItems.GetRange(passivIndex, Report.ReportItems.Count - passivIndex);
                }
                else if (LOGGER.IsWarnEnabled)
                {
                    LOGGER.Warn("Headline of the liabilities could not be found in the report rows.");
                }

                m_bilanzsummen = GetSumDoubleValues(this, aktivItems);
                double[] passivSummen = GetSumDoubleValues(this, passivItems);

                // Only the first two sum values, current and previous year, go into the closing
                // sum row.
                AddSumRow(this, "", 0, 1, new double[] { passivSummen[0], passivSummen[1] });

                // This must run before the differences below, because it recalculates and
                // overwrites m_bilanzsummen.
                UpdateEmptySumRow();

                // Differences under a cent are stored as zero. Example: 5000.004 against 5000.00
                // gives 0.004, which is below 0.01, so 0.0 is stored. 5000.50 against 5000.00
                // stores 0.50.
                double difference = 0.0;
                if (Math.Abs(m_bilanzsummen[0] - passivSummen[0]) >= 0.01)
                {
                    difference = m_bilanzsummen[0] - passivSummen[0];
                }

                double previousDifference = 0.0;
                if (Math.Abs(m_bilanzsummen[1] - passivSummen[1]) >= 0.01)
                {
                    previousDifference = m_bilanzsummen[1] - passivSummen[1];
                }

                // Result 3 holds the differences between the halves and result 4 holds the first
                // block's totals.
                AddReportToResultSetAndSaveToDatabase(this, db, 3, difference, previousDifference);
                AddReportToResultSetAndSaveToDatabase(this, db, 4, m_bilanzsummen[0], m_bilanzsummen[1]);

                db.SaveChanges();
                FinalizeReport(this);
            }
            finally
            {
                db?.Dispose();
            }
        }

        /// <summary>
        /// Finds the first row at level 0 with an empty name and sum level 1. It sets that row's
        /// values to the sums of all rows before it, copies them into m_bilanzsummen, and puts the
        /// same item back at the same position. If no row matches, nothing changes.
        /// </summary>
        private void UpdateEmptySumRow()
        {
            List<ReportItem> rows = Report.ReportItems;
            int index = rows.FindIndex(item => item.Level == 0 && item.Name.Equals("") && item.SumLevel == 1);
            if (index >= 0)
            {
                List<ReportItem> rowsBefore = Report.ReportItems.GetRange(0, index);
                double[] sumBefore = GetSumDoubleValues(this, rowsBefore);
                ReportItem sumItem = Report.ReportItems.ElementAtOrDefault(index);
                sumItem.CurrentYearValue = sumBefore[0];
                m_bilanzsummen[0] = sumBefore[0];
                sumItem.PreviousYearValue = sumBefore[1];
                m_bilanzsummen[1] = sumBefore[1];
                Report.ReportItems.RemoveAt(index);
                Report.ReportItems.Insert(index, sumItem);
            }
        }

        /// <summary>
        /// A null item gets no numbering. Level 0 is never numbered. Level 1 uses the balance-sheet
        /// helper. Level 3 is Arabic. Any level above 3 throws.
        /// </summary>
        protected override string GetNumbering(int level, int count, ReportItem item)
        {
            string numbering = String.Empty;
            if (item != null)
            {
                switch (level)
                {
                    case 0:
                        break;
                    case 1:
                        numbering = GetNumberingForBilanzViewModel(this, count, true);
                        break;
                    case 2:
                        // Level-2 items are numbered in Arabic only when their document is itself
                        // at level 2 and is not a child of Eigenkapital. Items without a document,
                        // or that are Eigenkapital children, go to the Roman helper.
                        if (item.WpDocument != null && item.WpDocument.Level == 2 &&
                            m_eigenkapitalDocuments.All(doc => doc.Id != item.WpDocument.Id))
                        {
                            numbering = GetArabicNumbering(count);
                        }
                        else
                        {
                            numbering = GetRomanNumberForBilanzViewModel(this, count);
                        }
                        break;
                    case 3:
                        numbering = GetArabicNumbering(count);
                        break;
                    default:
                        throw new Exception("ReportRowValue \"Level\" " + level + " could not be handled. Please check");
                }

            }

            // A non-blank number gets a trailing space so that it is set apart from the row name.
            if (!string.IsNullOrWhiteSpace(numbering))
            {
                numbering = numbering + ResourceStrings.CHAR_SPACE;
            }


            return numbering;
        }

        /// <summary>
        /// Documents with SumType 1 have both year values negated, so 1200 becomes -1200. A null
        /// value stays null, and null documents or items are returned unchanged.
        /// </summary>
        protected override ReportItem GetReportItem(WpDocument _wpDocument, int _level, int _sumLevel)
        {
            ReportItem newReportItem = base.GetReportItem(_wpDocument, _level, _sumLevel);

            if (_wpDocument != null)
            {
                if (_wpDocument.SumType == 1 && newReportItem != null)
                {
                    double? updateValuePreviousYearDouble = newReportItem.PreviousYearValue;
                    if (updateValuePreviousYearDouble.HasValue)
                    {
                        newReportItem.PreviousYearValue = updateValuePreviousYearDouble.Value * -1;
                    }

                    double? updateValueDouble = newReportItem.CurrentYearValue;
                    if (updateValueDouble.HasValue)
                    {
                        newReportItem.CurrentYearValue = updateValueDouble.Value * -1;
                    }
                }
            }

            return newReportItem;
        }

        /// <summary>
        /// IngangsetzungsAufwand documents are placed at level 1 with sum level 1, like the other
        /// first-block positions.
        /// </summary>
        private void AddIngangsetzungsAufwandToOverviewBilanz(List<WpDocument> documents)
        {
            AddDocumentsToOverviewBilanz(this, 1, 1, documents);
        }

        /// <summary>
        /// Walks the given items and skips null lists and null items. Only items still present in
        /// the report and linked to a document are looked up in DocumentDictionary.
        /// </summary>
        private void CheckBilanzgewinnItems(List<ReportItem> itemsList)
        {
            if (itemsList != null)
            {
                foreach (ReportItem reportItem in itemsList)
                {
                    if (reportItem != null)
                    {
                        bool containsItem = Report.ReportItems.Contains(reportItem);
                        if (containsItem)
                        {
                            if (reportItem.WpDocument != null)
                            {
                                bool containsDocument = DocumentDictionary.ContainsKey(reportItem.WpDocument);
                            }
                        }
                    }
                }
            }
        }

    }
}
