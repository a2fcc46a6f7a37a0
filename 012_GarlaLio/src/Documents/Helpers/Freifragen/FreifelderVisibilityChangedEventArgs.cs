namespace GarlaLio.Documents.Helpers.Freifragen
{
    using System;
    using System.Collections.Generic;

    using MinoTia;

    /// <summary>
    /// the visibility changed arguments
    /// </summary>
    public class FreifelderVisibilityChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreifelderVisibilityChangedEventArgs"/> class.
        /// </summary>
        /// <param name="newlyVisible">
        /// Klasse die visible wurde
        /// </param>
        /// <param name="newlyHidden">
        /// Klasse die nicht mehr visible wurde
        /// </param>
        /// <param name="visibleQuestions">
        /// all visible groupboxes
        /// </param>
        /// <param name="hiddenQuestions">
        /// all hidden Groupboxes
        /// </param>
        public FreifelderVisibilityChangedEventArgs(SynGroupBox newlyVisible, SynGroupBox newlyHidden,
            IList<SynGroupBox> visibleQuestions, IList<SynGroupBox> hiddenQuestions)
        {
            // Either newly changed box may be null when only one side of the visibility changed;
            // nothing here requires both.
            NewlyVisible = newlyVisible;
            NewlyHidden = newlyHidden;
            VisibleQuestions = visibleQuestions;
            // The lists are kept by reference, not copied, so later changes to the caller's lists
            // show through these properties, and null lists are passed on unchanged.
            HiddenQuestions = hiddenQuestions;
        }

        /// <summary>
        /// the visible groupboxes
        /// </summary>
        public SynGroupBox NewlyVisible { get; private set; }

        /// <summary>
        /// the hidden groupboxes
        /// </summary>
        public SynGroupBox NewlyHidden { get; private set; }

        /// <summary>
        /// Gets the visible questions.
        /// </summary>
        public IList<SynGroupBox> VisibleQuestions { get; private set; }

        /// <summary>
        /// Gets the hidden questions.
        /// </summary>
        public IList<SynGroupBox> HiddenQuestions { get; private set; }
    }
}
