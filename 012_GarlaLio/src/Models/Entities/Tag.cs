using System;

using LinqToDB;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Tag eines Jahresabschlusses.
    /// </summary>
    [Table(Schema ="dbo", Name = "Tags")]
    public partial class Tag : Entity
    {

        #region fields

        /// <summary>
        /// Stored in a NotNull column, so a tag must get a title before it is written.
        /// </summary>
        private string _title;
        private Guid _jahresabschlussId;

        #endregion

        #region constructors

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [PrimaryKey, NotNull] public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

        /// <summary>
        /// Gets or sets the Title, a <see cref="string"/> that represents the Title.
        /// </summary>
        [Column][NotNull] public string Title { get => _title; set => SetProperty(ref _title, value); }

        /// <summary>
        /// Id of the owning record. Being a Guid, an unset value is stored as Guid.Empty rather
        /// than null.
        /// </summary>
        [Column][NotNull] public Guid JahresabschlussId { get => _jahresabschlussId; set => SetProperty(ref _jahresabschlussId, value); }

        #endregion

        #region methodes
        #endregion
    }
}
