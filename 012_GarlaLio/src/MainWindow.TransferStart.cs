using System;

namespace GarlaLio
{
    internal partial class MainWindow
    {
        /// <summary>
        /// Start of the running transfer; DatentransferWindow measures the transfer's duration from it.
        /// </summary>
        public DateTime StartTime { get; set; }
    }
}
