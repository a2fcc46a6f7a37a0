/*
 * Holds attachment bytes in two forms: a plain pair of attachment id and data, and an entity
 * mapped to dbo.AttachmentsData whose key is stored in the AttachmentId column.
 */
using System;
using GarlaLio.DataAccess.DataModels.Utils;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public class AttachmentData
    {
        public AttachmentData()
        {
        }

        public Guid AttachmentId { get; set; }

        public byte[] Data { get; set; }
    }

    [Table("AttachmentsData", Schema = "dbo")]
    public class AttachmentsData : Entity
    {
        private byte[] _data;

        public AttachmentsData()
        {
        }

        /// <summary>
        /// The inherited Id is mapped to the AttachmentId column. For a given attachment, this
        /// row's key matches the Attachment entity's Id.
        /// </summary>
        [PrimaryKey, NotNull, Column(Name = "AttachmentId")]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value, nameof(Id));
        }

        [NotNull, Column]
        public byte[] Data
        {
            get => _data;
            set => SetProperty(ref _data, value, nameof(Data));
        }
    }
}
