using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss
    {
        /// <summary>
        /// Chart of accounts and legal form a year-end created by the data transfer takes over from the source
        /// year-end (DatentransferWindow.Start_Click); no column holds them.
        /// </summary>
        [NotColumn] public string Kontenrahmen { get; set; }

        [NotColumn] public string Rechtsform { get; set; }

        /// <summary>
        /// The id the data transfer clones a year-end's documents under (DatentransferWindow.Start_Click): a stored
        /// year-end's own id; a year-end without an id has none.
        /// </summary>
        [NotColumn] public Guid? DocumentSessionId => Id == Guid.Empty ? (Guid?)null : Id;
    }
}
