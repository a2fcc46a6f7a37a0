/*
 * Maps rows that store the ordinal Position of an item, named by its ItemId string, within the
 * document given by WpDocumentId and an optional ContextId.
 */
#nullable enable
using LinqToDB;
using LinqToDB.Mapping;
using System;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// The table name is given explicitly because it is plural. Without it, LINQ to DB would use
    /// the class name MoveableItemInfo.
    /// </summary>
    [Table(Schema = "dbo", Name = "MoveableItemInfos")]
    public class MoveableItemInfo : Entity
    {
        #region Projection class

        #endregion

        #region Construction

        /// <summary/>
        public MoveableItemInfo()
        {
        }

        #endregion

        #region Properties

        /// <summary/>
        [PrimaryKey, NotNull]
        public override Guid Id
        {
            get { return _id; }
            // Id is this table's primary key and is assigned through the base SetProperty, the
            // same way the Mandant key is.
            set { SetProperty(ref _id, value); }
        }

        /// <summary/>
        [NotNull, Column]
        public Guid WpDocumentId { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string ContextId { get; set; }

        /// <summary/>
        [NotNull, Column]
        public string ItemId { get; set; }

        /// <summary/>
        [NotNull, Column]
        public int Position { get; set; }
        #endregion
    }
}
