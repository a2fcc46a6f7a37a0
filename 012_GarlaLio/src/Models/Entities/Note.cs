/*
 * Maps a row of the dbo.Notes table to LinqToDB through attributes. Each note belongs to one
 * WpDocumentValue, joined on WpDocumentValueId. It records a binary description, a status flag,
 * sender and recipient names, and creation, update and optional finish times.
 */
using System;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "Notes")]
    public class Note : Entity, ICreatedOn, IUpdatedOn
    {
        [PrimaryKey]
        [NotNull]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        /// <summary>
        /// The description is held as raw bytes, not as text, and may be null in the table.
        /// </summary>
        [Column][Nullable] public byte[] Description { get; set; } = default!;
        [Column][NotNull] public bool Status { get; set; }
        [Column][Nullable] public string FromPerson { get; set; } = default!;
        [Column][NotNull] public DateTime CreatedOn { get; set; } = default!;
        [Column][NotNull] public DateTime UpdatedOn { get; set; } = default!;
        [Column][NotNull] public Guid WpDocumentValueId { get; set; } = default!;
        [Column][Nullable] public string ToPerson { get; set; } = default!;
        /// <summary>
        /// A null FinishedAt means no finish time is recorded for the note.
        /// </summary>
        [Column][Nullable] public DateTime? FinishedAt { get; set; } = default!;

        /// <summary>
        /// LinqToDB resolves this navigation by matching WpDocumentValueId against
        /// WpDocumentValue.Id.
        /// </summary>
        [Association(ThisKey = nameof(WpDocumentValueId), OtherKey = nameof(WpDocumentValue.Id))]
        public WpDocumentValue WpDocumentValue { get; set; } = default!;
    }
}
