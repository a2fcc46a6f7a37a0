// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using LinqToDB.Mapping;
using ReportGenerator.Reports;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Members the statement view models (Reports/ReportViewModels, ReportGenerator/ReportViewModels) read on a
    /// document. No column holds them: the amounts are the document's value of the current year (CurrentYearValue),
    /// ParentId and PositionNo are the parent and position columns; everything else is a plain value nothing sets.
    /// </summary>
    public partial class WpDocument
    {
        /// <summary>The document's value (Wert im aktuellen Jahr).</summary>
        [NotColumn] public double? Value => CurrentYearValue;

        /// <summary>The document's amount (Wert im aktuellen Jahr).</summary>
        [NotColumn] public double? Amount => CurrentYearValue;

        /// <summary>The document's amount (Wert im aktuellen Jahr).</summary>
        [NotColumn] public double? Betrag => CurrentYearValue;

        [NotColumn] public Guid? ParentId => ParentWpDocumentId;

        [NotColumn] public int PositionNo => Position;

        [NotColumn] public double? Memo { get; set; }

        [NotColumn] public int Level { get; set; }

        [NotColumn] public int Year { get; set; }

        [NotColumn] public int SumType { get; set; }

        [NotColumn] public int Zorder { get; set; }

        [NotColumn] public WpDocument LinkedDocument { get; set; }

        [NotColumn] public string Position2 { get; set; }

        [NotColumn] public string Betreff { get; set; } = string.Empty;

        [NotColumn] public string BezugBnr { get; set; } = string.Empty;

        [NotColumn] public Guid? WpCommentId { get; set; }

        [NotColumn] public string Token { get; set; }

        [NotColumn] public bool IsMixedDocument { get; set; }

        [NotColumn] public int IdDocument { get; set; }

        [NotColumn] public PartEnum Part { get; set; }

        [NotColumn] public ReportCategoryCompleteEnum ReportCategoryId { get; set; }

        [NotColumn] public int PageNumber { get; set; }

        /// <summary>The document's characteristic; no document holds one in this build.</summary>
        public DolAmendment GetAuspraegung() => null;
    }

    /// <summary>A document characteristic as WpSoftDatabase.DolAmendments returns it; no table holds one in this build.</summary>
    public class DolAmendment
    {
        public Guid ID { get; set; }

        public DolAmendment GetAuspraegung() => null;
    }
}
