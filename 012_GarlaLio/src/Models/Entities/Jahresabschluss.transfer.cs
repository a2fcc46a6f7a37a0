using System;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Year-end kinds the data transfer tells apart (DbTransferInfo); no column holds the kind.
    /// </summary>
    public enum JahresabschlussTypen
    {
        Undefined,
        CA
    }

    public partial class Jahresabschluss
    {
        /// <summary>
        /// Licence name the data transfer compares with JAP_LIZENZNAME_ZWP_COMPACT (DbTransferInfo); no column holds
        /// it and nothing sets it, so it stays null.
        /// </summary>
        public const string JAP_LIZENZNAME_ZWP_COMPACT = nameof(JAP_LIZENZNAME_ZWP_COMPACT);

        [NotColumn] public string LizenzName { get; set; }

        [NotColumn] public JahresabschlussTypen JahresabschlussTyp { get; set; }

        /// <summary>
        /// Firm reference of the year-end and the firm's id (DbTransferInfo fills the first from the second); no
        /// column holds them.
        /// </summary>
        [NotColumn] public Guid IdKanzlei { get; set; }

        [NotColumn] public Guid KanzleiGuid { get; set; }
    }
}
