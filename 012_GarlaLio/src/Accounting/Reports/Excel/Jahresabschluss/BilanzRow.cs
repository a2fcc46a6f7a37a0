/*
 * Describes one row of a balance-sheet grid and decides how each of its cells is styled. The
 * constructor writes the row's number, text and up to four sums into a cell array sized to the
 * owning BilanzTable's column count, and records per-column span values. GetCellStyle combines the
 * row's BilanzRowType flags with the table's column layout (first sum column, separator column,
 * column count) to pick borders, weight, alignment, span and background. GetRowStyle gives rows
 * that end a sum block the table's sum background. All flag tests go through Has.
 */
using MinoTia;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GarlaLio.Accounting.Reports.Excel.ViewModels;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
    /// <summary>
    /// Styling depends on the table passed at construction; its NumberOfColumns sizes both the cell
    /// array and _rowSpan, so it must not change after the row is built.
    /// </summary>
    public class BilanzRow : BaseEditableRow
    {
        #region fields
        /// <summary>
        /// Combined flag value; Has tests it, and nearly every styling branch depends on it.
        /// </summary>
        private readonly BilanzRowType _bilanzRowType;
        /// <summary>
        /// The four sum arguments kept in order, so a value index 0..3 in GetCellStyle maps to
        /// sum1..sum4.
        /// </summary>
        private readonly object[] _values;
        /// <summary>
        /// One entry per value index, set from EigenkapitalSaldo, NurWert, NurWert2 and
        /// AnzahlundSaldoZeile in that order; a set entry lets that value's cell get extra Above
        /// and Bottom borders.
        /// </summary>
        private readonly bool[] _extraBold;
        /// <summary>
        /// Span value per grid column, default 1; GetCellStyle reads it by column unless
        /// SummenZeileAnfang overrides it.
        /// </summary>
        private readonly int[] _rowSpan;

        /// <summary>
        /// Supplies the column positions, backgrounds and column count used when styling.
        /// </summary>
        private BilanzTable _table;
        #endregion // fields

        #region constructors
        /// <summary>
        /// Three-sum overload: boxes the doubles and passes DBNull.Value as the fourth sum, so that
        /// cell stays empty.
        /// </summary>
        public BilanzRow(BilanzTable table, int level, BilanzRowType bilanzRowType, string number, string text, double? sum1, double? sum2, double? sum3) :
            this(table, level, bilanzRowType, number, text, (object)sum1, (object)sum2, (object)sum3, DBNull.Value)
        { }

        public BilanzRow(BilanzTable table, int level, BilanzRowType bilanzRowType, string number, string text, double? sum1, double? sum2, double? sum3, double? sum4) :
            this(table, level, bilanzRowType, number, text, (object)sum1, (object)sum2, (object)sum3, (object)sum4)
        { }

        /// <summary>
        /// Three-sum overload for preformatted or non-numeric values; the fourth sum is
        /// DBNull.Value, whose ToString is an empty string, so SummenZeileAnfang treats it as
        /// having no value.
        /// </summary>
        public BilanzRow(BilanzTable table, int level, BilanzRowType bilanzRowType, string number, string text, object? sum1, object? sum2, object? sum3) :
            this(table, level, bilanzRowType, number, text, sum1, sum2, sum3, DBNull.Value)
        { }

        /// <summary>
        /// All other constructors end here. Number and text are placed by level, then sum1..sum4 go
        /// into four consecutive cells starting at the table's first sum column.
        /// </summary>
        public BilanzRow(BilanzTable table, int level, BilanzRowType bilanzRowType, string number, string text, object? sum1, object? sum2, object? sum3, object? sum4) :
            base(RowType.JahresabschlussBilanz, new object?[table.NumberOfColumns])
        {
            _bilanzRowType = bilanzRowType;
            _table = table;

            // Keeps the raw arguments, including null or DBNull, for the value checks in
            // GetCellStyle.
            _values = new object?[] { sum1, sum2, sum3, sum4 };
            // Flags are read through Has, which uses only _bilanzRowType, so that field must be
            // assigned before this line.
            _extraBold = new bool[] { Has(BilanzRowType.EigenkapitalSaldo), Has(BilanzRowType.NurWert), Has(BilanzRowType.NurWert2), Has(BilanzRowType.AnzahlundSaldoZeile) };
            // One entry per grid column, so indexing by any column in GetCellStyle stays in range.
            _rowSpan = Enumerable.Repeat(1, table.NumberOfColumns).ToArray();

            int index;
            // Level 0 and any level above 1 write from the text column; level 1 writes from the
            // number column. Only levels 0 and 1 widen spans.
            if (level == 0)
            {
                index = BilanzTable.BilanzTextColumn;
                // A level-0 TextundWert row without a number and without NurWert shows its text in
                // the number position, and four cells from the text column get span 2 instead of
                // three.
                if (string.IsNullOrEmpty(number) && !Has(BilanzRowType.NurWert) && Has(BilanzRowType.TextundWert))
                {
                    _rowSpan[index] = 2;
                    _rowSpan[index + 1] = _rowSpan[index + 2] = _rowSpan[index + 3] = 2;
                    // The text is shifted into the first cell and the second cell is emptied, so
                    // the label is not shown twice.
                    number = text;
                    text = string.Empty;
                }
                else
                {
                    _rowSpan[index] = 2;
                    _rowSpan[index + 1] = _rowSpan[index + 2] = 2;
                }
            }
            else if (level == 1)
            {
                index = BilanzTable.BilanzNumberColumn;
                _rowSpan[index] = 2;
                _rowSpan[index + 1] = 2;
            }
            else
            {
                // Deeper levels keep a span of 1 in every column.
                index = BilanzTable.BilanzTextColumn;
            }
            // Number and text always occupy two adjacent cells starting at the chosen index.
            SetCellStringValue(index, number);
            SetCellStringValue(index + 1, text);

            // Sum placement ignores level; the four sums always start at the table's first sum
            // column.
            index = table.BilanzFirstSumColumn;

            SetCellStringValue(index, sum1);
            SetCellStringValue(index + 1, sum2);
            SetCellStringValue(index + 2, sum3);
            SetCellStringValue(index + 3, sum4);
        }
        #endregion // constructors

        #region methods
        /// <summary>
        /// True only when every bit of flag is set, so passing a combined flag requires all of its
        /// parts.
        /// </summary>
        public bool Has(BilanzRowType flag) => (_bilanzRowType & flag) == flag;
        #endregion // methods

        #region base methods
        /// <summary>
        /// Called once per cell; column comes from args. The index local stays 0 for columns before
        /// the first sum column and for the separator column, and later weight rules that test
        /// index also apply to those columns.
        /// </summary>
        public override BrimeZoCellStyle GetCellStyle(BrimeZoGridCellArgs args)
        {
            int column = args.Column;

            BrimeZoCellBorderType borders = BrimeZoCellBorderType.None;
            TextAlignment alignment = TextAlignment.Left;
            FontWeight weight = FontWeights.Normal;
            FontStyle style = FontStyles.Normal;
            Thickness? margin = null;
            Brush background = SynBrushes.Transparent;
            int index = 0;
            Visibility visibility = Visibility.Visible;
            bool newColumn = false;

            // Only sum-area columns get value-specific borders; the separator column inside this
            // area only gets a closing bottom line.
            if (column >= _table.BilanzFirstSumColumn)
            {
                if (column == _table.BilanzSeparatorColumn)
                {
                    if (Has(BilanzRowType.SummenZeileEnde))
                    {
                        borders |= BrimeZoCellBorderType.Bottom;
                    }
                }
                else
                {
                    // Turns a grid column into a value index. Example: the column two to the right
                    // of the first sum column gives index 2; columns past the separator are
                    // shifted back by BilanzNumberColumn.
                    index = column - _table.BilanzFirstSumColumn;
                    if (column > _table.BilanzSeparatorColumn)
                    {
                        index -= BilanzTable.BilanzNumberColumn;
                    }
                    // For sum rows, value index 2 (the third value) sets newColumn, which adds a
                    // Right border in the border block below.
                    if (Has(BilanzRowType.SummenZeile))
                    {
                        if (index + 1 == _values.Length)
                        {
                            visibility = Visibility.Visible;
                        }
                        else if (index + 1 == _values.Length - 1)
                        {
                            newColumn = true;
                        }
                    }
                    // A dashed top line is drawn only when both the stored sum for this index and
                    // the cell's current content have non-empty text; null and DBNull both count
                    // as empty.
                    if (Has(BilanzRowType.SummenZeileAnfang))
                    {
                        object? tmp = _values[index];
                        string? val;
                        if (tmp is null)
                            val = null;
                        else
                            val = tmp.ToString();
                        if (val is null)
                            val = "";
                        if (!string.IsNullOrEmpty(val))
                        {
                            tmp = GetValue(column);
                            if (tmp is null)
                                val = null;
                            else
                                val = tmp.ToString();
                            if (val is null)
                                val = "";
                            if (!string.IsNullOrEmpty(val))
                            {
                                borders |= BrimeZoCellBorderType.AboveDashed;
                            }
                        }
                    }
                    // DBNull is not null, so three-sum rows always pass the first test; the second
                    // picks the value index tied to the row's flag.
                    if (_values.Any(x => x is not null) && _extraBold[index])
                    {
                        if (Has(BilanzRowType.SummenZeileAnfang) && index < BilanzTable.BilanzNumberColumn)
                        {
                            borders |= BrimeZoCellBorderType.Above;
                        }
                        if (Has(BilanzRowType.SummenZeileEnde))
                        {
                            borders |= BrimeZoCellBorderType.Bottom;
                        }
                    }
                    // Both conditions are identical, so the matching value cell of
                    // AnzahlundSaldoZeile (index 0), NurWert or NurWert2 rows is framed on both
                    // sides.
                    if (index == 0 && Has(BilanzRowType.AnzahlundSaldoZeile) || index == BilanzTable.BilanzNumberColumn && Has(BilanzRowType.NurWert) || index == BilanzTable.BilanzTextColumn && Has(BilanzRowType.NurWert2))
                    {
                        borders |= BrimeZoCellBorderType.Right;
                    }
                    if (index == 0 && Has(BilanzRowType.AnzahlundSaldoZeile) || index == BilanzTable.BilanzNumberColumn && Has(BilanzRowType.NurWert) || index == BilanzTable.BilanzTextColumn && Has(BilanzRowType.NurWert2))
                    {
                        borders |= BrimeZoCellBorderType.Left;
                    }
                    // Sum rows close each value cell on the right, except for NurWert2 rows at
                    // value indices of BilanzNumberColumn or higher.
                    if (Has(BilanzRowType.SummenZeile))
                    {
                        if (index < BilanzTable.BilanzNumberColumn || !Has(BilanzRowType.NurWert2))
                        {
                            borders |= BrimeZoCellBorderType.Right;
                        }
                    }
                }
            }
            // Paragraph rows underline every column left of the sums.
            if (Has(BilanzRowType.JahresabschlussParagraph))
            {
                if (column < _table.BilanzFirstSumColumn)
                {
                    borders |= BrimeZoCellBorderType.Bottom;
                }
            }
            // Sum rows get a top line across the row, but not in the separator column.
            if (Has(BilanzRowType.SummenZeile) && column != _table.BilanzSeparatorColumn)
            {
                borders |= BrimeZoCellBorderType.Top;
            }
            // The opening row of a sum block frames the outer and separator-adjacent columns.
            // Other sum rows use an else-if chain, so each column gets at most one of these
            // borders, and the column right of the separator loses its Left border when newColumn
            // is set.
            if (Has(BilanzRowType.SummenZeile))
            {
                if (Has(BilanzRowType.SummenZeileAnfang))
                {
                    if (column == 0)
                    {
                        borders |= BrimeZoCellBorderType.Left;
                    }
                    if (column == _table.BilanzSeparatorColumn - 1)
                    {
                        borders |= BrimeZoCellBorderType.Left;
                    }
                    if (column == _table.BilanzSeparatorColumn + 1)
                    {
                        borders |= BrimeZoCellBorderType.Right;
                    }
                    if (column == _table.NumberOfColumns - 2 || newColumn)
                    {
                        borders |= BrimeZoCellBorderType.Right;
                    }
                }
                else if (column == 0 || column == _table.BilanzSeparatorColumn + 1 && !newColumn)
                {
                    borders |= BrimeZoCellBorderType.Left;
                }
                else if (column == _table.BilanzFirstSumColumn)
                {
                    borders |= BrimeZoCellBorderType.Left;
                }
                else if (column == _table.BilanzFirstSumColumn + 1)
                {
                    borders |= BrimeZoCellBorderType.Right;
                }
                else if (column == _table.NumberOfColumns - 2 || newColumn)
                {
                    borders |= BrimeZoCellBorderType.Right;
                }
            }

            // Labels in the opening row of a sum block are bold.
            if (Has(BilanzRowType.SummenZeileAnfang))
            {
                if (column < _table.BilanzFirstSumColumn)
                {
                    weight = FontWeights.Bold;
                }
            }
            // In the closing row, each flag bolds one value index: EigenkapitalSaldo 0, NurWert 1,
            // NurWert2 2, AnzahlundSaldoZeile 3. Italics for paragraph headings apply only when
            // the row is not a closing row.
            if (Has(BilanzRowType.SummenZeileEnde))
            {
                if (Has(BilanzRowType.JahresabschlussParagraph))
                {
                    if (column < _table.BilanzFirstSumColumn)
                    {
                        weight = FontWeights.Bold;
                    }
                }
                if (Has(BilanzRowType.EigenkapitalSaldo) && index == 0)
                {
                    weight = FontWeights.Bold;
                }
                if (Has(BilanzRowType.NurWert) && index == 1)
                {
                    weight = FontWeights.Bold;
                }
                if (Has(BilanzRowType.NurWert2) && index == 2)
                {
                    weight = FontWeights.Bold;
                }
                if (Has(BilanzRowType.AnzahlundSaldoZeile) && index == 3)
                {
                    weight = FontWeights.Bold;
                }
            }
            else if (Has(BilanzRowType.UeberschriftJahresabschlussParagraph))
            {
                style = FontStyles.Italic;
            }

            // Text columns are always left-aligned; sum cells are right-aligned only in sum rows
            // and stay left otherwise.
            if (column < _table.BilanzFirstSumColumn)
            {
                alignment = TextAlignment.Left;
            }
            else if (Has(BilanzRowType.SummenZeile))
            {
                alignment = TextAlignment.Right;
            }
            // Labels stay on one line; value cells may wrap.
            TextWrapping wrap = column < _table.BilanzFirstSumColumn ? TextWrapping.NoWrap : TextWrapping.Wrap;

            int span = _rowSpan[column];
            // The opening row of a sum block becomes one cell: column 0 spans all columns and
            // every other column gets span 0, replacing the constructor's spans.
            if (Has(BilanzRowType.SummenZeileAnfang))
            {
                if (column == 0)
                {
                    span = _table.NumberOfColumns;
                }
                else
                {
                    span = 0;
                }
            }

            // Table headings are indented 5 units from the left.
            if (Has(BilanzRowType.UeberschriftTabelle))
            {
                margin = new Thickness(5, 0, 0, 0);
            }
            if (Has(BilanzRowType.JahresabschlussParagraph))
            {
                background = _table.ParagraphBackground;
            }
            // Paragraph headings color only the separator column, while paragraph rows color every
            // cell.
            if (Has(BilanzRowType.UeberschriftJahresabschlussParagraph))
            {
                if (column == _table.BilanzSeparatorColumn)
                {
                    background = _table.ParagraphBackground;
                }
            }
            // This runs after the border block, so column 0 of a sum row always ends up framed
            // left and right.
            if (Has(BilanzRowType.SummenZeile))
            {
                if (column == 0)
                {
                    borders |= BrimeZoCellBorderType.Left;
                    borders |= BrimeZoCellBorderType.Right;
                }
            }

            // All decisions above are passed to the base class helper, which builds the actual
            // style object.
            return GetStandardCellStyle(borders, alignment, wrap, weight, style, true, span, 1, margin, background, visibility);
        }

        /// <summary>
        /// Only the closing row of a sum block gets a row-wide background; every other row keeps
        /// the base style.
        /// </summary>
        public override BrimeZoRowStyle GetRowStyle()
        {
            if (Has(BilanzRowType.SummenZeileEnde))
            {
                return GetRowStyle(_table.SummeBackgroundColor);
            }
            else
            {
                return base.GetRowStyle();
            }
        }
        #endregion // base methods
    }
}
