using LinqToDB.Mapping;
using System;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities {

    /// <summary>
    /// Database information object
    /// </summary>
    [LinqToDB.Mapping.Table( Schema = "dbo", Name = "DbInfos" )]
    public class DbInfo : Entity {

        /// <summary>
        /// This is separate from Id: Id is the key of this row, and DatabaseId is the identifier
        /// that belongs to the database itself.
        /// </summary>
        private Guid _databaseId;

        /// <summary>
        /// Public constructor
        /// </summary>
        public DbInfo() {

        }

        /// <summary>
        /// Id of this infomation object
        /// </summary>
        [PrimaryKey, NotNull]
        public override Guid Id {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        /// <summary>
        /// Id of the database
        /// </summary>
        [Column, NotNull]
        public Guid DatabaseId {
            get { return _databaseId; }
            set { SetProperty(ref _databaseId, value); }
        }
    }
}
