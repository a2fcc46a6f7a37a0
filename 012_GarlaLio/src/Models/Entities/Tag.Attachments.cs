using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class Tag
    {
        /// <summary>
        /// The attachments this keyword is given to, through the Tag2Attachments rows; filled
        /// only when a query loads the association (LoadWith).
        /// </summary>
        [Association(QueryExpressionMethod = nameof(AttachmentsQuery))]
        public List<Attachment> Attachments { get; set; }

        private static Expression<Func<Tag, IDataContext, IQueryable<Attachment>>> AttachmentsQuery()
        {
            return (tag, db) => db.GetTable<Tag2Attachment>().Where(x => x.TagId == tag.Id)
                .SelectMany(x => db.GetTable<Attachment>().Where(a => a.Id == x.AttachmentId));
        }
    }
}
