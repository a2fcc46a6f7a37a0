using System;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Each member is one bit, so a cell can combine several flags.
    /// </summary>
    [Flags]
    public enum WpCellFlags
    {
        /// <summary>
        /// Zero means no flag is set; test other flags with HasFlag or bitmasks.
        /// </summary>
        None = 0,
        Indented = 1 << 0,
        DoubleIndented = 1 << 1,
        Readonly = 1 << 2,
        PartialyEditable = 1 << 3,
        TitleFirst = 1 << 4,
        TitleLast = 1 << 5,
        FinalSum = 1 << 6,
        PartialSum = 1 << 7,
        NoRowSum = 1 << 8,
        TitleEditable = 1 << 9

    }
}
