/*
 * Arranges a row's cells the way the base DataGrid panel does, then widens each cell whose style
 * spans several columns so it covers them, and collapses the covered cells to an empty rect. Span
 * values come from the row view model's cell style for each grid column. They are cached in
 * hasColSpan and colSpans until InvalidateColSpans resets them. Child i is matched to column i.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MinoTia.BrimeZoGridInternal
{
    class DataGridSpannedCellsPanel : DataGridCellsPanel
    {
        /// <summary>
        /// Null means not yet computed; false means no styled cell has a span other than 1, so the
        /// second pass is skipped.
        /// </summary>
        private bool? hasColSpan;
        /// <summary>
        /// Holds one entry per grid column, pairing the column with its span; it is allocated only
        /// when the first span other than 1 is found.
        /// </summary>
        private KeyValuePair<DataGridColumn, int>[] colSpans;

        /// <summary>
        /// Invalidates col span infos retrieved from <see cref="MinoTia.BravaTor.SynDataGridCell"/>
        /// </summary>
        internal void InvalidateColSpans()
        {
            hasColSpan = null;
            colSpans = null;
        }

        /// <summary>
        /// Enrich the arrangment by values from <see cref="MinoTia.BrimeZoGridInternal.SynDataGridCell"/>
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var baseResult = base.ArrangeOverride(arrangeSize);

            // If the row or its grid cannot be reached yet, hasColSpan stays null and the scan
            // runs again on the next arrange.
            if (!hasColSpan.HasValue)
            {
                var row = this.DataContext as BrimeZoRowViewModel;

                if (row != null && row.Parent != null && row.Parent.ExcelGrid != null)
                {
                    var grid = row.Parent.ExcelGrid;
                    hasColSpan = false;

                    for (int k = 0; k < grid.Columns.Count; k++)
                    {
                        DataGridColumn col = grid.Columns[k];
                        var cs = row.GetCellStyle(col);
                        if (cs != null)
                        {
                            if (cs.ColSpan != 1)
                            {
                                hasColSpan = true;
                                if (colSpans == null)
                                {
                                    colSpans = new KeyValuePair<DataGridColumn, int>[grid.Columns.Count];

                                    // Columns scanned before the first span had span 1 or no
                                    // style, so they are backfilled with 1.
                                    for (int previous = 0; previous < k; previous++)
                                        colSpans[previous] = new KeyValuePair<DataGridColumn, int>(grid.Columns[previous], 1);
                                }
                            }

                            if (colSpans != null)
                                colSpans[k] = new KeyValuePair<DataGridColumn, int>(grid.Columns[k], cs.ColSpan);
                        }
                        else if (colSpans != null)
                            colSpans[k] = new KeyValuePair<DataGridColumn, int>(grid.Columns[k], 1);
                    }

                }
            }

            if (hasColSpan == true && colSpans != null)
            {
                //Enrich only items with colspans
                double position = 0;
                Point p = new Point();
                FrameworkElement startCell = null;
                int span = 0;

                // A cell with span n starts a run; the next n-1 cells add their width to it and
                // get an empty rect. For example, with widths 50, 80 and 70 and span 2 on the
                // first cell, that cell gets 50+80 = 130, the second collapses and the third keeps
                // its base arrangement.
                for (int i = 0; i < this.Children.Count; i++)
                {
                    var child = this.Children[i] as FrameworkElement;

                    if (span > 0)
                    {
                        position += GetColumnWidth(arrangeSize.Width, i);
                        span--;
                        child.Arrange(new Rect(0, 0, 0, 0));
                        continue;
                    }

                    if (startCell != null)
                    {
                        startCell.Width = position;
                        // The start cell keeps its position p from the base pass, and its Width is
                        // set as well as its arrange size.
                        startCell.Arrange(new Rect(p, new Size(position, startCell.RenderSize.Height)));
                        startCell = null;
                    }

                    if (colSpans[i].Value > 1)
                    {
                        p = child.TranslatePoint(new Point(0, 0), this);
                        position = GetColumnWidth(arrangeSize.Width, i);
                        span = colSpans[i].Value - 1;
                        startCell = child;
                    }
                }

                // Closes a run that reaches the last child, since the loop only closes runs when
                // the next cell arrives.
                if (startCell != null)
                {
                    startCell.Width = position;
                    startCell.Arrange(new Rect(p, new Size(position, startCell.RenderSize.Height)));
                }
            }

            return baseResult;
        }

        /// <summary>
        /// Fixed columns return DisplayValue; star columns get their share of the width left by
        /// fixed columns. For example, with a width of 400, a fixed column of 100 and stars of 1*
        /// and 3*, the 3* column gets (400-100)*3/4 = 225.
        /// </summary>
        private double GetColumnWidth(double arrangeWidth, int  index)
        {
            var w = colSpans[index].Key.Width;
            if (w.IsStar)
            {
                double total = 0, used = 0;
                foreach (var kv in colSpans)
                {
                    var cw = kv.Key.Width;
                    if (cw.IsStar)
                        total += cw.Value;
                    else
                        used += cw.DisplayValue;
                }

                return (arrangeWidth - used) * (w.Value / total);
            }
            else
                return w.DisplayValue;
        }
    }
}
