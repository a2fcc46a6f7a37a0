/*
 * Read-only variant of the assigned-accounts page that builds its list by appending template rows
 * to grbPosten, with saving turned off. For each document, AddRegularRow may first add a
 * pre-header row through the base AddRow. It then adds a document name row, one row per account
 * with number, name, value and optional previous value, and a sum row when the document has a sum.
 */
using System.Windows;
using System.Windows.Controls;
using log4net;
using System.Reflection;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using MinoTia;

namespace GarlaLio.Documents.AccountingImport
{
    internal class ZugeordneteKontenEndgueltigPage : ZugeordneteKontenPage
    {
        #region logger configuration

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion logger configuration

        public ZugeordneteKontenEndgueltigPage()
        {
            if (logger.IsDebugEnabled) logger.Debug("ZugeordneteKontenEndgueltigPage initialization started");
            InitializeComponent();
            // Set after InitializeComponent, so this page reports that it cannot be saved.
            CanPageBeSaved = false;
            if (logger.IsDebugEnabled) logger.Debug("ZugeordneteKontenEndgueltigPage initialization finished");
        }

        protected override void AddRegularRow(WpDocument document, int level, int orderNr, bool isLeaf)
        {
            SynGroupBox sGrp = null;

            // A non-empty pre-header triggers AddRow with isLeaf false before the document row, so
            // that row is placed above this document's own rows.
            var preHeader = documentTree.GetPreHeader(document);
            if (!string.IsNullOrEmpty(preHeader))
            {
                AddRow(document, level, orderNr, false);
            }

            // Rows are added to grbPosten in order: the document row, then its account rows, then
            // the optional sum row.
            sGrp = TemplateHelpers.CreateRowTemplate(this, "DocumentRow");
            TemplateHelpers.SetTemplateContent(sGrp, "tbDocName", document.UserdefinedNameOrDefault);
            grbPosten.Children.Add(sGrp);

            // With zero accounts only the document row is added, and no sum row appears even if
            // DocumentSum has a value.
            if (document.GetAccounts().Count > 0)
            {
                foreach (var account in document.GetAccounts())
                {
                    sGrp = TemplateHelpers.CreateRowTemplate(this, "AccountRow");
                    TemplateHelpers.SetTemplateContent(sGrp, "tbAccountNo", account.Number);
                    TemplateHelpers.SetTemplateContent(sGrp, "tbAccountName", account.Name);
                    TemplateHelpers.SetTemplateContent(sGrp, "tbAccountValue", account.Value);
                    // PreviousValue is only written when present; otherwise the cell keeps its
                    // template content.
                    if (account.PreviousValue.HasValue)
                        TemplateHelpers.SetTemplateContent(sGrp, "tbAccountPreviousValue", account.PreviousValue.Value);

                    grbPosten.Children.Add(sGrp);
                }

                // With one or more accounts, the sum row is added only when DocumentSum has a
                // value.
                if (document.DocumentSum.HasValue)
                {
                    sGrp = TemplateHelpers.CreateRowTemplate(this, "SumRow");
                    TemplateHelpers.SetTemplateContent(sGrp, "tbSum", document.DocumentSum.Value);
                    grbPosten.Children.Add(sGrp);
                }
            }
        }
    }
}
