// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.ReportModels;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel
    {
        /// <summary>The rows of the report (RenumberReport walks them).</summary>
        protected List<ReportItem> _reportViewInstance => Report.ReportItems;

        protected bool IsMixedDocumentInstance { get; set; }

        /// <summary>The documents of the year from the program's database.</summary>
        protected List<WpDocument> LoadCurrentWpDocuments()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                return db.WpDocuments.Where(d => d.JahresabschlussId == Jahresabschluss.Id).ToList();
            }
        }

        /// <summary>Sum of the current-year and previous-year values of the rows, sum rows left out.</summary>
        protected static double[] SumValues(IEnumerable<ReportItem> items)
        {
            var rows = (items ?? Enumerable.Empty<ReportItem>()).Where(item => item != null && !item.IsSum).ToList();
            return new double[] { rows.Sum(item => item.CurrentYearValue ?? 0.0), rows.Sum(item => item.PreviousYearValue ?? 0.0) };
        }

        protected WpSoftDatabase GetDbSession() => new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);

        /// <summary>The page number of a row; the page rules are not part of this build.</summary>
        protected int GetPageNumber(int orderIndex, int count, ReportItem item) => 0;

        /// <summary>The page token of a row; the page rules are not part of this build, so the stored token stays.</summary>
        protected string GetPageToken(int orderIndex, List<int> checkPages, ReportItem item) => string.Empty;

        /// <summary>The row for a "davon" note of a document; the note rules are not part of this build.</summary>
        protected ReportItem CreateReportItemFromDocument(WpDocument relatedDocument, WpDocument document) => null;

        /// <summary>The id of a document, compared with a Guid.</summary>
        protected sealed class Lid_Document
        {
            private readonly Guid id;

            private Lid_Document(Guid id)
            {
                this.id = id;
            }

            public static explicit operator Lid_Document(WpDocument document) => document == null ? null : new Lid_Document(document.Id);

            public static bool operator ==(Lid_Document document, Guid id) => document is not null && document.id == id;

            public static bool operator !=(Lid_Document document, Guid id) => !(document == id);

            public override bool Equals(object obj) => obj is Lid_Document other && other.id == id;

            public override int GetHashCode() => id.GetHashCode();
        }
    }
}
