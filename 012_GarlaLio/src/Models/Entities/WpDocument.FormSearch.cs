using System;
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDocument
    {
        /// <summary>
        /// The root element name of the document's form (e.g. "vertmphvbb.WPVM") that
        /// VorabdurchfuehrungMPHPage looks for among the loaded documents of the year; no column
        /// holds it and nothing sets it.
        /// </summary>
        [NotColumn] public string RootElementName { get; set; }

        /// <summary>
        /// Deleted flag VorabdurchfuehrungMPHPage filters the year's documents by in its query; no
        /// column holds it and nothing sets it, so no document counts as deleted (also in SQL).
        /// </summary>
        [ExpressionMethod(nameof(IsDeletedExpression))]
        public bool IsDeleted => false;

        private static Expression<Func<WpDocument, bool>> IsDeletedExpression() => d => false;
    }
}
