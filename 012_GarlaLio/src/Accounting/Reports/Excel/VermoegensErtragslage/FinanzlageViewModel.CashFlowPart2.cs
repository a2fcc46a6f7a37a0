/*
 * Builds the ordered list of rows for the cash-flow part of the financial-position view model, one
 * FinanzlageItemViewModel per row. Each row is configured in the same way: it shares the view
 * model's averageMode and RefreshSums, takes a sign-item set and a transaction table, has a
 * HideIfZero flag read from EmbeddedData, and has an account id from WpPersistenceId or
 * StringPool. Each row is then passed to PopulateItem together with the shared documentValues
 * before it is appended. The returned list keeps exactly the order in which the rows are built
 * here.
 */
using System.Collections.Generic;
using System.Windows;
using log4net;
using Holders;
using GarlaLio.Interface.Constants;
namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : GarlaLio.MVVM.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Returns a new list of fifteen rows on each call; nothing is cached, so calling it twice
        /// yields separate row objects populated from the same documentValues at that moment.
        /// </summary>
        private System.Collections.Generic.List<FinanzlageItemViewModel> 
            BuildFinanceItems()
        {
            // A fresh list per call; rows are only ever appended, so list position equals build
            // order below.
            var items = new List<FinanzlageItemViewModel>();

            // Row 1 pairs InflowSignItems with InflowTransactionTable. HideIfZero becomes true for
            // any nonzero value read, not just 1. The four group sub-item names are the same
            // pooled string read four times, so every slot of the list holds that one label.
            FinanzlageItemViewModel item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = InflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108300) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(480838), 
                    StringPool.ReadPackedString(480838), 
                    StringPool.ReadPackedString(480838), 
                    StringPool.ReadPackedString(480838),
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = WpPersistenceId.EinzahlungenImmateriellesAnlageVermoegen
            };
            // PopulateItem runs after all initializer properties are set, so it sees this row's
            // AccountPersistentId, sign items and table together with documentValues.
            PopulateItem(item, documentValues);
            // The row is added only after PopulateItem returns, so a failure there stops the build
            // before a partly filled row reaches the list.
            items.Add(item);

            // Reassigning item starts a new object; the previous row already sits in the list, so
            // reusing the variable does not overwrite it. This row uses the outflow sign items and
            // outflow table.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = OutflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108304) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(480992), 
                    StringPool.ReadPackedString(480992), 
                    StringPool.ReadPackedString(480992), 
                    StringPool.ReadPackedString(480992),
                },
                HighlightText = RefreshSums,
                TransactionTable = OutflowTransactionTable,
                AccountPersistentId = WpPersistenceId.AuszahlungenImmateriellesAnlageVermoegen
            };
            // Same populate-then-add order as for every row; moving Add before PopulateItem would
            // still list the same object but would separate the two steps.
            PopulateItem(item, documentValues);
            items.Add(item);

            // The first six rows alternate inflow and outflow, and each pair is keyed by matching
            // WpPersistenceId constants; this is the inflow half of the second pair.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = InflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108308) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(481124), 
                    StringPool.ReadPackedString(481124), 
                    StringPool.ReadPackedString(481124), 
                    StringPool.ReadPackedString(481124),
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = WpPersistenceId.EinzahlungenSachanlageVermoegen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Outflow half of the second pair: OutflowSignItems always goes with
            // OutflowTransactionTable here, and the two should be changed together.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = OutflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108312) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(481258), 
                    StringPool.ReadPackedString(481258), 
                    StringPool.ReadPackedString(481258), 
                    StringPool.ReadPackedString(481258),
                },
                HighlightText = RefreshSums,
                TransactionTable = OutflowTransactionTable,
                AccountPersistentId = WpPersistenceId.AuszahlungenSachanlageVermoegen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Inflow half of the third pair; like the rows above it, it reads its own HideIfZero
            // value and its own pooled label.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = InflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108316) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(481371), 
                    StringPool.ReadPackedString(481371), 
                    StringPool.ReadPackedString(481371), 
                    StringPool.ReadPackedString(481371),
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = WpPersistenceId.EinzahlungenFinanzanlageVermoegen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Outflow half of the third pair and the last row whose account id comes from a
            // WpPersistenceId constant.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = OutflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108320) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(481509), 
                    StringPool.ReadPackedString(481509), 
                    StringPool.ReadPackedString(481509), 
                    StringPool.ReadPackedString(481509),
                },
                HighlightText = RefreshSums,
                TransactionTable = OutflowTransactionTable,
                AccountPersistentId = WpPersistenceId.AuszahlungenFinanzanlageVermoegen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // From here on AccountPersistentId is read from StringPool rather than
            // WpPersistenceId, so this id string depends on the pool content rather than on a
            // named constant.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = InflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108324) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(481626), 
                    StringPool.ReadPackedString(481626), 
                    StringPool.ReadPackedString(481626), 
                    StringPool.ReadPackedString(481626),
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(481810)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Outflow counterpart of the row above, again with a pooled account id and the outflow
            // sign items and table.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = OutflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108328) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(481883), 
                    StringPool.ReadPackedString(481883), 
                    StringPool.ReadPackedString(481883), 
                    StringPool.ReadPackedString(481883),
                },
                HighlightText = RefreshSums,
                TransactionTable = OutflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482067)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Another inflow/outflow pair starts here; its sub-item label is read from a different
            // pool position than its account id.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = InflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108332) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(479837), 
                    StringPool.ReadPackedString(479837), 
                    StringPool.ReadPackedString(479837), 
                    StringPool.ReadPackedString(479837),
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482140)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Outflow half of that pair; after this row the strict inflow/outflow alternation
            // ends.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = OutflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108336) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(479993), 
                    StringPool.ReadPackedString(479993), 
                    StringPool.ReadPackedString(479993), 
                    StringPool.ReadPackedString(479993),
                },
                HighlightText = RefreshSums,
                TransactionTable = OutflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482213)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // First of two consecutive inflow rows with no outflow partner, each with its own
            // pooled label and account id.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = InflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108340) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(482286), 
                    StringPool.ReadPackedString(482286), 
                    StringPool.ReadPackedString(482286), 
                    StringPool.ReadPackedString(482286),
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482319)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Second consecutive inflow row, configured the same way as the one before it.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = InflowSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108344) != 0,
                GroupSubItemNames = new List<string>
                {
                    StringPool.ReadPackedString(482392), 
                    StringPool.ReadPackedString(482392), 
                    StringPool.ReadPackedString(482392), 
                    StringPool.ReadPackedString(482392),
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482433)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // The last three rows differ from the rest: they take allSignItems, their four
            // sub-item names are literal empty strings rather than pooled ones, and they set
            // IsEditable from a separate EmbeddedData read. They still use InflowTransactionTable.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108348) != 0,
                GroupSubItemNames = new List<string>
                {
                    "",
                    "",
                    "",
                    "",
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482506),
                IsEditable = EmbeddedData.ReadInt32(108352) != 0
            };
            // Populated with the same documentValues as every other row, so edits allowed through
            // IsEditable act on a row that already holds document data.
            PopulateItem(item, documentValues);
            items.Add(item);

            // Second of the three allSignItems rows; its HideIfZero and IsEditable flags come from
            // two separate reads, so each can be switched without the other.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108356) != 0,
                GroupSubItemNames = new List<string>
                {
                    "",
                    "",
                    "",
                    "",
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482579),
                IsEditable = EmbeddedData.ReadInt32(108360) != 0
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Final row, built like the two before it with its own pooled account id and its own
            // pair of flag reads.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                HideIfZero = EmbeddedData.ReadInt32(108364) != 0,
                GroupSubItemNames = new List<string>
                {
                    "",
                    "",
                    "",
                    "",
                },
                HighlightText = RefreshSums,
                TransactionTable = InflowTransactionTable,
                AccountPersistentId = StringPool.ReadPackedString(482652),
                IsEditable = EmbeddedData.ReadInt32(108368) != 0
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Returns all fifteen rows in build order; callers that rely on position must be
            // updated whenever a row is inserted or moved above.
            return items;
        }
    }
}
