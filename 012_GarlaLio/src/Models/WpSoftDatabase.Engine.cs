// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using GarlaLio.Models.Entities;

namespace GarlaLio.Models
{
    public partial class WpSoftDatabase
    {
        /// <summary>The document characteristics; no table holds them in this build.</summary>
        public DolAmendmentSet DolAmendments { get; } = new DolAmendmentSet();

        /// <summary>Saves the document (WpSoftDatabase.Save).</summary>
        public void SaveWpDocument(WpDocument document) => Save(document);
    }

    public class DolAmendmentSet
    {
        public DolAmendment Find(Guid id) => null;
    }
}
