using LinqToDB.Mapping;
using System;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities {



    /// <summary>
    /// Represents the dbversion of the database
    /// </summary>
    [LinqToDB.Mapping.Table( Schema = "dbo", Name = "DBVersion" )]
    public class DBVersion {

        private long _Version;

        public DBVersion() {

        }

        /// <summary>
        /// Version number
        /// </summary>
        [PrimaryKey, NotNull]
        public long Version {
            get { return _Version; }
            set { _Version = value; }
        }
    }
}
