/*
 * Represents one row of the fixed-asset schedule grid, with cell styling that depends on the row's
 * level and on the column. The constructor writes the row's numbering and name into the first
 * cells and, for final-sum rows, sets a border override. GetCellStyle starts from the base style
 * and rewrites border, weight, span, background and wrapping step by step, so later checks win. On
 * level-0 rows a non-empty cell spans the empty cells after it, less the print colspans, which
 * must be set before styling and are removed again by ClearColspanForPrint.
 */
using MinoTia;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Accounting.Reports.Excel.ViewModels.Tables;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Excel.Anlagenspiegel
{
    class AnlagenspiegelRow : BasicExcelRow<AnlagenspiegelTable>
    {
        // Ersatz für das Number in der Basis, um mir den Text darunter zu merken
        private string Numbering { get; }

        /// <summary>
        /// Label text written to cell 0 by the first constructor; it stays null with the second
        /// constructor, or when fields is empty or fields[0] is not a non-empty string.
        /// </summary>
        private string OriginalText { get; }
        /// <summary>
        /// Set only by the first constructor; false with the second one.
        /// </summary>
        public bool HasChildren { get; }

        /// <summary>
        /// When true, columns from index 2 get a right, bottom and top border, replacing the
        /// level-based border.
        /// </summary>
        public bool HasLine
        {
            get;
            set;
        }

        /// <summary>
        /// When true, columns from index 2 get a top and left border. This is checked after
        /// HasLine, so it wins when both are set.
        /// </summary>
        public bool HasTopLine
        {
            get;
            set;
        }

        // für den Druck, wenn er von der Gruppe aus aufgerufen wird 
        readonly Dictionary<AnlagenspiegelTable.ColumnIdx, int> _cellColspanForPrint = new Dictionary<AnlagenspiegelTable.ColumnIdx, int>();

        /// <summary>
        /// Amount subtracted from the span of the level-0 cell at column 2. It returns 0 while
        /// unset, so the span then covers the full run of empty cells.
        /// </summary>
        public int VortragAhkColspanForPrint
        {
            get
            {
                if (_cellColspanForPrint.ContainsKey(AnlagenspiegelTable.ColumnIdx.VortragAhk))
                {
                    return _cellColspanForPrint[AnlagenspiegelTable.ColumnIdx.VortragAhk];
                }

                return 0;
            }
            set
            {
                _cellColspanForPrint[AnlagenspiegelTable.ColumnIdx.VortragAhk] = value;
            }
        }

        /// <summary>
        /// Same as VortragAhkColspanForPrint, but for the level-0 cell at column 9.
        /// </summary>
        public int VortragAfaColspanForPrint
        {
            get
            {
                if (_cellColspanForPrint.ContainsKey(AnlagenspiegelTable.ColumnIdx.VortragAfa))
                {
                    return _cellColspanForPrint[AnlagenspiegelTable.ColumnIdx.VortragAfa];
                }

                return 0;
            }
            set
            {
                _cellColspanForPrint[AnlagenspiegelTable.ColumnIdx.VortragAfa] = value;
            }
        }

        /// <summary>
        /// Same reduction for the level-0 cell at column 15, stored under the StandStichtag key.
        /// </summary>
        public int BuchwertColspanForPrint
        {
            get
            {
                if (_cellColspanForPrint.ContainsKey(AnlagenspiegelTable.ColumnIdx.StandStichtag))
                {
                    return _cellColspanForPrint[AnlagenspiegelTable.ColumnIdx.StandStichtag];
                }

                return 0;
            }
            set
            {
                _cellColspanForPrint[AnlagenspiegelTable.ColumnIdx.StandStichtag] = value;
            }
        }

        /// <summary>
        /// Removes all three reductions so their getters return 0 again. Without this call the
        /// reduced spans stay in effect for every later styling call.
        /// </summary>
        public void ClearColspanForPrint()
        {
            _cellColspanForPrint.Clear();
        }

        public Guid? WpDocumentId { get; set; }

        /// <summary>
        /// fields[0] is used as the row's name. Example: number "1.2" and name "Buildings" give
        /// cell 0 "1.2 Buildings" at level 2, and otherwise cell 0 "1.2" with cell 1 "Buildings".
        /// </summary>
        public AnlagenspiegelRow(RowType type, string number, List<WpExcelCell> rowCells, AnlagenspiegelTable table, Guid? wpDocumentId, int level, bool hasChildren, params object[] fields)
            : base(type, rowCells, table, level, fields)
        {
            Numbering = number;
            WpDocumentId = wpDocumentId;
            HasChildren = hasChildren;

            // With no usable name, the cells, OriginalText and the final-sum border are all left
            // untouched.
            if (fields.Length == 0)
            {
                return;
            }

            if (!(fields[0] is string name) || string.IsNullOrEmpty(name))
            {
                return;
            }

            // Level 2 merges the number and name into cell 0, because GetCellStyle spans column 0
            // over two columns and gives column 1 a span of 0 at that level.
            if (level == 2)
            {
                OriginalText = Numbering + " " + name;
                SetCell(0, OriginalText);
            }
            else
            {
                OriginalText = Numbering;
                SetCell(0, OriginalText);
                SetCell(1, name);
            }

            // The override holds 17 entries: two defaults, then fifteen label borders on bottom,
            // right and top.
            if (type.HasFlag(RowType.FinalSum))
            {
                FinalSumOverrideBorder = new BrimeZoCellBorderType[]
                {
                    default,
                    default,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,

                    BrimeZoCellBorderType.LabelBottom |
                    BrimeZoCellBorderType.LabelRight |
                    BrimeZoCellBorderType.LabelTop,
                };
            }
        }

        /// <summary>
        /// Leaves Numbering, OriginalText and WpDocumentId null and HasChildren false; the cells
        /// come only from the base constructor.
        /// </summary>
        public AnlagenspiegelRow(RowType type, List<WpExcelCell> rowCells, AnlagenspiegelTable table, int level, params object[] fields)
            : base(type, rowCells, table, level, fields)
        {

        }

        /// <summary>
        /// Writes the construction-time label back into cell 0; with the second constructor this
        /// passes null.
        /// </summary>
        public void DisplayOriginalText()
        {
            SetCell(0, OriginalText);
        }

        // das auf die Level bezogene Styling
        public override BrimeZoCellStyle GetCellStyle(BrimeZoGridCellArgs args)
        {
            // Only FontStyle, RowSpan and Padding are taken unchanged from the base style; every
            // other setting may be rewritten below.
            BrimeZoCellStyle style = base.GetCellStyle(args);

            BrimeZoCellBorderType border = style.Border;
            FontWeight fontWeight = style.FontWeight;
            TextWrapping wrapping = style.TextWrapping;
            bool wrap = true;
            Brush background = style.Background;

            TextAlignment newTextAlignment = style.TextAlignment;
            // The span starts at 1 whatever span the base style had.
            int columnSpan = 1;

            // Example: cell 2 holds text and cells 3 to 8 are empty, so column 2 spans 7 and
            // columns 3 to 8 get span 0 with no border. If VortragAhkColspanForPrint is 3, the
            // span at column 2 drops to 4.
            if (Level == 0)
            {
                // A column index beyond RowCells keeps span 1.
                if (args.ColIndex < this.RowCells.Count)
                {
                    // Column 0 is excluded, so the label cell never gets span 0, even when it is
                    // empty.
                    if (string.IsNullOrEmpty(this.RowCells[args.ColIndex].Content) && args.ColIndex > 0)
                    {
                        columnSpan = 0;
                        border = default;
                    }
                    else
                    {
                        // Level 0 (Kategorie) auf Bold setzen
                        fontWeight = FontWeights.Bold;

                        int i = args.ColIndex + 1;

                        while (i < this.RowCells.Count &&
                               string.IsNullOrEmpty(this.RowCells[i].Content))
                        {
                            ++i;
                            ++columnSpan;
                        }

                        // The print reductions apply only at columns 2, 9 and 15.
                        if (args.ColIndex == 2)
                        {
                            columnSpan -= VortragAhkColspanForPrint;
                        }

                        if (args.ColIndex == 9)
                        {
                            columnSpan -= VortragAfaColspanForPrint;
                        }

                        if (args.ColIndex == 15)
                        {
                            columnSpan -= BuchwertColspanForPrint;
                        }
                    }
                }
            }

            // For level 0 the span computed above is kept for column 0; level 2 forces a span of 2
            // so the merged label also covers column 1.
            if (args.ColIndex == 0)
            {
                wrap = false;
                border = default;

                if (Level == 0)
                {
                    border = BrimeZoCellBorderType.RightBottom;
                }

                if (Level == 2)
                {
                    columnSpan = 2;
                    fontWeight = FontWeights.Bold;
                    border = BrimeZoCellBorderType.RightBottom;
                }
            }

            // Columns 0 and 1 are excluded so the label cells keep their own borders.
            if (HasLine && args.ColIndex > 1)
            {
                border = BrimeZoCellBorderType.RightBottom | BrimeZoCellBorderType.Top;
            }

            if (HasTopLine && args.ColIndex > 1)
            {
                border = BrimeZoCellBorderType.Top | BrimeZoCellBorderType.Left;
            }

            // Columns 8, 14, 15 and 16 on levels 1 and up read the "WpLight" brush from
            // Application.Current.Resources, so a running application with that key is required.
            if (Level > 0)
            {
                // die farbig hinterlegten Spalten werden weniger farbig dargestellt
                // es gibt eine Ausnahme auf Level 0, da ist alles weiss, da sind die Teilsummen in den Tabellenbreiten bon WP selber hinterlegt
                if (args.ColIndex == 14 ||
                    args.ColIndex == 8 ||
                    args.ColIndex == 15 ||
                    args.ColIndex == 16)
                {
                    background = (Brush)Application.Current.Resources["WpLight"];
                }
            }

            // Level 2 hides column 1 under column 0's span of 2; other levels show it as
            // left-aligned wrapped text with a right and bottom border.
            if (args.ColIndex == 1)
            {
                if (Level == 2)
                {
                    columnSpan = 0;
                }
                else
                {
                    wrap = false;
                    border = BrimeZoCellBorderType.RightBottom;
                    wrapping = TextWrapping.Wrap;
                    newTextAlignment = TextAlignment.Left;
                }
            }

            // The resulting cell is always Visible.
            var styleNew = new BrimeZoCellStyle(
            border,
            newTextAlignment,
            wrapping,
            fontWeight,
            style.FontStyle,
            wrap,
            columnSpan,
            style.RowSpan,
            style.Padding,
            background,
            Visibility.Visible);

            return styleNew;
        }

        // das ist für den Excel-Export -> durch PrintC
        public override BrimeZoCommandType GetCommand(BrimeZoCommandSourceType source)
        {
            // Returns the same flags for every source.
            return BrimeZoCommandType.ShowInControl | BrimeZoCommandType.PrintC | BrimeZoCommandType.PrintD;
        }
    }
}
