// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using GarlaLio.Models.Entities;

namespace ReportGenerator.ReportModels
{
    /// <summary>
    /// Members of a report row the statement view models read and set (grouping flags, page order, formula). The
    /// document of the row is WpDocument/DocumentId; the rest are plain values nothing else sets.
    /// </summary>
    public partial class ReportItem
    {
        /// <summary>The token a row keeps when its page order is not known.</summary>
        public static string PageToken { get; } = string.Empty;

        public bool IsMainGroup { get; set; }

        public bool IsCaption { get; set; }

        public bool IsTextOnly { get; set; }

        public bool IsSuchergebnisRoot { get; set; }

        public bool IsCalculationParent { get; set; }

        public bool IsBold { get; set; }

        /// <summary>The row has no text.</summary>
        public bool WithEmptyLabel => string.IsNullOrEmpty(Name);

        public string Formula { get; set; }

        public int LevelOrder { get; set; }

        public int LabelLevel { get; set; }

        public int Index { get; set; }

        public Guid? DocumentId { get; set; }

        public Guid? CommentId { get; set; }

        /// <summary>Id of the row's document.</summary>
        public Guid? WpDocId => DocumentId;

        /// <summary>The row's document.</summary>
        public WpDocument CurrentWpDocument => WpDocument;

        public int OrderIndex { get; set; }

        public bool IsUnknownOrder { get; set; }

        public bool IsWrongOrder { get; set; }

        public bool IsDuplicatedOrder { get; set; }

        public bool IsOrderRedundant { get; set; }

        public bool IsMatching { get; set; }

        public int PageNumber { get; set; }

        public int ActualPage { get; set; }

        public FileDuplicationType CurrentDuplicateFileState { get; set; }
    }

    public enum FileDuplicationType
    {
        None,
        MixedPart
    }
}
