/*
 * Maps one row of the dbo.WpSettings table through LinqToDB: a named setting with a type and a
 * text value, tied to a domain kind and an optional domain ID, with creation and update times.
 * Every setter goes through SetProperty with the property's own name, so all columns are assigned
 * the same way.
 */
namespace GarlaLio.Models.Entities
{
    using LinqToDB.Mapping;
    using System;
    using GarlaLio.DataAccess.DataModels.Utils;

    [Table(Schema = "dbo", Name = "WpSettings")]
    public class WpSetting : Entity
    {
        [PrimaryKey]
        [NotNull]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value, nameof(Id));
        }

        /// <summary>
        /// Name is the only text column marked NotNull.
        /// </summary>
        [NotNull]
        [Column]
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value, nameof(Name));
        }
        private string _name;

        [Nullable]
        [Column]
        public string Type
        {
            get => _type;
            set => SetProperty(ref _type, value, nameof(Type));
        }
        private string _type;

        [Column]
        [Nullable]
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value, nameof(Value));
        }
        private string _value;

        [NotNull]
        [Column]
        public DomainType DomainType
        {
            get => _domainType;
            set => SetProperty(ref _domainType, value, nameof(DomainType));
        }
        private DomainType _domainType;

        /// <summary>
        /// DomainId is nullable while DomainType is NotNull, so a row can name a domain kind
        /// without pointing at one particular domain.
        /// </summary>
        [Column]
        [Nullable]
        public Guid? DomainId
        {
            get => _domainId;
            set => SetProperty(ref _domainId, value, nameof(DomainId));
        }
        private Guid? _domainId;

        /// <summary>
        /// Nothing in this class assigns CreatedOn or UpdatedOn, so callers must set both before
        /// saving.
        /// </summary>
        [Column]
        [NotNull]
        public DateTime CreatedOn
        {
            get => _createdOn;
            set => SetProperty(ref _createdOn, value, nameof(CreatedOn));
        }

        [Column]
        [NotNull]
        public DateTime UpdatedOn
        {
            get => _updatedOn;
            set => SetProperty(ref _updatedOn, value, nameof(UpdatedOn));
        }
    }
}
