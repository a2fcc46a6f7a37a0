/*
 * Renders, for one tab of its parent page, a document tree for a balance sheet side, profit and
 * loss, debtors, creditors or unassigned accounts as header rows, each followed by its accounts
 * and a total row. It also collects the same rows in a flat list for export. InitPage reads the
 * tab index, sets the period text, finds the row panel and calls LoadTree. LoadTree clears the
 * panel and lists, loads the mode's documents over a fresh database connection, builds the tree
 * and inserts special positions, then filters each header's accounts and passes them to
 * createReportRow. createReportRow draws the header and hands the accounts to AddRegularRow, which
 * draws one row per account through GetAccountTemplate and then a total; the mode kept in _mapping
 * decides the sign of amounts and what CanBePrinted counts.
 */
using ReportGenerator.ReportModels;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.Accounting.Reports;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    public partial class ZugeordneteKontenSubBasicPage : WpBasicPage
    {
        /// <summary>
        /// Set lazily to the first StackPanel inside the page's first ScrollViewer, and every
        /// header, account and total row is added to it. LoadTree clears it before doing its own
        /// lookup, so a caller must have found it first, as InitPage does.
        /// </summary>
        protected StackPanel grbPosten = null;
        /// <summary>
        /// While false, LoadTree drops accounts whose current and previous amounts both round to
        /// zero.
        /// </summary>
        private bool NoRecursive = false;
        /// <summary>
        /// Replaced by each LoadTree call; CanBePrinted counts its documents, so printing needs a
        /// prior load.
        /// </summary>
        protected WpDocumentsTree documentTree;
        /// <summary>
        /// Header rows that LoadTree draws in list order once PopulateTree has run; special
        /// positions are inserted into it before drawing.
        /// </summary>
        private readonly List<ReportItem> headerList = new List<ReportItem>();
        /// <summary>
        /// Flat export list exposed as AllReportItems: each drawn header item followed by one item
        /// per account row, in screen order. Total rows are not added.
        /// </summary>
        private readonly List<ReportItem> itemExportList = new List<ReportItem>();
        /// <summary>
        /// View mode of the last LoadTree call; it sets the sign in AddRegularRow and the document
        /// filter in CanBePrinted.
        /// </summary>
        protected int _mapping = 0;
        protected static readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The page is its own DataContext, so XAML bindings resolve against members such as
        /// AllReportItems.
        /// </summary>
        public ZugeordneteKontenSubBasicPage()
        {
            this.DataContext = this;
            if (logger.IsDebugEnabled) logger.Debug("Start");

            if (logger.IsDebugEnabled) logger.Debug("End");
        }

        public List<ReportItem> AllReportItems { get { return itemExportList; } }

        /// <summary>
        /// True once the last loaded tree holds at least one document whose mapping belongs to the
        /// current mode.
        /// </summary>
        public override bool CanBePrinted()
        {
            var docCount = documentTree.Documents.Count(f => setFilterToDocs(f));
            return docCount > 0;
        }
        /// <summary>
        /// The numbers follow the parent page's tab order, which InitPage passes on as the view
        /// mode; InitPage never loads Davon (6).
        /// </summary>
        public enum ViewMode
        {
            BilanzAktiva = 0,
            BilanzPassiva = 1,
            GuV = 2,
            Debitoren = 3,
            Kreditoren = 4,
            NichtZugewiesen = 5,
            Davon = 6
        };
        /// <summary>
        /// False here. When overridden to true, account rows and totals use CurrentAccountSum
        /// instead of Value, and GetRealAccountsForRow receives the flag.
        /// </summary>
        protected virtual bool WithAccountingRecords { get { return false; } }
        /// <summary>
        /// When true, the accounts of each header document's parent go to GetRealAccountsForRow
        /// along with the document's own accounts.
        /// </summary>
        protected virtual bool WithPreviousAccounts { get { return false; } }
        /// <summary>
        /// Does nothing once grbPosten is set; if no ScrollViewer or StackPanel is found, it stays
        /// null.
        /// </summary>
        private void ensureGrbPostenStackPanel()
        {
            if (grbPosten == null)
            {
                var scrollViewer = this.FindLogicalChildren<ScrollViewer>().FirstOrDefault();
                if (scrollViewer != null)
                {
                    grbPosten = scrollViewer.FindLogicalChildren<StackPanel>().FirstOrDefault();
                }
            }
        }
        /// <summary>
        /// The tab index serves as the view mode, and the Davon tab (6) returns early so nothing is
        /// drawn for it. The panel lookup has to run before LoadTree, which clears the panel
        /// straight away.
        /// </summary>
        public override void InitPage()
        {
            int viewMode = ParentPage.GetTabItemIndexByPage(this);
            if (viewMode == 6) return;
            ToggleFilter(viewMode);
            ensureGrbPostenStackPanel();
            LoadTree(viewMode);

        }
        /// <summary>
        /// Sets only the text of the Run named NextPeriodRun, using the period text for viewMode +
        /// 1; when no such Run exists, nothing changes.
        /// </summary>
        private void ToggleFilter(int viewMode)
        {
            var nextRun =
            UIHelper.FindLogicalChildren<Run>(this).FirstOrDefault((x) => { return x.Name == "NextPeriodRun"; });
            if (nextRun != null)
            {
                nextRun.Text = WpSingleton.Instance.CurrentJahresabschluss.GetPeriodText(viewMode + 1);
            }
        }

        /// <summary>
        /// Rebuilds the page from scratch: clearing the panel and both lists first keeps a second
        /// call from appending duplicate rows. The database connection is opened per call and
        /// disposed in the finally block, even when loading throws.
        /// </summary>
        public void LoadTree(int viewMode)
        {
            grbPosten.Children.Clear();
            itemExportList.Clear();
            headerList.Clear();
            _mapping = viewMode;
            WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
            try
            {
                // Each mode picks the default document id of its root positions. Aktiva, Passiva,
                // NichtZugewiesen and Davon also get a display name for the first root, while the
                // other modes keep the stored name. A mode outside 0 to 6 keeps Guid.Empty and no
                // name.
                string strMapping = string.Empty;
                Guid? mapping = Guid.Empty;
                if (viewMode == 0 || viewMode == 1)
                {
                    mapping = WpDefaultDocumentGuid.MenuV;
                    if (viewMode == 0)
                    {
                        strMapping = Properties.Resources.BilanzAktiva;
                    }
                    else
                    {
                        strMapping = Properties.Resources.BilanzPassiva;
                    }
                }
                else if (viewMode == 2)
                {
                    mapping = WpDefaultDocumentGuid.GuV;
                }
                else if (viewMode == 3)
                {
                    mapping = WpDefaultDocumentGuid.AccountImportingDebitoren;
                }
                else if (viewMode == 4)
                {
                    mapping = WpDefaultDocumentGuid.AccountImportingKreditoren;
                }
                else if (viewMode == 5)
                {
                    mapping = WpDefaultDocumentGuid.AccountImportingNotAssigned;
                    strMapping = Properties.Resources.NichtZugewiesen;
                }
                else if (viewMode == 6)
                {
                    mapping = WpDefaultDocumentGuid.MenuV;
                    strMapping = Properties.Resources.Davon;
                }
                if (mapping.HasValue)
                {
                    documentTree = new WpDocumentsTree();
                    // An equity list would load the liabilities side, where equity stands; no
                    // tab of this screen is one (EigenkapitalMode).
                    if (viewMode == EigenkapitalMode)
                    {
                        documentTree.LoadAll(db, (x) => x.Mapping == GarlaLio.Models.Entities.MappingSchema.BilanzPassiv);
                    }
                    else
                    {
                        // For all other modes, only documents whose mapping is the mode's (the
                        // MappingSchema numbers the same parts from 1) are loaded into the tree,
                        // with the mode's root documents the tree starts from.
                        documentTree.LoadAll(db, (x) => x.Mapping == viewMode + 1 || x.WpDefaultDocumentId == mapping);
                    }

                    this.ensureGrbPostenStackPanel();

                    // The roots that the tree is populated from: loaded documents carrying the
                    // mode's default id, sorted by Position.
                    var list =
                    documentTree.Documents
                        .Where(y => y.WpDefaultDocumentId == mapping)
                        .OrderBy(x => x.Position)
                        .ToList();

                    // Example: viewMode 1 loads documents with Mapping 2 plus the MenuV documents,
                    // and the MenuV root with the lowest Position is renamed to the BilanzPassiva
                    // resource text.
                    if (!string.IsNullOrWhiteSpace(strMapping))
                    {

                        if (list.Count > 0)
                        {
                            var p = list.FirstOrDefault();
                            if (p != null)
                            {
                                p.Name = strMapping;
                            }
                        }
                    }
                    if (viewMode == EigenkapitalMode)
                    {
                        documentTree.PopulateTree(new WpDocumentsTree.ConstructTreeItemHandler(ConstructTreeItem), list);
                    }
                    else
                    {
                        documentTree.PopulateTree(new WpDocumentsTree.ConstructTreeItemHandler(ConstructTreeItem), list);
                    }

                    // On the assets side, the IngangsetzungsAufwand position is put first in
                    // headerList with sign 1 when it is loaded and has assignments, so it is drawn
                    // before all other headers.
                    if (viewMode == 0)
                    {
                        var p = documentTree.Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.IngangsetzungsAufwand);
                        var gr = this.createGroupBoxRowItem(p, 1);
                        if (gr != null)
                        {
                            if (p != null)
                            {
                                if (p.Assignments.Any())
                                {
                                    headerList.Insert(0, gr);
                                }
                            }
                        }
                    }
                    else if (viewMode == 1)
                    {
                        // On the liabilities side, the SonderpostenRuecklageanteil position, when
                        // it has assignments, goes just before the first header that
                        // IsSonderpostenInsertionTarget accepts, or else before the Eigenkapital
                        // header. If neither header is present, it is left out.
                        var p = documentTree.Documents.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.SonderpostenRuecklageanteil);
                        var gr = this.createGroupBoxRowItem(p, 1);
                        if (gr != null && p != null)
                        {
                            if (p.Assignments.Any())
                            {
                                var target = headerList.FirstOrDefault(IsSonderpostenInsertionTarget);
                                if (target == null)
                                {
                                    target = headerList.FirstOrDefault(x => x.WpDocument.WpDefaultDocumentId == WpDefaultDocumentGuid.Eigenkapital);
                                }
                                int? index = null;
                                if (target != null)
                                {
                                    index = headerList.IndexOf(target);
                                }
                                if (index.HasValue)
                                {
                                    headerList.Insert(index.Value, gr);
                                }
                            }
                        }
                    }
                    // Each header with a document is drawn with its filtered accounts. Headers
                    // without a document are skipped entirely and also stay out of the export
                    // list.
                    foreach (var item in headerList)
                    {
                        var doc = item.WpDocument;
                        if (doc != null)
                        {
                            var accnts = doc.GetAccounts(false);
                            List<Account> allSubAccounts = null;
                            if (this.WithPreviousAccounts)
                            {
                                var parentDoc = item.WpDocument.ParentWpDocument;
                                if (parentDoc != null)
                                {
                                    allSubAccounts = parentDoc.GetAccounts(false);
                                }
                            }
                            List<Account> realAccounts = UtilityReports.GetRealAccountsForRow(accnts, allSubAccounts, this.WithAccountingRecords, false);
                            // In the profit and loss mode, a header whose document is not mapped
                            // to GuV keeps its header row but shows no accounts.
                            if (realAccounts.Any() && viewMode == (int)ViewMode.GuV)
                            {
                                if (doc.Mapping != GarlaLio.Models.Entities.MappingSchema.GuV)
                                {
                                    realAccounts.Clear();
                                }
                            }
                            // An account is dropped only when both amounts exist and round, two
                            // places away from zero, to 0.00. Example: current 0.004 rounds to
                            // 0.00 and passes, but previous -0.005 rounds to -0.01, so that
                            // account is kept. Accounts missing either amount are always kept.
                            if (!NoRecursive)
                            {
                                realAccounts.RemoveAll(x => x.CurrentAccountSum.HasValue && x.PreviousValue.HasValue
                                    && Math.Abs(Math.Round(x.CurrentAccountSum.Value, 2, MidpointRounding.AwayFromZero)) < 0.01
                                    && Math.Abs(Math.Round(x.PreviousValue.Value, 2, MidpointRounding.AwayFromZero)) < 0.01);
                            }
                            this.createReportRow(item, realAccounts);
                        }
                    }
                }

                // Runs after every load, including a load where no document matched.
                OnLoaded();
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }



        /// <summary>
        /// Returns null for a null document, and the callers then skip the insert. The row name is
        /// the document's user-defined or default name.
        /// </summary>
        private ReportItem createGroupBoxRowItem(WpDocument doc, int multiplier)
        {
            ReportItem ret = null;
            if (doc != null)
            {
                ret = new ReportItem();
                ret.WpDocument = doc;
                ret.Multiplier = multiplier;
                ret.Name = doc.UserdefinedNameOrDefault;
            }
            return ret;
        }
        /// <summary>
        /// Only items whose document has a non-empty default id are drawn and exported; a null id
        /// counts as empty. Levels 0 to 2 each use their own header template and level 3 reuses the
        /// level 2 one. Any other level only logs a warning, yet the item is still exported and its
        /// accounts are drawn without a header row.
        /// </summary>
        private void createReportRow(ReportItem item, List<Account> accounts)
        {
            if (item != null)
            {
                if (item.WpDocument.WpDefaultDocumentId.GetValueOrDefault() != Guid.Empty)
                {
                    SynGroupBox _groupbox = null;
                    if (item.Level == 0)
                    {
                        _groupbox = this.CreateRowTemplate("HeaderLevel0");
                        TemplateHelpers.SetTemplateContent(_groupbox, "Title", item.Name);
                        grbPosten.Children.Add(_groupbox);
                    }
                    else if (item.Level == 1)
                    {
                        _groupbox = this.CreateRowTemplate("HeaderLevel1");
                        TemplateHelpers.SetTemplateContent(_groupbox, "Title", item.Name);
                        grbPosten.Children.Add(_groupbox);
                    }
                    else if (item.Level == 2)
                    {
                        _groupbox = this.CreateRowTemplate("HeaderLevel2");
                        TemplateHelpers.SetTemplateContent(_groupbox, "Title", item.Name);
                        grbPosten.Children.Add(_groupbox);
                    }
                    else if (item.Level == 3)
                    {
                        _groupbox = this.CreateRowTemplate("HeaderLevel2");
                        TemplateHelpers.SetTemplateContent(_groupbox, "Title", item.Name);
                        grbPosten.Children.Add(_groupbox);
                    }
                    else if (logger.IsWarnEnabled)
                    {
                        logger.Warn(string.Format("Unsupported level {0}", item.Level));
                    }
                    // Added before its accounts, whose export items GetAccountTemplate appends, so
                    // the export list keeps the header-then-accounts order.
                    this.AllReportItems.Add(item);
                    if (accounts.Any())
                    {
                        this.AddRegularRow(accounts);
                    }
                }
            }
        }
        /// <summary>
        /// Values from -0.005 to 0.005 inclusive show as a dash. Other values get two decimals and
        /// a group separator in the current culture: 1234.5 gives "1,234.50" under en-US, and 0.006
        /// gives "0.01".
        /// </summary>
        protected string GetFormatedValue(double _value)
        {
            string _retval = string.Empty;
            if (_value >= -0.005 && _value <= 0.005)
            {

                _retval = "-";
            }
            else
            {

                _retval = string.Format("{0:#,0.00}", _value);
            }
            return _retval;
        }
        /// <summary>
        /// Returns null for a null account. Besides building the visual row, it appends one export
        /// item to AllReportItems on every call.
        /// </summary>
        protected virtual SynGroupBox GetAccountTemplate(int multiplier, Account account)
        {
            SynGroupBox _groupbox = default(SynGroupBox);
            if (account != null)
            {
                _groupbox = this.CreateRowTemplate("UsedAccount");
                TemplateHelpers.SetTemplateContent(_groupbox, "AccountName", account.Name);
                TemplateHelpers.SetTemplateContent(_groupbox, "AccountNumber", account.FullNumber);
                double? balCreditDebit = account.CurrentAccountSum;
                if (balCreditDebit.HasValue)
                {
                    // Whether a balance is shown depends on CurrentAccountSum having a value. The
                    // figure shown is CurrentAccountSum only when WithAccountingRecords is set,
                    // and otherwise it is Value. Either way it is multiplied by the row sign.
                    balCreditDebit = this.WithAccountingRecords ? (double)balCreditDebit * multiplier : account.Value * multiplier;
                    TemplateHelpers.SetTemplateContent(_groupbox, "BalanceAmount", this.GetFormatedValue((double)balCreditDebit));
                }

                // The CreditAmount column shows the previous value times the row sign, and only
                // when PreviousValue is set; that value is not carried into the export item.
                double? __creditAmount = account.PreviousValue;
                if (__creditAmount.HasValue)
                {
                    __creditAmount = account.PreviousValue;
                    TemplateHelpers.SetTemplateContent(_groupbox, "CreditAmount", this.GetFormatedValue((double)__creditAmount * multiplier));
                }
                var list = this.AllReportItems;
                ReportItem ri = new ReportItem();
                ri.Name = account.FullNumber;
                ri.Account = account.Name;
                // The export row holds the signed balance shown above, or null when the account
                // has no CurrentAccountSum. Its own Multiplier is 1 because the sign is already
                // applied.
                ri.CurrentYearValue = balCreditDebit;
                ri.Multiplier = 1;
                list.Add(ri);
            }
            return _groupbox;
        }
        /// <summary>
        /// Draws one row per account into grbPosten in list order, followed by a ZumUeU total row.
        /// </summary>
        protected virtual void AddRegularRow(List<Account> allAccounts)
        {
            if (allAccounts != null)
            {
                SynGroupBox _groupbox = null;
                // Profit and loss and the equity mode reverse the sign. The sign is applied when
                // each account row and each total is shown, while the running sums stay unsigned.
                int multiplier = 1;
                if (_mapping == (int)ViewMode.GuV || _mapping == EigenkapitalMode)
                {
                    multiplier = -1;
                }
                double? balCreditDebit = default(Double?);
                double? balCredit = default(Double?);
                if (allAccounts != null)
                {
                    foreach (Account account in allAccounts)
                    {
                        _groupbox = GetAccountTemplate(multiplier, account);

                        // The current total starts at 0 with the first account, so a total row
                        // appears whenever the list is non-empty. With WithAccountingRecords, the
                        // cast needs a CurrentAccountSum on every account.
                        balCreditDebit = balCreditDebit ?? 0;

                        double __value = this.WithAccountingRecords ? (double)account.CurrentAccountSum : account.Value;
                        balCreditDebit = balCreditDebit + __value;

                        // Previous values are summed only over accounts that have one, so
                        // balCredit stays null when none does.
                        if (account.PreviousValue.HasValue)
                        {
                            balCredit = balCredit ?? 0;
                            __value = (double)account.PreviousValue;
                            balCredit = balCredit + __value;
                        }

                        grbPosten.Children.Add(_groupbox);
                    }
                }
                // Example in profit and loss with Values 100 and -40: the account rows show
                // -100.00 and 40.00, and the sum of 60 is shown as -60.00. The total row is not
                // added to the export list.
                if (balCreditDebit != null || balCredit != null)
                {
                    _groupbox = this.CreateRowTemplate("ZumUeU");
                    if (balCreditDebit != null)
                    {
                        TemplateHelpers.SetTemplateContent(_groupbox, "BalanceAmount", this.GetFormatedValue((double)balCreditDebit * multiplier));
                    }
                    if (balCredit != null)
                    {
                        TemplateHelpers.SetTemplateContent(_groupbox, "CreditAmount", this.GetFormatedValue((double)balCredit * multiplier));
                    }
                    grbPosten.Children.Add(_groupbox);
                }
            }
        }
        /// <summary>
        /// Matches documents of the mode stored by the last LoadTree call; CanBePrinted counts with
        /// it.
        /// </summary>
        private bool setFilterToDocs(GarlaLio.Models.Entities.WpDocument d)
        {
            // MappingSchema numbers the parts from 1, the view modes from 0.
            return d.Mapping == _mapping + 1;
        }
    }
}
