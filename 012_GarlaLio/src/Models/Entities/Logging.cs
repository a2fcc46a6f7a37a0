using System;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// One row per action on a statement, recording who did it and when.
    /// </summary>
    [Table(Schema = "dbo", Name = "Loggings")]
    public class Logging : Entity, ICreatedOn
    {
        private string _description;
        private string _actionType;
        private Guid _jahresabschlussId;
        private string _userName;

        public Logging()
        {
            // A new row is not yet stored, so saving inserts it (as DocumentVersion); rows read from
            // the database are set Unchanged when they are loaded.
            EntityState = EntityState.New;
        }

        [PrimaryKey]
        [NotNull]
        public override Guid Id { get =>_id; set => SetProperty(ref _id, value);}

        [NotNull]
        [Column]
        public string Description { get=>_description; set => SetProperty(ref _description, value);}

        [NotNull]
        [Column]
        public string ActionType { get=>_actionType; set => SetProperty(ref _actionType, value);}

        /// <summary>
        /// Backed by the base field _createdOn so the ICreatedOn contract and this column share one
        /// value.
        /// </summary>
        [NotNull]
        [Column]
        public DateTime CreatedOn { get=>_createdOn; set => SetProperty(ref _createdOn, value);}

        [Column]
        [NotNull]
        public Guid JahresabschlussId { get=>_jahresabschlussId; set => SetProperty(ref _jahresabschlussId, value);}
        
        [Column]
        [NotNull]
        public string UserName { get=>_userName; set => SetProperty(ref _userName, value);}


        /// <summary>
        /// Joins this row's JahresabschlussId to the year-end's key (Id, column JahresabschlussId).
        /// The property is not a column, so it is only filled when a query asks for the
        /// association.
        /// </summary>
        [Association(ThisKey = "JahresabschlussId", OtherKey = "Id")]
        public Jahresabschluss Jahresabschluss { get; set; }
    }
}
