/*
 * Builds the fixed, ordered list of row view models that this view model exposes. BuildItems
 * creates twenty-one FinanzlageItemViewModel instances one after another. Each row gets the shared
 * average mode, a sign list, a display flag read from embedded data, four strings from the string
 * pool, an edit command and a post-process value. Each row is then handed to PopulateItem together
 * with documentValues before it is appended. Every row gets RefreshSums as its refresh callback,
 * bound to this instance, so any row can call back into this view model. The fields averageMode,
 * allSignItems, filteredSigns and documentValues are read as they stand when BuildItems runs.
 */
using System.Collections.Generic;
using Holders;
using GarlaLio.Interface.Constants;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    public partial class FinanzlageViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns a new list on every call, and nothing is cached. Calling it twice builds a
        /// second set of rows: the Create calls run again, while allSignItems and filteredSigns are
        /// read from the same fields. List position is the only ordering. Rows are appended in
        /// source order and are never sorted or filtered, so moving or inserting a block changes
        /// where that row ends up.
        /// </summary>
        private List<FinanzlageItemViewModel> BuildItems()
        {
            // Starts empty and ends with exactly twenty-one entries, one for each block below.
            var items = new List<FinanzlageItemViewModel>();
            // One local is reused for every block. Reassigning it leaves the previous row
            // untouched, because the list already holds that row.
            FinanzlageItemViewModel item;

            // First row. Its display flag is true for any non-zero value of the embedded integer
            // at offset 108204. Each later row reads its flag at a higher offset, four up from the
            // previous read. This row is one of eight that set FinancialStatementGuid; rows
            // without that assignment keep the property's default.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108204) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(96591),
                    StringPool.ReadPackedString(96624),
                    StringPool.ReadPackedString(473331),
                    StringPool.ReadPackedString(473406)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(473481),
                FinancialStatementGuid = WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV
            };
            // PopulateItem runs only after the object initializer has finished. The row it
            // receives therefore already carries its sign list, flags, strings and commands. The
            // same documentValues is passed for every row.
            PopulateItem(item, documentValues);
            // The row is appended only after population, so the list never holds a row that
            // PopulateItem has not processed. If PopulateItem throws, the exception leaves the
            // method and no list is returned.
            items.Add(item);

            // The sign list comes from SharedHolder0513.Create(this), called for this row alone.
            // All four VisualProperties entries read the same pool offset, so the four strings are
            // identical. Only this row and the sixteenth use SharedHolder0513, and both pair it
            // with Holder0492 as the edit command.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = SharedHolder0513.Create(this),
                ToBeDisplayed = EmbeddedData.ReadInt32(108208) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(473554),
                    StringPool.ReadPackedString(473554),
                    StringPool.ReadPackedString(473554),
                    StringPool.ReadPackedString(473554)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(473655),
                FinancialStatementGuid = WpDefaultDocumentGuid.AbschreibungenImmaterielleVermoegensgegenstaende
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Rows that use filteredSigns or DefaultHolder39 get EditCommandFactory as their edit
            // command. Rows that use allSignItems or SharedHolder0513 get Holder0492. This pairing
            // holds for every row in the method. This row also takes its post-process value from a
            // WpPersistenceId constant instead of the string pool, as the eleventh row does.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = DefaultHolder39.Create(this),
                ToBeDisplayed = EmbeddedData.ReadInt32(108212) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(473728),
                    StringPool.ReadPackedString(473728),
                    StringPool.ReadPackedString(473728),
                    StringPool.ReadPackedString(473728)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = WpPersistenceId.ZuschreibungenAnlageVermoegen
            };
            // Third row: no FinancialStatementGuid is set, so it keeps the default.
            PopulateItem(item, documentValues);
            items.Add(item);

            // Fourth row: it passes allSignItems, the same field value handed to the first row; no
            // separate sign list is built here.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108216) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(473829),
                    StringPool.ReadPackedString(473918),
                    StringPool.ReadPackedString(474007),
                    StringPool.ReadPackedString(474130)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(474253),
                FinancialStatementGuid = WpDefaultDocumentGuid.Rueckstellungen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Fifth row: same shape as the fourth, but without FinancialStatementGuid.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108220) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(474326),
                    StringPool.ReadPackedString(474407),
                    StringPool.ReadPackedString(474478),
                    StringPool.ReadPackedString(474595)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(474712)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // First of five rows that pass filteredSigns, which is read from the field at each
            // use. Like every filteredSigns row, it is wired to EditCommandFactory.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = filteredSigns,
                ToBeDisplayed = EmbeddedData.ReadInt32(108224) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(474785),
                    StringPool.ReadPackedString(474824),
                    StringPool.ReadPackedString(474863),
                    StringPool.ReadPackedString(474938)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(475013),
                FinancialStatementGuid = WpDefaultDocumentGuid.Vorraete
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = filteredSigns,
                ToBeDisplayed = EmbeddedData.ReadInt32(108228) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(475086),
                    StringPool.ReadPackedString(475195),
                    StringPool.ReadPackedString(475304),
                    StringPool.ReadPackedString(475450)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(475596),
                FinancialStatementGuid = WpDefaultDocumentGuid.ForderungenLieferungenLeistungen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Eighth row: four distinct pool strings, but no FinancialStatementGuid, unlike the
            // two filteredSigns rows before it.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = filteredSigns,
                ToBeDisplayed = EmbeddedData.ReadInt32(108232) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(475669),
                    StringPool.ReadPackedString(475861),
                    StringPool.ReadPackedString(476053),
                    StringPool.ReadPackedString(476281)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(476509)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Ninth row: back to allSignItems with Holder0492, and it sets a
            // FinancialStatementGuid.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108236) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(476582),
                    StringPool.ReadPackedString(476703),
                    StringPool.ReadPackedString(476824),
                    StringPool.ReadPackedString(476982)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(477140),
                FinancialStatementGuid = WpDefaultDocumentGuid.VerbindlichkeitenLieferungenLeistungen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108240) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(477213),
                    StringPool.ReadPackedString(477407),
                    StringPool.ReadPackedString(477601),
                    StringPool.ReadPackedString(477831)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(478061)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Eleventh row: the post-process value comes from WpPersistenceId, as in the third
            // row, while filteredSigns and EditCommandFactory are kept.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = filteredSigns,
                ToBeDisplayed = EmbeddedData.ReadInt32(108244) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(478134),
                    StringPool.ReadPackedString(478253),
                    StringPool.ReadPackedString(478370),
                    StringPool.ReadPackedString(478524)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = WpPersistenceId.AbgangAnlageVermoegen
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108248) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(478678),
                    StringPool.ReadPackedString(478711),
                    StringPool.ReadPackedString(478734),
                    StringPool.ReadPackedString(478803)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(478872),
                FinancialStatementGuid = WpDefaultDocumentGuid.ZinsAufwand
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Thirteenth row: one of three rows that call DefaultHolder39.Create(this). The call
            // is made again here rather than reusing the third row's result, so this row gets
            // whatever that call returns now.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = DefaultHolder39.Create(this),
                ToBeDisplayed = EmbeddedData.ReadInt32(108252) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(478945),
                    StringPool.ReadPackedString(478945),
                    StringPool.ReadPackedString(478945),
                    StringPool.ReadPackedString(478945)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(479002)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108256) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(479075),
                    StringPool.ReadPackedString(479158),
                    StringPool.ReadPackedString(479231),
                    StringPool.ReadPackedString(479350)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(479469)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Fifteenth row: the last row in the method that sets FinancialStatementGuid.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108260) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(479542),
                    StringPool.ReadPackedString(479581),
                    StringPool.ReadPackedString(479618),
                    StringPool.ReadPackedString(479691)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(479764),
                FinancialStatementGuid = WpDefaultDocumentGuid.ErtragsSteuer
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Second and final SharedHolder0513 row. Like the second row, its four string entries
            // all read one pool offset.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = SharedHolder0513.Create(this),
                ToBeDisplayed = EmbeddedData.ReadInt32(108264) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(479837),
                    StringPool.ReadPackedString(479837),
                    StringPool.ReadPackedString(479837),
                    StringPool.ReadPackedString(479837)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(479920)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Seventeenth row: the last DefaultHolder39 row, again with one pool string repeated
            // in all four slots.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = DefaultHolder39.Create(this),
                ToBeDisplayed = EmbeddedData.ReadInt32(108268) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(479993),
                    StringPool.ReadPackedString(479993),
                    StringPool.ReadPackedString(479993),
                    StringPool.ReadPackedString(479993)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(480076)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Eighteenth row: the last of the five filteredSigns rows.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = filteredSigns,
                ToBeDisplayed = EmbeddedData.ReadInt32(108272) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(480149),
                    StringPool.ReadPackedString(480222),
                    StringPool.ReadPackedString(480295),
                    StringPool.ReadPackedString(480412)
                },
                RefreshMethod = RefreshSums,
                EditCommand = EditCommandFactory.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(480529)
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // The last three rows share one pool string in all four slots and differ only in their
            // post-process value and flags. Each also sets IsEnabled from the embedded integer
            // just after its own display flag. From here the offsets advance by eight per row:
            // display at 108276, enabled at 108280, next display at 108284. Rows that do not set
            // IsEnabled keep its default.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108276) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(480619),
                IsEnabled = EmbeddedData.ReadInt32(108280) != 0
            };
            // Same populate-then-append order as every other row. IsEnabled is already set when
            // PopulateItem receives the row.
            PopulateItem(item, documentValues);
            items.Add(item);

            // Twentieth row: display flag at 108284 and enabled flag at 108288, with its own
            // post-process string.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108284) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(480692),
                IsEnabled = EmbeddedData.ReadInt32(108288) != 0
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Final row: display flag at 108292 and enabled flag at 108296, the highest offset
            // this method reads.
            item = new FinanzlageItemViewModel
            {
                AverageMode = averageMode,
                SignItems = allSignItems,
                ToBeDisplayed = EmbeddedData.ReadInt32(108292) != 0,
                VisualProperties = new List<string>
                {
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602),
                    StringPool.ReadPackedString(480602)
                },
                RefreshMethod = RefreshSums,
                EditCommand = Holder0492.Create(this),
                WetSigningPostProcess = StringPool.ReadPackedString(480765),
                IsEnabled = EmbeddedData.ReadInt32(108296) != 0
            };
            PopulateItem(item, documentValues);
            items.Add(item);

            // Returns all twenty-one rows in build order. Rows whose ToBeDisplayed came out false
            // are included, since no row is skipped here.
            return items;
        }
    }
}
