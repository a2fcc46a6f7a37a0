/*
 * Builds a fixed 17-column grid with two caption rows and a final-sum footer, and fills its body
 * from report items in AddExcelRow, adding subtotal and blank rows at group boundaries. Three
 * callbacks registered in the constructor keep each editable row consistent: Function_Block1
 * derives column 8, Function_Block2 derives column 14, and Function_Buchwert derives columns 15
 * and 16 from those results. When columnIndex is above zero, each callback reruns ColumnSums,
 * which writes running subtotals into the rows in _sumRows and grand totals into the final-sum
 * row. ShiftToPreviousYear moves closing values into the opening columns and recomputes in the
 * same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia;
using GarlaLio.Accounting.Reports.Excel.Anlagenspiegel;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using WpCellFlags = GarlaLio.Models.Entities.WpCellFlags;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels.Tables
{
    internal class AnlagenspiegelTable : BasicExcelTable
    {
        /// <summary>
        /// Columns 0 and 1 carry text and have no entry here; indexes 2 to 8 form the first numeric
        /// block, 9 to 14 the second, and 15 and 16 are derived from both blocks.
        /// </summary>
        public enum ColumnIdx
        {
            VortragAhk = 2,
            ZugaengeAhk = 3,
            FkZinsenAhk = 4,
            AbgaengeAhk = 5,
            UmbuchungenAhk = 6,
            BpAnpassungAhk = 7,
            EndBestandAhk = 8,
            VortragAfa = 9,
            ZugaengeAfa = 10,
            ZuschreibungenAfa = 11,
            AbgaengeAfa = 12,
            UmbuchungenAfa = 13,
            EndBestandAfa = 14,
            StandStichtag = 15,
            StandVorjahr = 16
        }

        /// <summary>
        /// Holds the subtotal rows made by AddSubtotalRow; ColumnSums recognises them by membership
        /// here and writes the running subtotal into them instead of adding their value, and
        /// Function_Block1 and Function_Block2 skip them.
        /// </summary>
        private readonly List<AnlagenspiegelRow> _sumRows = new List<AnlagenspiegelRow>();

        /// <summary>
        /// Must agree with the 17 passed to the base constructor, Settings.ColumnCount and
        /// RowSettings; BasicExcelRow caps the field values it copies into cells at this count.
        /// </summary>
        public override int TotalColumns => 17;

        private static string Tablename => "AnlagenspiegelTable";

        public AnlagenspiegelTable() : base(17)
        {
            Settings.ColumnCount = 17;
            NewRow = new RowSettings(0, 17);

            // These values are read once, so the dates and currency sign in the captions reflect
            // the state at construction time.
            var wpSign = WpSingleton.Instance.Currency;
            var stichtag = WpSingleton.Instance.CurrentJahresabschluss.Stichtag;
            var currentYear = WpSingleton.Instance.CurrentJahresabschluss.CurrentYearStart;
            var previousYear = WpSingleton.Instance.CurrentJahresabschluss.PreviousYear;

            // Create the 2 header rows ===================================================
            var cells0 = CreateNewCells([0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16]);
            // First caption row: the group titles sit at columns 2, 9 and 15, the first column of
            // each block, and blank cells fill the rest of each span.
            AnlagenspiegelRow row0 = new(RowType.Title | RowType.TitleFirst | RowType.TitleLast, cells0, this, 0,
                                         "",
                                         "",
                                         "Anschaffungs- und Herstellungskosten", "", "", "", "", "", "", "Abschreibungen", "", "", "", "", "", "Buchwert", ""
            );
            HeaderRows.Add(row0);

            var cells1 = CreateNewCells([0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16]);
            // Second caption row: each caption has three newline-separated parts; opening columns
            // 2 and 9 show the current-year start date, closing columns 8, 14 and 15 show the
            // stichtag date, and column 16 shows the previous year.
            AnlagenspiegelRow row1 = new(RowType.Title | RowType.TitleFirst | RowType.TitleLast, cells1, this, 1,
                                         "",
                                         "",
                                         $"Vortrag\n{currentYear:dd.MM.yyyy}\n{wpSign}", $"Zugänge\n\n{wpSign}", $"davon\nZinsen für FK\n{wpSign}", $"Abgänge\n\n{wpSign}", $"Um-\nbuchungen\n{wpSign}", $"BP-\nAnpassung\n{wpSign}", $"Stand\n{stichtag:dd.MM.yyyy}\n{wpSign}",

                                         $"Vortrag\n{currentYear:dd.MM.yyyy}\n{wpSign}", $"Geschäftsjahr\n(Zugang)\n{wpSign}", $"Zu-\nschreibungen\n{wpSign}", $"Abgänge\n\n{wpSign}", $"Um-\nbuchungen\n{wpSign}", $"Stand\n{stichtag:dd.MM.yyyy}\n{wpSign}",
                                         $"\n{stichtag:dd.MM.yyyy}\n{wpSign}", $"\n{previousYear}\n{wpSign}"
            );
            HeaderRows.Add(row1);

            // Create the final sum row ===================================================
            AnlagenspiegelRow finalSumRow = new(RowType.FinalSum, CreateNewCells([0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16]), this, 1,
                                                "",
                                                "",
                                                "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00"
            );
            FooterRows.Add(finalSumRow);

            AddFunction(Function_Block1);
            AddFunction(Function_Block2);
            AddFunction(Function_Buchwert);

            ShowRowSums          = false;
            CellWiseCommit       = true;
        }

        protected override void BaseExcelTable_EditCell(object sender, BrimeZoGridEditCellArgs e)
        {
            // Columns 8, 14, 15 and 16 are overwritten by the calculation callbacks, so manual
            // edits there are refused; every other column goes on to the base handling.
            if (e.ColIndex == 8 || e.ColIndex == 14 || e.ColIndex == 15 || e.ColIndex == 16)
            {
                e.Cancel = true;

                return;
            }
            base.BaseExcelTable_EditCell(sender, e);
        }

        protected override void BaseExcelTable_DeleteRow(object sender, BrimeZoGridDeleteRowArgs e)
        {
            // Together with BaseExcelTable_AddRow, this cancels every row delete and add that
            // comes through these handlers, so the rows built by AddExcelRow stay as built,
            // including the subtotal rows tracked in _sumRows.
            e.Cancel = true;
        }

        protected override void BaseExcelTable_AddRow(object sender, BrimeZoGridAddRowArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Appends the rows for one report item. Group boundaries are found by inspecting the rows
        /// already in Rows, so the result depends on the order of calls, and isLast marks the item
        /// that closes a block.
        /// </summary>
        public override void AddExcelRow(IReportItem reportItem, bool hasChildren, bool isLast)
        {
            var cellTmpl = new[] { 0, 2, 3, 4, 5, 6, 7, 9, 10, 11, 12, 13 };
            // Von den 17 Spalten hier die für die Zahlen benötigten.
            // Die anderen (1, 8, 14, 15, 16) errechnen sich.

            var reportItemEx = reportItem as ReportGenerator.ReportModels.ReportItem;

            var cells = CreateNewCells(cellTmpl);
            var val = string.Empty;
            var cellFlag = WpCellFlags.None;
            var rowType = RowType.EditableRow;
            // Level-2 items become read-only rows of RowType.None whose number cells are empty;
            // items at any other level get an editable row whose number cells start as "0,00".
            if (reportItem.Level == 2)
            {
                cellFlag |= WpCellFlags.Readonly;
                rowType  = RowType.None;
            }
            else
                val = "0,00";

            // An item with neither a name nor a position number adds no row of its own. If it is
            // the last item, it only closes the block with a subtotal row and a blank row.
            if (string.IsNullOrEmpty(reportItem.Name) && string.IsNullOrEmpty(reportItemEx?.WpDocument?.PositionNumbering))
            {
                if (isLast)
                {
                    // die oberste Ebene ist noch contaier des Blocks
                    bool levelAdd = Rows.Count <= 1 || (Rows[Rows.Count - 2] as AnlagenspiegelRow)?.Level != 2;
                    if (levelAdd)
                    {
                        AddSubtotalRow(reportItem, cellTmpl);
                        AddEmptyRow(reportItem, cellTmpl);
                    }
                }
                return;
            }

            // Die Nummer der Zeile
            string positionNumber = reportItemEx?.WpDocument?.PositionNumbering;
            // For levels 1 and 2 the label is the matching segment of AccountingNumbering: with
            // "3.2", level 1 gives "3." and level 2 gives "2.". With fewer than two segments,
            // PositionNumbering is kept.
            if (reportItem.Level is > 0 and <= 2)
            {
                string accounting = reportItemEx?.WpDocument?.AccountingNumbering;
                string[] split    = accounting?.Split('.');
                if (split?.Length >= 2)
                {
                    positionNumber = split[reportItem.Level - 1] + ".";
                }
            }

            // An empty segment yields just ".", for example "3." at level 2; such an item adds no
            // rows at all, not even a closing subtotal.
            if (".".Equals(positionNumber))
            {
                return;
            }

            // Starting a later level-2 group: if the previous group did not end on a level-2 row,
            // it is closed with a subtotal; otherwise a blank spacer row is added only when the
            // second-to-last row has children.
            if (reportItem.Level == 2 && Rows.Any(r => (r as AnlagenspiegelRow)?.Level == 2))
            {
                bool levelAdd = Rows.Count <= 1 || (Rows[Rows.Count - 2] as AnlagenspiegelRow)?.Level != 2;
                if (levelAdd)
                {
                    AddSubtotalRow(reportItem, cellTmpl);
                }
                else
                {
                    // With the two caption rows this needs at least two body rows, so both indexed
                    // reads below stay in range.
                    if (Rows.Count + HeaderRows.Count > 3)
                    {
                        var latestRow = Rows[Rows.Count - 1] as AnlagenspiegelRow;
                        var penultRow = Rows[Rows.Count - 2] as AnlagenspiegelRow;
                        if (latestRow !=null && penultRow !=null && penultRow.HasChildren)
                        {
                            AddEmptyRow(reportItem, cellTmpl);
                        }
                    }
                }
            }

            // Only the cell created for column 0 gets the flag, so for level-2 items only the name
            // cell is locked.
            cells[0].CellFlags = cellFlag;

            // This overload also stores the position label, the document Id that
            // ShiftToPreviousYear uses to pick data rows, and hasChildren, which the spacer check
            // above reads from earlier rows.
            AnlagenspiegelRow row = new(rowType, positionNumber, cells, this, reportItemEx?.WpDocument?.Id, reportItem.Level, hasChildren,
                                        reportItem.Name, "",
                                        val, val, val, val, val, val, val, val, val, val, val, val, val, val, val);
            Rows.Add(row);
            
            // A level-2 item without children would otherwise have only its read-only caption row.
            // This editable row with the same label and document Id holds its numbers and, being
            // level 2, restarts the running subtotal in ColumnSums.
            if (reportItem.Level == 2 && !hasChildren)
            {
                // Second row of lines in parent block
                var cells4 = CreateNewCells(cellTmpl);
                AnlagenspiegelRow row2 = new(RowType.EditableRow, positionNumber, cells4, this, reportItemEx?.WpDocument?.Id, reportItem.Level, false,
                                             "", "",
                                             "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00"
                );
                Rows.Add(row2);
            }

            // Closes the block after its last item, with the same level-2 exception as above.
            if (isLast)
            {
                // die oberste Ebene ist noch contaier des Blocks
                bool levelAdd = Rows.Count <= 1 || (Rows[Rows.Count - 2] as AnlagenspiegelRow)?.Level != 2;
                if (levelAdd)
                {
                    AddSubtotalRow(reportItem, cellTmpl);
                    AddEmptyRow(reportItem, cellTmpl);
                }
            }
        }

        /// <summary>
        /// Blank spacer row of RowType.None, so the calculation callbacks, which require
        /// EditableRow, skip it.
        /// </summary>
        private void AddEmptyRow(IReportItem reportItem, int[] cellTmpl)
        {
            var cells = CreateNewCells(cellTmpl);
            cells[0].CellFlags = WpCellFlags.Readonly;
            AnlagenspiegelRow rowX = new(RowType.None, cells, this, reportItem.Level,
                                            "", "",
                                            "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""
            );
            Rows.Add(rowX);
        }

        /// <summary>
        /// Registering the row in _sumRows makes ColumnSums fill each of its columns with the total
        /// of the rows since the last reset point.
        /// </summary>
        private void AddSubtotalRow(IReportItem reportItem, int[] cellTmpl)
        {
            var cells = CreateNewCells(cellTmpl);
            cells[0].CellFlags = WpCellFlags.Readonly | WpCellFlags.PartialSum;
            AnlagenspiegelRow rowX = new(RowType.PartialSum, cells, this, reportItem.Level,
                                            "", "",
                                            "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00", "0,00"
            );
            Rows.Add(rowX);
            if (!_sumRows.Contains(rowX))
            {
                _sumRows.Add(rowX);
            }
        }


        /// <summary>
        /// Recomputes column 8 of an editable data row from columns 2 to 7 of that same row and
        /// then, when columnIndex is above zero, refreshes the totals of columns 2 to 8.
        /// </summary>
        protected void Function_Block1(BrimeZoGrid excelGrid,
                                        IEnumerable<BrimeZoRowViewModel> allRows,
                                        BrimeZoRowViewModel sourceRow,
                                        int columnIndex,
                                        string columnName)
        {
            if (sourceRow is not BaseEditableRow row) return;

            if (_sumRows.Contains<BaseEditableRow>(row)) return;
            if (HeaderRows.Contains(row))          return;
            if (!row.Has(RowType.EditableRow))     return;

            // Edits in columns 9 and up do not touch this block; columnIndex 0 still passes, and
            // ShiftToPreviousYear relies on that.
            if (columnIndex > (int)ColumnIdx.EndBestandAhk)
                return;

            // Columns 2 and 3 add their absolute value, 5 subtracts its absolute value, 6 and 7
            // add with their sign, and 4 is left out; non-double cells are skipped. For example,
            // 1000, 200, 50, -30 and 10 in columns 2, 3, 5, 6 and 7 give 1000 + 200 - 50 - 30 + 10
            // = 1130.
            double val = 0;
            for (int i = 2; i < 8; i++)
            {
                if (i == 4) continue;
                if (row.GetCell(i) is not double d) continue;
                switch (i)
                {
                    case 5:
                        val -= Math.Abs(d);
                        break;
                    case 6:
                    case 7:
                        val += d;
                        break;
                    default:
                        val += Math.Abs(d);
                        break;
                }
            }
            row.SetCell((int)ColumnIdx.EndBestandAhk, val);

            // A columnIndex of 0 skips the table-wide totals, so ShiftToPreviousYear can recompute
            // many rows and sum only once at the end.
            if (columnIndex > 0)
            {
                ColumnSums(allRows, (int)ColumnIdx.VortragAhk, (int)ColumnIdx.EndBestandAhk);
            }
        }

        /// <summary>
        /// Walks all rows in order, once per column. sum gathers every plain data row for the
        /// final-sum row, while sumTemp gathers since the last reset and is written into each
        /// subtotal row, then cleared. Header, footer and subtotal rows never add to either value.
        /// </summary>
        private void ColumnSums(IEnumerable<BrimeZoRowViewModel> allRows,
                                int startColIdx,
                                int endColIdx)
        {
            var rows = allRows.ToList();
            var finalSumRow = rows.OfType<BaseEditableRow>().Where(r => r.Has(RowType.FinalSum)).ToList().FirstOrDefault();
            for (int colIdx = startColIdx; colIdx <= endColIdx; colIdx++)
            {
                double sum     = 0;
                double sumTemp = 0;
                foreach (var row in rows)
                {
                    if (row is not BaseEditableRow editRow) continue;
                    if (_sumRows.Contains<BaseEditableRow>(editRow) && !editRow.Equals(finalSumRow))
                    {
                        editRow.SetCell(colIdx, sumTemp);
                        sumTemp = 0;
                        continue;
                    }

                    if (row is AnlagenspiegelRow r)
                    {
                        // A row with HasLine, or any level-2 row, starts a new group: sumTemp is
                        // cleared before the row's own value is added. For example, a level-2
                        // caption followed by children of 100 and 50 gives 150 in the next
                        // subtotal.
                        if (r.HasLine || r.Level == 2)
                        {
                            sumTemp = 0;
                        }
                    }
                        
                    // The final-sum row receives the total of the rows before it in the list, so
                    // its position in allRows matters.
                    if (editRow.Equals(finalSumRow))
                    {
                        editRow.SetCell(colIdx, sum);
                    }
                    else if (HeaderRows.Contains(editRow) || FooterRows.Contains(editRow))
                    {
                        continue;
                    }
                    else
                    {
                        if (editRow.GetCell(colIdx) is not double val)
                            continue;
                        sum     += val;
                        sumTemp += val;
                    }
                }
            }
        }

        /// <summary>
        /// Works like Function_Block1, but for columns 9 to 13 into column 14. It returns only for
        /// edits in columns 1 to 8, so edits in columns 15 or 16 also trigger it.
        /// </summary>
        protected void Function_Block2(BrimeZoGrid excelGrid,
                                    IEnumerable<BrimeZoRowViewModel> allRows,
                                    BrimeZoRowViewModel sourceRow,
                                    int columnIndex,
                                    string columnName)
        {
            if (sourceRow is not BaseEditableRow row) return;

            if (_sumRows.Contains<BaseEditableRow>(row)) return;
            if (HeaderRows.Contains(row)) return;
            if (!row.Has(RowType.EditableRow)) return;

            if (columnIndex > 0 && columnIndex < (int)ColumnIdx.VortragAfa)
                return;

            // Columns 9 and 10 add their absolute value, 11 and 12 subtract their absolute value,
            // and 13 adds with its sign. For example, 400, 100, 20, -30 and 5 give 400 + 100 - 20
            // - 30 + 5 = 455.
            double val = 0;
            for (int i = 9; i < 14; i++)
            {
                if (row.GetCell(i) is not double d) 
                    continue;
                switch (i)
                {
                    case 11:
                    case 12:
                        val -= Math.Abs(d);
                        break;
                    case 13:
                        val += d;
                        break;
                    default:
                        val += Math.Abs(d);
                        break;
                }
            }
            row.SetCell((int)ColumnIdx.EndBestandAfa, val);

            if (columnIndex > 0)
            {
                ColumnSums(allRows, (int)ColumnIdx.VortragAfa, (int)ColumnIdx.EndBestandAfa);
            }
        }


        /// <summary>
        /// Reads the columns that Function_Block1 and Function_Block2 write, so for a consistent
        /// row it must run after them, as it does in ShiftToPreviousYear.
        /// </summary>
        protected void Function_Buchwert(BrimeZoGrid excelGrid,
                                         IEnumerable<BrimeZoRowViewModel> allRows,
                                         BrimeZoRowViewModel sourceRow,
                                         int columnIndex,
                                         string columnName)
        {
            var rows = allRows.ToList();
            var row  = sourceRow as BaseEditableRow;
            if (row == null) return;
            if (HeaderRows.Contains(row)) return;
            if (!row.Has(RowType.EditableRow)) return;

            // BW = AS - Afa = EndBestand AHK - EndBestand Afa
            var bw = (row.GetCell((int)ColumnIdx.EndBestandAhk) as Nullable<double>).GetValueOrDefault()
                   - (row.GetCell((int)ColumnIdx.EndBestandAfa) as Nullable<double>).GetValueOrDefault();
            row.SetCell((int)ColumnIdx.StandStichtag, bw);

            var bwr = (row.GetCell((int)ColumnIdx.VortragAhk) as Nullable<double>).GetValueOrDefault()
                    - (row.GetCell((int)ColumnIdx.VortragAfa) as Nullable<double>).GetValueOrDefault();
            row.SetCell((int)ColumnIdx.StandVorjahr, bwr);

            if (columnIndex > 0)
            {
                ColumnSums(rows, (int)ColumnIdx.StandStichtag, (int)ColumnIdx.StandVorjahr);
            }
        }

        /// <summary>
        /// Recomputes one column over Rows and returns the value left in the final-sum row; it
        /// returns 0 when Rows holds no final-sum row or when that cell is not a double.
        /// </summary>
        public double ColumnSum(ColumnIdx column)
        {
            var finalSumRow = Rows.OfType<BaseEditableRow>().Where(r => r.Has(RowType.FinalSum)).ToList().FirstOrDefault();
            if (finalSumRow == null) return 0;

            ColumnSums(Rows, (int)column, (int)column);
            var ret = finalSumRow.GetCell((int)column);

            return ret is double res ? res : 0;
        }

        /// <summary>
        /// Rolls each data row forward: the closing values of both blocks become the opening
        /// values, the movement columns are cleared, and the derived columns and all totals are
        /// recomputed.
        /// </summary>
        public void ShiftToPreviousYear()
        {
            foreach (var row in Rows)
            {
                if (row is not AnlagenspiegelRow anlagenspiegelRow)
                    continue;
                if (anlagenspiegelRow.RowCells == null) continue;
                if (HeaderRows.Contains(anlagenspiegelRow)) continue; // hier nicht elegant, aber geht.
                if (anlagenspiegelRow.Has(RowType.FinalSum))           continue;
                if (anlagenspiegelRow.Has(RowType.PartialSum))         continue;
                // Only rows that carry a non-empty document Id are shifted.
                if (!anlagenspiegelRow.WpDocumentId.HasValue) continue;
                if (Guid.Empty.Equals(anlagenspiegelRow.WpDocumentId)) continue;
                
                anlagenspiegelRow.SetCell((int)ColumnIdx.VortragAhk, anlagenspiegelRow.GetCell((int)ColumnIdx.EndBestandAhk));
                anlagenspiegelRow.SetCell((int)ColumnIdx.VortragAfa, anlagenspiegelRow.GetCell((int)ColumnIdx.EndBestandAfa));
                anlagenspiegelRow.SetCell((int)ColumnIdx.StandStichtag, anlagenspiegelRow.GetCell((int)ColumnIdx.StandVorjahr));

                // Muss noch incl Summen neu berechnet werden
                for (int i = (int)ColumnIdx.ZugaengeAhk; i <= (int)ColumnIdx.StandVorjahr; i++)
                {
                    if (i == (int)ColumnIdx.VortragAfa) continue;
                    if (i == (int)ColumnIdx.StandStichtag) continue;
                    if (i == (int)ColumnIdx.StandVorjahr) continue;

                    if (anlagenspiegelRow.GetCell(i) is double)
                        anlagenspiegelRow.SetCell(i, 0d);
                }

                // These are called in dependency order with columnIndex 0, so no per-row totals
                // run; the single ColumnSums call below then refreshes columns 2 to 16.
                Function_Block1(null, Rows, row, 0, String.Empty);
                Function_Block2(null, Rows, row, 0, String.Empty);
                Function_Buchwert(null, Rows, row, 0, String.Empty);
            }

            ColumnSums(Rows, (int)ColumnIdx.VortragAhk, (int)ColumnIdx.StandVorjahr);
        }
    }
}
