using log4net;
using Newtonsoft.Json;
using MinoTia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.Controls;
using GarlaLio.Converters;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

namespace GarlaLio.Reports
{
    // Members nothing live calls (WordExport and its callers use none of them); kept verbatim, they name
    // types and members that exist nowhere in this build (PrintType extensions, WpLocationRow, Constants...).
    public abstract partial class BaseExport
    {
        protected List<UIElement> FindGridPrintableCells(Grid root, out int nrCols, out int nrRows)
        {
            nrRows = root.RowDefinitions.Count;
            nrCols = 0;

            bool[] visibleCols = new bool[root.ColumnDefinitions.Count];
            for (int i = 0; i < root.ColumnDefinitions.Count; i++)
            {
                ColumnDefinition col = root.ColumnDefinitions[i];
                // A column counts as visible if either its rendered width or its declared width is
                // nonzero. Star or auto columns that have not been laid out yet still pass through
                // their declared value.
                visibleCols[i] = Math.Abs(col.ActualWidth) >= ToleranceDouble || Math.Abs(col.Width.Value) >= ToleranceDouble;
                // Every column is counted, visible or not, because the modulo step below needs the
                // full column count to keep the row alignment.
                nrCols += 1;
            }

            // A grid without column definitions acts as one visible column. This also keeps the
            // modulo and the division below from ever using zero.
            if (visibleCols.Length == 0)
            {
                visibleCols = new bool[1];
                visibleCols[0] = true;
                nrCols = 1;
            }

            List<UIElement> allRowChildren = FindPrintableChildren(root);

            List<UIElement> allResultChildren = new List<UIElement>();
            for (int i = 0; i < allRowChildren.Count; i++)
            {
                // Cells are taken to be listed row by row, so index modulo the column count gives
                // the column; children of a hidden column are dropped. With 3 columns where column
                // 1 is zero-width, children 0..5 keep indices 0, 2, 3 and 5.
                if (visibleCols[i % nrCols]) allResultChildren.Add(allRowChildren[i]);
            }

            // With no row definitions, the row count is worked out from the kept cells. For
            // example, 7 cells in 3 columns give 2 rows, since the integer division drops the
            // remainder.
            if (nrRows == 0)
                nrRows = allResultChildren.Count / nrCols;

            return allResultChildren;
        }

        protected List<T> FindLogicalPrintable<T>(DependencyObject root) where T : UIElement
        {
            return UIHelper.FindLogicalChildren<T>(root).Where(c => c.IsVisible).ToList();
        }

        protected bool IsContentHolder(UIElement element)
        {
            #region DEFINETLY

            // The type list is built on first use and then reused. Only exact runtime types match,
            // so subclasses of these controls are not content holders.
            if (_contentHolders.Count == 0)
            {
                _contentHolders.Add(typeof(TextBox));
                _contentHolders.Add(typeof(TextBlock));
                _contentHolders.Add(typeof(SynTextBlock));
                _contentHolders.Add(typeof(Label));
                _contentHolders.Add(typeof(Run));
                _contentHolders.Add(typeof(RichTextBox));
                _contentHolders.Add(typeof(SynRichTextBox));
                _contentHolders.Add(typeof(SynRadioCheckBox));
                _contentHolders.Add(typeof(SynEditableTextBlock));
                _contentHolders.Add(typeof(ComboBox));
                _contentHolders.Add(typeof(DatePicker));
                _contentHolders.Add(typeof(WpDatePicker));
                _contentHolders.Add(typeof(VorabeinschaetzungZusatzHinweise));
                _contentHolders.Add(typeof(SynRichTextBoxMvvm));
                _contentHolders.Add(typeof(SynRichTextBoxResetable));
                _contentHolders.Add(typeof(TextStyleEditor));
                _contentHolders.Add(typeof(PrintMarginEditor));
            }

            #endregion

            return element is not null && _contentHolders.Contains(element.GetType());
        }

        private bool ObjectCanBeTableRow(DependencyObject cc)
        {
            Type type = cc.GetType();
            if (type.BaseType is not null)
            {
                // Only events declared on the direct base type, or inherited through it, are
                // inspected; events from the runtime type itself are not.
                return type.BaseType.GetEvents().Any(ev => ev.EventHandlerType == typeof(RoutedEventHandler));
            }

            return false;
        }

        protected bool IsTableRowContainer(DependencyObject obj)
        {
            // Grids and stack panels are ruled out first. Anything else whose base type declares a
            // RoutedEventHandler event is then cast straight to WpLocationRow, so the cast throws
            // for any other type that passes this check.
            if (obj is Grid
                || obj is StackPanel
                || !ObjectCanBeTableRow(obj)) return false;

            WpLocationRow row = (WpLocationRow)obj;
            return row.IsTableRowHolder || row.IsTable;
        }

        protected bool IsTable(DependencyObject obj)
        {
            PrintType type = obj.GetPrintType();
            PrintFormat format = obj.GetPrintFormat();

            return format == PrintFormat.Table || type == PrintType.MapTable;
        }

    }
}
