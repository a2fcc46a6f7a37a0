/*
 * Builds the development view of assigned accounts. For each account it adds a group box row with
 * the account's amount, then rows for the income-tax amounts of its bookings, then a details row.
 * Each row shown is also added to AllReportItems as a ReportItem for the report. LoadPage must run
 * before AddRegularRow, because the booking rows depend on looking up each account by number in
 * the list LoadPage fills. AddRegularRow drives the flow by calling GetAccountTemplate once per
 * account and then adding the extra rows to grbPosten, and the Set extension wraps SetValue for
 * the row templates.
 */
using LinqToDB;
using ReportGenerator.ReportModels;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    /// <summary>
    /// Interaktionslogik für ZugeordneteKontenEntwicklungSubPage.xaml
    /// </summary>
    public partial class ZugeordneteKontenEntwicklungSubPage : ZugeordneteKontenSubBasicPage
    {
        #region Variables
        /// <summary>
        /// Accounts of the Jahresabschluss set as JahresabschlussForAccounting, with their
        /// AccountingRecords loaded; null until LoadPage runs. It is searched by account Number,
        /// and on duplicate numbers the first match wins.
        /// </summary>
        private List<Account> accounts;
        #endregion

        #region Constructor
        public ZugeordneteKontenEntwicklungSubPage()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        protected override bool WithAccountingRecords => true;
        protected override bool WithPreviousAccounts => true;
        #endregion

        #region Public Methods
        public override void LoadPage()
        {
            base.LoadPage();
            // The connection is disposed when the method ends, so ToList must materialize the
            // query here; a lazy query enumerated later would run against a disposed connection.
            using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            accounts = db.Accounts
                         .LoadWith(acc => acc.AccountingRecords)
                         .Where(acc => acc.JahresabschlussId == WpSingleton.Instance.JahresabschlussForAccounting.Id)
                         .ToList();
        }

        /// <summary>
        /// Returns null and records nothing for a null account; otherwise it fills one template
        /// with the account's number, name and amount, and adds a Result report item whose Id
        /// reflects which branch chose the amount.
        /// </summary>
        protected override SynGroupBox? GetAccountTemplate(int multiplier, Account account)
        {
            double? preenit;
            double? enit;
            Account? previousAccount;
            double? amount = null;
            SynGroupBox? template = null;
            if (account != null)
            {
                template = (SynGroupBox)FindResource("SynGroupBoxResents");
                template.Set(UISynBase.SynClientDataProperty, account.Number);
                template.Set(SynGroupBox.TitleTextProperty, account.Name);
                // Id stays at the marker unless the EnitAmount or IncomeTaxAmount branch below
                // replaces it; when both amounts are present, the IncomeTaxAmount branch runs last
                // and wins.
                int? id = GarlaLioInstallationModelsConst.MarkerId;
                previousAccount = accounts.FirstOrDefault(acc => acc.Number == account.Number);
                // By operator precedence, this is true when the matched account has
                // AccountingRecords or has AccountingRecordTargets; such accounts show Value times
                // multiplier and skip the Enit and tax branches entirely.
                if (previousAccount != null && previousAccount.AccountingRecords?.Any() == true ||
                    previousAccount?.AccountingRecordTargets?.Any() == true)
                {
                    amount = account.Value * multiplier;
                    template.Set(UISynBase.InitialValueProperty, GetFormatedValue(amount.Value));
                }
                else
                {
                    enit = account.EnitAmount;
                    if (enit != null)
                    {
                        // Because IsRevenueLine is false, the result is still Value times
                        // multiplier even when EnitAmount is set; for example, Enit 40, Value 100
                        // and multiplier -1 give -100.
                        amount = IsRevenueLine ? enit.Value * multiplier : account.Value * multiplier;
                        template.Set(UISynBase.InitialValueProperty, GetFormatedValue(amount.Value));
                        id = GarlaLioMonitoringIncomeConst;
                    }
                    preenit = account.IncomeTaxAmount;
                    if (preenit != null)
                    {
                        // This reuses amount from the EnitAmount branch; if EnitAmount was null,
                        // it takes Amount times multiplier, as other lines than revenue lines do.
                        amount ??= account.Value * multiplier;
                        template.Set(UISynBase.InitialValueProperty, GetFormatedValue(amount.Value));
                        id = GarlaLioMonitoringEntwicklungConst;
                    }
                }
                // CurrentYearValue stays null when the account has no bookings, no EnitAmount and
                // no IncomeTaxAmount; the template then keeps no initial value.
                IList<ReportItem> reportItems = AllReportItems;
                ReportItem reportItem = new();
                reportItem.Account = account.Name;
                reportItem.Position = account.Number;
                reportItem.CurrentYearValue = amount;
                reportItem.Type = ReportItemType.Result;
                reportItem.Id = id;
                reportItems.Add(reportItem);
            }
            return template;
        }

        /// <summary>
        /// Adds rows for every account in the given list, which arrives in the order the rows
        /// appear; a null list adds nothing.
        /// </summary>
        protected override void AddRegularRow(List<Account>? allAccounts)
        {
            if (null == allAccounts)
            {
                return;
            }
            SynGroupBox? template;
            template = null;
            // Sign applied to account amounts: -1 when _mapping equals the development or
            // quarterly constant, else 1; for example, Value 250 shows as -250 in those modes.
            var multiplier = 1;
            if (_mapping == GarlaLioMonitoringEntwicklungConst || _mapping == GarlaLioMonitoringQuartalConst)
            {
                multiplier = -1;
            }
            if (null == allAccounts)
            {
                return;
            }
            foreach (var account in allAccounts)
            {
                // Both amounts are read from the current account before the booking rows, and they
                // are used again for the details row at the end.
                var enit = account.EnitAmount;
                var preenit = account.IncomeTaxAmount;
                template = GetAccountTemplate(multiplier, account);
                if (template == null)
                {
                    continue;
                }
                int index = grbPosten.Children.Add(template);
                Account? previousAccount = accounts.FirstOrDefault(acc => acc.Number == account.Number);
                if (previousAccount != null)
                {
                    if (previousAccount.AccountingRecords?.Any() == true ||
                        previousAccount.AccountingRecordTargets?.Any() == true)
                    {
                        // Target bookings come from the current account, sorted by their source
                        // record's Jahresabschluss. Each target with an IncomeTaxAmount becomes
                        // one Entwicklung row showing the source description and the unsigned tax
                        // amount.
                        var list = account.AccountingRecordTargets;
                        var as1 = list!.OrderBy(art => art.SourceAccountingRecord.JahresabschlussId);
                        foreach (var aer in as1)
                        {
                            var erit = aer.IncomeTaxAmount;
                            if (erit != null)
                            {
                                template = (SynGroupBox)FindResource("SynGroupBoxResents");
                                template.Set(UISynBase.SynClientDataProperty, aer.SourceAccountingRecord.JahresabschlussId);
                                template.Set(SynGroupBox.TitleTextProperty, aer.SourceAccountingRecord.Description);
                                template.Set(UISynBase.InitialValueProperty, GetFormatedValue(erit.Value));
                                index = grbPosten.Children.Add(template);
                                IList<ReportItem> reportItems = AllReportItems;
                                ReportItem reportItem = new();
                                reportItem.Account = aer.SourceAccountingRecord.Description;
                                reportItem.Position = aer.SourceAccountingRecord.JahresabschlussId;
                                reportItem.CurrentYearValue = erit;
                                reportItem.Type = ReportItemType.Entwicklung;
                                reportItems.Add(reportItem);
                            }
                        }
                        // Own bookings come from the matched account loaded in LoadPage, not from
                        // the passed account. Bookings without an IncomeTaxAmount produce no row,
                        // and the multiplier is not applied here either.
                        var as2 = previousAccount.AccountingRecords.OrderBy(art => art.JahresabschlussId);
                        foreach (var aer in as2)
                        {
                            var erit = aer.IncomeTaxAmount;
                            if (erit != null)
                            {
                                template = (SynGroupBox)FindResource("SynGroupBoxResents");
                                template.Set(UISynBase.SynClientDataProperty, aer.JahresabschlussId);
                                template.Set(SynGroupBox.TitleTextProperty, aer.Description);
                                template.Set(UISynBase.InitialValueProperty, GetFormatedValue(erit.Value));
                                index = grbPosten.Children.Add(template);
                                IList<ReportItem> reportItems = AllReportItems;
                                ReportItem reportItem = new();
                                reportItem.Account = aer.Description;
                                reportItem.Position = aer.JahresabschlussId;
                                reportItem.CurrentYearValue = erit;
                                reportItem.Type = ReportItemType.Entwicklung;
                                reportItems.Add(reportItem);
                            }
                        }
                    }
                }
                // The details row has no title or client data. It shows EnitAmount times
                // multiplier, with a missing Enit shown as 0, while the report item also carries
                // the signed tax amount; for example, Enit null, tax 30 and multiplier -1 give a
                // value of 0 and a tax of -30.
                if (enit != null || preenit != null)
                {
                    template = (SynGroupBox)FindResource("SynGroupBoxResents");
                    template.Set(UISynBase.InitialValueProperty, GetFormatedValue((enit ?? 0) * multiplier));
                    index = grbPosten.Children.Add(template);
                    if (preenit != null)
                    {
                        preenit = preenit.Value * multiplier;
                    }
                    IList<ReportItem> reportItems = AllReportItems;
                    ReportItem reportItem = new();
                    // The details item's visibility in the report follows FramesChecked.
                    reportItem.IsVisible = FramesChecked;
                    reportItem.CurrentYearValue = (enit ?? 0) * multiplier;
                    reportItem.AccountIncomeTax = preenit;
                    reportItem.Type = ReportItemType.Details;
                    reportItems.Add(reportItem);
                }
            }
        }
        #endregion
    }

    public partial class ZugeordneteKontenEntwicklungSubPage
    {
        /// <summary>
        /// Mode numbers of the development and quarterly lists and the marks of their rows. ViewMode
        /// has no such mode and no code of this build gives them a number (as EigenkapitalMode), so
        /// no mode equals them and the rows carry no mark.
        /// </summary>
        private static readonly int? GarlaLioMonitoringEntwicklungConst = null;
        private static readonly int? GarlaLioMonitoringQuartalConst = null;
        private static readonly int? GarlaLioMonitoringIncomeConst = null;

        private static class GarlaLioInstallationModelsConst
        {
            internal static readonly int? MarkerId = null;
        }

        /// <summary>Whether the list shows a revenue line; nothing sets it, so it stays false.</summary>
        private bool IsRevenueLine { get; set; }

        /// <summary>Whether the details rows are shown in the report; nothing sets it, so it stays false.</summary>
        private bool FramesChecked { get; set; }

        /// <summary>The values a row template of the list carries: the account (or booking) it stands for and the amount it shows.</summary>
        private static class UISynBase
        {
            /// <summary>
            /// Registered as attached properties owned by UISynBase, so they can be set on any
            /// DependencyObject. The type is object because client data holds either an account
            /// number or a Jahresabschluss id, and the initial value holds formatted text.
            /// </summary>
            internal static readonly System.Windows.DependencyProperty SynClientDataProperty =
                System.Windows.DependencyProperty.RegisterAttached("SynClientData", typeof(object), typeof(UISynBase));

            internal static readonly System.Windows.DependencyProperty InitialValueProperty =
                System.Windows.DependencyProperty.RegisterAttached("InitialValue", typeof(object), typeof(UISynBase));
        }
    }

    internal static class ZugeordneteKontenEntwicklungTemplateExtensions
    {
        /// <summary>Sets a value of a row template (DependencyObject.SetValue).</summary>
        internal static void Set(this System.Windows.DependencyObject template, System.Windows.DependencyProperty property, object value)
        {
            template.SetValue(property, value);
        }
    }
}
