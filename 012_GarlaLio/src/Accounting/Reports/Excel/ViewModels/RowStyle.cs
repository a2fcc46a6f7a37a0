/*
 * Chooses a grid cell style for a row. A RowStyle looks up a fixed style per column index or asks
 * a delegate. RowStyles offers shared delegate-based presets that read the row model and its table
 * to pick styles for read-only or sum columns.
 */
using System;
using System.Collections.Generic;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel.ViewModels
{
    public class RowStyle
    {
        public delegate BrimeZoCellStyle GetCellStyleDelegate(BrimeZoGridCellArgs args);

        /// <summary>
        /// Each constructor sets only one of these two; the other stays null.
        /// </summary>
        private readonly Dictionary<Int32, BrimeZoCellStyle> _staticStyle;
        private readonly GetCellStyleDelegate _dynamicStyle;

        /// <summary>
        /// Style for a single column; GetCellStyle returns null for every other column.
        /// </summary>
        public RowStyle(Int32 columnIndex, BrimeZoCellStyle cellStyle)
            : this(new Dictionary<Int32, BrimeZoCellStyle>())
        {
            _staticStyle.Add(columnIndex, cellStyle);
        }

        public RowStyle(Dictionary<Int32, BrimeZoCellStyle> staticStyle)
            : base()
        {
            _staticStyle = staticStyle;
        }

        public RowStyle(GetCellStyleDelegate dynamicStyle)
            : base()
        {
            _dynamicStyle = dynamicStyle;
        }

        /// <summary>
        /// A static entry for the column is used first, then the delegate, otherwise null; negative
        /// column indexes skip the dictionary.
        /// </summary>
        public BrimeZoCellStyle GetCellStyle(BrimeZoGridCellArgs args)
        {
            if (_staticStyle != null && args.ColumnIndex >= 0)
                if (_staticStyle.ContainsKey(args.ColumnIndex))
                    return _staticStyle[args.ColumnIndex];
            if (_dynamicStyle != null)
                return _dynamicStyle(args);
            return null;
        }
    }

    public static class RowStyles
    {
        /// <summary>
        /// Gives column 0 ReadonlyRightText for every row; other columns get null.
        /// </summary>
        public static readonly RowStyle Column0ReadonlyStyle = new RowStyle(args => args.ColumnIndex == 0 ? BrimeZoCellStyles.ReadonlyRightText : null);

        public static readonly RowStyle Column1ReadonlyStyle = new RowStyle(args =>
        {
            var model = args.Item as BaseEditableRow;
            return args.ColumnIndex == 1 && model.RowType.HasFlag(RowType.ReadOnly) ? BrimeZoCellStyles.ReadonlyNumber : null;
        });

        /// <summary>
        /// The ReadOnly flag swaps the two columns: read-only rows get plain column 1 and
        /// ReadonlyNumberFinalSum in column 2, other rows get column 1 with a bold bottom border
        /// and a plain column 2.
        /// </summary>
        public static readonly RowStyle Column1OnlySumStyle = new RowStyle(args =>
        {
            var model = args.Item as BaseEditableRow;
            if (args.ColumnIndex == 1)
            {
                if (model.RowType.HasFlag(RowType.ReadOnly))
                    return BrimeZoCellStyles.ReadonlyNumber;
                return BrimeZoCellStyles.ReadonlyNumber.WithBorder(BrimeZoCellBorderType.BottomBold);
            }
            if (args.ColumnIndex == 2)
            {
                if (model.RowType.HasFlag(RowType.ReadOnly))
                    return BrimeZoCellStyles.ReadonlyNumberFinalSum;
                return BrimeZoCellStyles.ReadonlyNumber;
            }
            return null;
        });

        public static readonly RowStyle Column2ReadonlyStyle = new RowStyle(args =>
        {
            var model = args.Item as BaseEditableRow;
            return args.ColumnIndex == 2 && model.RowType.HasFlag(RowType.ReadOnly) ? BrimeZoCellStyles.ReadonlyNumber : null;
        });

        /// <summary>
        /// Targets the second-to-last bound column, e.g. ColumnCount 5 gives index 3; tables
        /// without a total row use R_ReadonlyNumber, and rows with no table get null.
        /// </summary>
        public static readonly RowStyle BeforeLastBoundColumnReadonlyStyle = new RowStyle(args =>
        {
            var model = args.Item as BaseEditableRow;
            if (model.Table != null)
            {
                Int32 boundColumnCount = model.Table.Settings.ColumnCount;
                if (args.ColumnIndex == boundColumnCount - 2)
                    return model.Table.HasNoTotalRow ? BrimeZoCellStyles.R_ReadonlyNumber : BrimeZoCellStyles.ReadonlyNumber;
            }
            return null;
        });

        /// <summary>
        /// Same rule for the last bound column, index ColumnCount - 1.
        /// </summary>
        public static readonly RowStyle LastBoundColumnReadonlyStyle = new RowStyle(args =>
        {
            var model = args.Item as BaseEditableRow;
            if (model.Table != null)
            {
                Int32 boundColumnCount = model.Table.Settings.ColumnCount;
                if (args.ColumnIndex == boundColumnCount - 1)
                    return model.Table.HasNoTotalRow ? BrimeZoCellStyles.R_ReadonlyNumber : BrimeZoCellStyles.ReadonlyNumber;
            }
            return null;
        });
    }
}
