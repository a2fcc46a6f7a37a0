namespace GarlaLio.Documents.Helpers.Freifragen
{
    using System;

    using MinoTia;

    /// <summary>
    /// The event args for the RTB changed event
    /// </summary>
    public class FreifelderRTBChanged : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreifelderRTBChanged"/> class.
        /// </summary>
        /// <param name="container">
        /// the parent container
        /// </param>
        /// <param name="rtb">
        /// the rtb
        /// </param>
        /// <param name="index">
        /// The index in the collection
        /// </param>
        public FreifelderRTBChanged(SynGroupBox container, SynRichTextBox rtb, int index)
        {
        }

        /// <summary>
        /// Gets the rich text box.
        /// </summary>
        public SynRichTextBox RichTextBox { get; private set; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        public SynGroupBox Container { get; private set; }

        /// <summary>
        /// Gets the index of the columns.
        /// </summary>
        public int Index { get; private set; }
    }
}
