namespace GarlaLio.Documents.Helpers.Freifragen
{
    using System;

    using MinoTia;

    /// <summary>
    /// the event args for the created event
    /// </summary>
    public class FreifelderCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreifelderCreatedEventArgs"/> class.
        /// </summary>
        /// <param name="groupBox">
        /// the box
        /// </param>
        /// <param name="index">
        /// the index
        /// </param>
        public FreifelderCreatedEventArgs(SynGroupBox groupBox, int index)
        {
            // The box is stored as passed; a null box is neither rejected nor replaced.
            GroupBox = groupBox;
            // Index is not checked against any range here, so it can be negative or out of bounds
            // if the caller passes such a value.
            Index = index;
        }

        /// <summary>
        /// Gets the group box.
        /// </summary>
        public SynGroupBox GroupBox { get; private set; }

        /// <summary>
        /// Gets the current index.
        /// </summary>
        public int Index { get; private set; }
    }
}
