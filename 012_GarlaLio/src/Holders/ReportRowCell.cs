/*
 * Builds one row of an Excel-style AssetScheduleTable view on top of ExcelTableRow, and decides
 * how each of its cells is drawn. A dictionary keyed by table column holds print colspans, which
 * three properties read and write and which ClearColumnValues empties. GetCellStyle starts from
 * the base row's style for a cell. It overrides border, font weight, span, background, number
 * format, wrapping and alignment in a fixed order of checks on the column index and on the value
 * from DamsonMarker, then builds a new style. GetCommand gives the same command for any source.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MinoTia;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using TextAlignment = System.Windows.TextAlignment;

namespace Holders
{
    internal class ReportRowCell : ExcelTableRow<AssetScheduleTable>
    {
        private readonly string numbering;
        private readonly string originalText;
        private readonly bool hasChildren;
        private bool hasLine;
        private bool hasTopLine;
        private Guid? wpDocumentId;

        /// <summary>
        /// Print span overrides keyed by table column. Once a key is stored, its ForPrint getter
        /// returns that value instead of its fallback.
        /// </summary>
        private readonly Dictionary<AssetScheduleTable.ColumnIdx, int> colspans =
            new Dictionary<AssetScheduleTable.ColumnIdx, int>();

        /// <summary>
        /// Passes every argument straight to the base row, with contextProperties forwarded as the
        /// params array; nothing of this class is set here.
        /// </summary>
        public ReportRowCell(RowType rowType,
            List<WpExcelCell> rowCells, AssetScheduleTable viewModel,
            int colCount, params object[] contextProperties) : base(
            rowType, rowCells, viewModel,
            colCount, contextProperties)
        {
        }

        private string Numbering
        {
            get { return numbering; }
        }

        private string OriginalText
        {
            get { return originalText; }
        }

        public bool HasChildren
        {
            get { return hasChildren; }
        }

        public bool HasLine
        {
            get { return hasLine; }
            set { hasLine = value; }
        }

        public bool HasTopLine
        {
            get { return hasTopLine; }
            set { hasTopLine = value; }
        }

        /// <summary>
        /// Returns the stored span for its column key when one was set, otherwise a fallback from
        /// EmbeddedData. The setter writes into the same dictionary the getter reads.
        /// </summary>
        public int VortragAhkColspanForPrint
        {
            get
            {
                // Checking for the key first lets an absent column fall back to the default below
                // instead of going to the lookup.
                if (DictionaryContainsKey.ContainsKey(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111420)))
                {
                    return
                        DictionaryLookup.GetValue(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111424));
                }

                return EmbeddedData.ReadInt32(111428);
            }
            set
            {
                DictionaryStore.SetValue(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111432), value);
            }
        }

        /// <summary>
        /// Works like VortragAhkColspanForPrint, with its own column key and fallback.
        /// </summary>
        public int VortragAfaColspanForPrint
        {
            get
            {
                if (DictionaryContainsKey.ContainsKey(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111436)))
                {
                    return
                        DictionaryLookup.GetValue(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111440));
                }

                return EmbeddedData.ReadInt32(111444);
            }
            set
            {
                DictionaryStore.SetValue(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111448), value);
            }
        }

        /// <summary>
        /// Works like VortragAhkColspanForPrint, with its own column key and fallback.
        /// </summary>
        public int BuchwertColspanForPrint
        {
            get
            {
                if (DictionaryContainsKey.ContainsKey(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111452)))
                {
                    return
                        DictionaryLookup.GetValue(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111456));
                }

                return EmbeddedData.ReadInt32(111460);
            }
            set
            {
                DictionaryStore.SetValue(colspans, (AssetScheduleTable.ColumnIdx)EmbeddedData.ReadInt32(111464), value);
            }
        }

        /// <summary>
        /// Removing every stored span makes all three ForPrint getters return their fallbacks until
        /// they are set again.
        /// </summary>
        public void ClearColumnValues()
        {
            DictionaryClear.Clear(colspans);
        }

        public Guid? WpDocumentId
        {
            get { return wpDocumentId; }
            set { wpDocumentId = value; }
        }
        /// <summary>
        /// Hands this row, a number from EmbeddedData and the value from InstanceHolder0678 to
        /// StaticHolder0282.
        /// </summary>
        public void ApplyCellValue()
        {
            StaticHolder0282.Call(this, EmbeddedData.ReadInt32(111468), InstanceHolder0678.Call(this));
        }


        /// <summary>
        /// Copies each part of the base style into a local, lets the checks below overwrite some of
        /// them, then rebuilds the style. The checks run in order, so a later one that sets the
        /// border or span for a column replaces what an earlier one chose.
        /// </summary>
        public override MinoTia.BrimeZoCellStyle GetCellStyle(MinoTia.BrimeZoGridCellArgs args)

        {
            MinoTia.BrimeZoCellStyle baseStyle = StaticHolder0923.Call(this, args);
            MinoTia.BrimeZoCellBorderType borderType = CellStyleBorder.GetBorder(baseStyle);
            var fontWeight = CellStyleFontWeight.GetFontWeight(baseStyle);
            var textWrapping = CellStyleTextWrapping.GetTextWrapping(baseStyle);
            // The stored integer becomes a flag: any nonzero value turns number formatting on.
            bool numberFormat = 0 != EmbeddedData.ReadInt32(111472);

            var textAlignment = CellStyleTextAlignment.GetTextAlignment(baseStyle);
            var background = CellBrushReader.GetBackground(baseStyle);
            var colSpan = EmbeddedData.ReadInt32(111476);
            // Applies only when DamsonMarker gives zero and the column lies below the count from
            // SingletonSlot78, so the text lookups below stay within the row's range.
            if (DamsonMarker.Call(this) == 0)
            {
                if (GridCellColumn.ColumnIndex(args) < SingletonSlot78.Invoke(Holder0433.Call(this)))
                {
                    // A cell counts as spanned when its own text is null or empty and its column
                    // is past a threshold. The first columns are never treated this way.
                    bool spanned = string.IsNullOrEmpty(InstanceHolder0209.Invoke(Orchard.Invoke(Holder0433.Call(this), GridCellColumn.ColumnIndex(args))))
                        && GridCellColumn.ColumnIndex(args) > EmbeddedData.ReadInt32(111480);
                    if (spanned)
                    {
                        // A spanned cell takes a fixed span and border in place of the base
                        // values.
                        colSpan = EmbeddedData.ReadInt32(111484);
                        borderType = (MinoTia.BrimeZoCellBorderType)EmbeddedData.ReadInt32(111488);
                    }
                    else
                    {
                        // A cell with text is made bold and becomes the start of a span over the
                        // empty cells to its right.
                        fontWeight = BoldFontWeight.Get();
                        var column = GridCellColumn.ColumnIndex(args) + EmbeddedData.ReadInt32(111492);
                        // Walks right while the next column is in range and its text is empty,
                        // growing colSpan once per empty column. Two empty neighbours before the
                        // next text, for example, add the increment twice.
                        while (column < SingletonSlot78.Invoke(Holder0433.Call(this)) && string.IsNullOrEmpty(InstanceHolder0209.Invoke(Orchard.Invoke(Holder0433.Call(this), column))))
                        {
                            column += EmbeddedData.ReadInt32(111496);
                            colSpan += EmbeddedData.ReadInt32(111500);
                        }

                        // For three particular start columns, the span found by the walk is
                        // reduced by a value from InstanceHolder0593, ChildIndentReader or
                        // StaticHolder0654. This keeps it from reaching over columns counted
                        // there.
                        if (GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111504))
                        {
                            colSpan -= InstanceHolder0593.Call(this);
                        }

                        if (GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111508))
                        {
                            colSpan -= ChildIndentReader.Call(this);
                        }

                        if (GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111512))
                        {
                            colSpan -= StaticHolder0654.Call(this);
                        }
                    }
                }
            }

            // The first column gets its own border and number-format rule. Its border depends on
            // the row type, and one row type also gets a fixed span and the weight from
            // BoldFontWeight.
            if (GridCellColumn.ColumnIndex(args) == 0)
            {
                // Runs after the span logic above, so for the first column these values replace
                // whatever that logic set.
                numberFormat = EmbeddedData.ReadInt32(111516) != 0;
                borderType = (MinoTia.BrimeZoCellBorderType)EmbeddedData.ReadInt32(111520);
                if (DamsonMarker.Call(this) == 0)
                {
                    borderType = (MinoTia.BrimeZoCellBorderType)EmbeddedData.ReadInt32(111524);
                }

                if (DamsonMarker.Call(this) == EmbeddedData.ReadInt32(111528))
                {
                    colSpan = EmbeddedData.ReadInt32(111532);
                    fontWeight = BoldFontWeight.Get();
                    borderType = (MinoTia.BrimeZoCellBorderType)EmbeddedData.ReadInt32(111536);
                }
            }

            // Columns past a threshold get another border when StaticHolder0597 is true.
            if (StaticHolder0597.Call(this))
            {
                if (GridCellColumn.ColumnIndex(args) > EmbeddedData.ReadInt32(111540))
                {
                    borderType = (MinoTia.BrimeZoCellBorderType)EmbeddedData.ReadInt32(111544);
                }
            }

            // Checked after the StaticHolder0597 rule, so when both are true its border wins for
            // the columns both cover.
            if (SharedBox.Call(this))
            {
                if (GridCellColumn.ColumnIndex(args) > EmbeddedData.ReadInt32(111548))
                {
                    borderType = (MinoTia.BrimeZoCellBorderType)EmbeddedData.ReadInt32(111552);
                }
            }

            // For four specific columns, when DamsonMarker exceeds a threshold, the background
            // becomes a brush looked up by key in the current application's resources.
            if (DamsonMarker.Call(this) > EmbeddedData.ReadInt32(111556))
            {
                if (GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111560) || GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111564) || GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111568) || GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111572))
                {
                    // The resource is cast to a brush, so it has to be stored as one under that
                    // key.
                    background = BrushCasts.CastToBrush(ResourceLookup.GetResource(ApplicationResources.GetResources(CurrentApplication.Get()), StringPool.ReadPackedString(241770)));
                }
            }

            // The last check, so for this column it overrides every earlier choice. One row-type
            // value sets only the span, and every other value resets number format, border,
            // wrapping and alignment.
            if (GridCellColumn.ColumnIndex(args) == EmbeddedData.ReadInt32(111576))
            {
                if (DamsonMarker.Call(this) == EmbeddedData.ReadInt32(111580))
                {
                    colSpan = EmbeddedData.ReadInt32(111584);
                }
                else
                {
                    numberFormat = EmbeddedData.ReadInt32(111588) != 0;
                    borderType = (MinoTia.BrimeZoCellBorderType)EmbeddedData.ReadInt32(111592);
                    textWrapping = (System.Windows.TextWrapping)EmbeddedData.ReadInt32(111596);
                    textAlignment = (System.Windows.TextAlignment)EmbeddedData.ReadInt32(111600);
                }
            }

            // Font family and size, plus the values from CellStyleRowSpan and CellStylePadding, pass
            // through unchanged from the base style. Only the values set above differ from it.
            var result = CellStyleFactory.Create(borderType, textAlignment, textWrapping, fontWeight, CellStyleFontStyle.GetFontStyle(baseStyle), numberFormat,
                    colSpan, CellStyleRowSpan.GetRowSpan(baseStyle), CellStylePadding.GetPadding(baseStyle),
                    background, (Visibility)EmbeddedData.ReadInt32(111604));
            return result;
        }

        /// <summary>
        /// Ignores source and returns the same command type for every source.
        /// </summary>
        public override MinoTia.BrimeZoCommandType GetCommand(MinoTia.BrimeZoCommandSourceType source)

        {
            return (BrimeZoCommandType)EmbeddedData.ReadInt32(111608);
        }
    }
}
