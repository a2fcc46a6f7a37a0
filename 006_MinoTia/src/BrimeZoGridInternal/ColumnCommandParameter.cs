/*
 * Bundles a command type, the kind of element that raised it and the target grid column into one
 * object; ExecuteColumnCommand reads all three to build its add or delete column arguments.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MinoTia.BrimeZoGridInternal
{
    internal class ColumnCommandParameter
    {
        public ColumnCommandParameter(BrimeZoCommandType commandType, BrimeZoCommandSourceType sourceType, BrimeZoGridColumn column)
        {
            CommandType = commandType;
            SourceType = sourceType;
            Column = column;
        }

        public BrimeZoCommandType CommandType
        {
            get;
            set;
        }

        public BrimeZoCommandSourceType SourceType
        {
            get;
            set;
        }

        public BrimeZoGridColumn Column
        {
            get;
            set;
        }
    }
}
