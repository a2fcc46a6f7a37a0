using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class PruefungsTeamMitglied
    {
        /// <summary>
        /// The default document a member was entered on, as the migration that adds IsBefangen
        /// names it; this model keeps members per year-end, so no column backs it and nothing sets it.
        /// </summary>
        [NotColumn]
        public Guid? WpDefaultDocumentGuid { get; set; }
    }
}
