/*
 * Maps one row of the dbo.Tag2Attachments table, which pairs a tag id with an attachment id; every
 * setter goes through SetProperty from Entity.
 */
using LinqToDB.Mapping;
using System;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema ="dbo", Name = "Tag2Attachments")]
    public class Tag2Attachment : Entity
    {   
        #region fields

        private Guid _tagId;
        private Guid _attachmentId;

        #endregion

        #region constructors
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [PrimaryKey, NotNull] public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

        /// <summary>
        /// Both ids are Guid value types, so an unassigned link holds Guid.Empty rather than null.
        /// </summary>
        [Column][NotNull] public Guid TagId { get => _tagId; set => SetProperty(ref _tagId, value); }

        [Column][NotNull] public Guid AttachmentId { get => _attachmentId; set => SetProperty(ref _attachmentId, value); }

        #endregion

        #region methodes
        #endregion
    }
}
