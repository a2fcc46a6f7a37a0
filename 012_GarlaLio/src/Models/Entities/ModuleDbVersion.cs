/*
 * Maps one row per module holding that module's version number as a long. The inherited Id is
 * marked NotColumn and no member carries a PrimaryKey attribute, so only Module and Version are
 * read and written.
 */
#nullable enable
using LinqToDB;
using LinqToDB.Mapping;
using System;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo")]
    public class ModuleDbVersion : Entity
    {
        #region Projection class

        #endregion

        #region Construction

        /// <summary/>
        public ModuleDbVersion()
        {
        }

        #endregion

        #region Properties

        /// <summary/>
        [NotColumn]
        public override Guid Id { get; set; }

        /// <summary/>
        [Column, NotNull]
        public long Version { get; set; }

        /// <summary/>
        [Column, NotNull]
        public string Module { get; set; }
        #endregion
    }
}
