/*
 * Bundles a command type, its source kind and the row it targets. ExecuteCommand skips a null
 * parameter, or one with a null Row whose type lacks the ColumnCommand flag; otherwise it passes
 * on the type and the row.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MinoTia.BrimeZoGridInternal
{
    internal class CommandParameter
    {
        public CommandParameter(BrimeZoCommandType commandType, BrimeZoCommandSourceType sourceType, BrimeZoRowViewModel row)
        {
            CommandType = commandType;
            SourceType = sourceType;
            Row = row;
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

        public BrimeZoRowViewModel Row
        {
            get;
            set;
        }
    }
}
