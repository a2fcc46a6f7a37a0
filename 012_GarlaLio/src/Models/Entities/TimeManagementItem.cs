/*
 * Maps a database table row that records estimated and used hours for one team member, with
 * optional links to further rows by Guid. Each mapped property setter passes its own name to
 * SetProperty through a lambda. EstimatedHoursAsString is not mapped and gives a text view of
 * EstimatedHours for display and entry.
 */
using System;
using GarlaLio.DataAccess.DataModels.Utils;
using LinqToDB.Mapping;
// ReSharper disable NotAccessedField.Local

namespace GarlaLio.Models.Entities
{
    [Table("TimeManagementItems", Schema = "dbo")]
    public class TimeManagementItem : Entity
    {
        private double _estimatedHours;
        private double _usedHours;
        private Guid _pruefungsTeamMitgliedId;
        private Guid? _wpDefaultDocumentId;
        private Guid? _pruefungsTeamMitgliedArchivId;
        private Guid? _wpDocumentId;

        /// <summary>
        /// Form of SetProperty that names the property by an expression.
        /// </summary>
        private bool SetProperty<T>(ref T field, T value, System.Linq.Expressions.Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access such as () => UsedHours; any other
            // expression shape makes this cast throw.
            return SetProperty(ref field, value, ((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
        }

        public TimeManagementItem()
        {
            // Sets both hour values through their property setters, so each also passes through
            // SetProperty.
            EstimatedHours = 0.0;
            UsedHours = 0.0;
        }

        [PrimaryKey, NotNull]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value, () => Id);
        }
        [Column, NotNull]
        public double EstimatedHours
        {
            get => _estimatedHours;
            set => SetProperty(ref _estimatedHours, value, () => EstimatedHours);
        }
        [Column, NotNull]
        public double UsedHours
        {
            get => _usedHours;
            set => SetProperty(ref _usedHours, value, () => UsedHours);
        }
        [Column, NotNull]
        public Guid PruefungsTeamMitgliedId
        {
            get => _pruefungsTeamMitgliedId;
            set => SetProperty(ref _pruefungsTeamMitgliedId, value, () => PruefungsTeamMitgliedId);
        }
        [Column, Nullable]
        public Guid? WpDefaultDocumentId
        {
            get => _wpDefaultDocumentId;
            set => SetProperty(ref _wpDefaultDocumentId, value, () => WpDefaultDocumentId);
        }
        [Column, Nullable]
        public Guid? PruefungsTeamMitgliedArchivId
        {
            get => _pruefungsTeamMitgliedArchivId;
            set => SetProperty(ref _pruefungsTeamMitgliedArchivId, value, () => PruefungsTeamMitgliedArchivId);
        }
        [Column, Nullable]
        public Guid? WpDocumentId
        {
            get => _wpDocumentId;
            set => SetProperty(ref _wpDocumentId, value, () => WpDocumentId);
        }

        public string EstimatedHoursAsString
        {
            // Values whose magnitude is below WpSoftDatabase.TimeTolerance show as an empty
            // string; others use "#,0.0" with the current culture, so 1234.56 shows as "1,234.6"
            // under en-US.
            get => Math.Abs(EstimatedHours) < WpSoftDatabase.TimeTolerance ? string.Empty : $"{EstimatedHours:#,0.0}";
            // An empty string stores 0.0, which matches the getter's empty output for near-zero
            // values; other text goes to double.Parse with the current culture, so null throws
            // ArgumentNullException and whitespace or non-numeric text throws FormatException.
            set => EstimatedHours = string.Equals(value, string.Empty) ? 0.0 : double.Parse(value);
        }
    }
}
