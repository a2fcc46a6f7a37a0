/*
 * Maps a member of an audit team, stored in dbo.PruefungsTeamMitglieder, to LinqToDB. Each mapped
 * property writes its backing field through SetProperty from the Entity base. A set of independent
 * boolean flags marks the member's roles. Computed properties that are not stored turn these flags
 * into a sort weight, group checks and a validity check. The validity check pairs core-team
 * membership with a name check.
 */
using System;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "PruefungsTeamMitglieder")]
    public class PruefungsTeamMitglied : Entity
    {
        private string _nachname;
        private string _vorname;
        private Guid _jahresabschlussId;
        private bool _isAssistent;
        private bool _isPruefer;
        private bool _isPruefungsleiter;
        private bool _isVerantwortlicherWp;
        private bool _isBerichtskritiker;
        private bool _isQualitaetssicherer;
        private bool _isArchived;
        private bool _isAuftragsbegleitenderQS;
        private bool _isMitunterzeichner;
        private bool _isBefangen;
        private string _contextId;
        /// <summary>
        /// Not mapped to any column, so this value exists only in memory and is lost on a round
        /// trip through the database.
        /// </summary>
        [NotColumn]
        public Guid OriginalPruefungsTeamMitgliedId { get; set; } = default!;

        public PruefungsTeamMitglied()
        {
        }

        /// <summary>
        /// Copies only the names and the ten role flags. Id, JahresabschlussId, ContextId and
        /// OriginalPruefungsTeamMitgliedId are not copied and keep whatever the parameterless
        /// constructor leaves them.
        /// </summary>
        public PruefungsTeamMitglied(PruefungsTeamMitglied member) : this()
        {
            Nachname = member.Nachname;
            Vorname = member.Vorname;
            IsPruefungsleiter = member.IsPruefungsleiter;
            IsPruefer = member.IsPruefer;
            IsVerantwortlicherWp = member.IsVerantwortlicherWp;
            IsAuftragsbegleitenderQS = member.IsAuftragsbegleitenderQS;
            IsAssistent = member.IsAssistent;
            IsQualitaetssicherer = member.IsQualitaetssicherer;
            IsMitunterzeichner = member.IsMitunterzeichner;
            IsBerichtskritiker = member.IsBerichtskritiker;
            IsBefangen = member.IsBefangen;
            IsArchived = member.IsArchived;
        }

        /// <summary>
        /// The key property is named Id, but it is stored in the column PruefungsTeamMitgliedId.
        /// </summary>
        [Column(Name = "PruefungsTeamMitgliedId")]
        [PrimaryKey]
        [NotNull]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        [Column][Nullable] public string Nachname
        {
            get => _nachname;
            set => SetProperty(ref _nachname, value);
        }

        [Column][Nullable] public string Vorname
        {
            get => _vorname;
            set => SetProperty(ref _vorname, value);
        }

        [Column][NotNull] public Guid JahresabschlussId
        {
            get => _jahresabschlussId;
            set => SetProperty(ref _jahresabschlussId, value);
        }

        [Column][NotNull] public bool IsAssistent
        {
            get => _isAssistent;
            set => SetProperty(ref _isAssistent, value);
        }

        [Column][NotNull] public bool IsPruefer
        {
            get => _isPruefer;
            set => SetProperty(ref _isPruefer, value);
        }

        [Column][NotNull] public bool IsPruefungsleiter
        {
            get => _isPruefungsleiter;
            set => SetProperty(ref _isPruefungsleiter, value);
        }

        [Column][NotNull] public bool IsVerantwortlicherWp
        {
            get => _isVerantwortlicherWp;
            set => SetProperty(ref _isVerantwortlicherWp, value);
        }

        [Column][NotNull] public bool IsBerichtskritiker
        {
            get => _isBerichtskritiker;
            set => SetProperty(ref _isBerichtskritiker, value);
        }

        [Column][NotNull] public bool IsQualitaetssicherer
        {
            get => _isQualitaetssicherer;
            set => SetProperty(ref _isQualitaetssicherer, value);
        }

        [Column][NotNull] public bool IsArchived
        {
            get => _isArchived;
            set => SetProperty(ref _isArchived, value);
        }

        [Column][NotNull] public bool IsAuftragsbegleitenderQS
        {
            get => _isAuftragsbegleitenderQS;
            set => SetProperty(ref _isAuftragsbegleitenderQS, value);
        }

        [Column][NotNull] public bool IsMitunterzeichner
        {
            get => _isMitunterzeichner;
            set => SetProperty(ref _isMitunterzeichner, value);
        }

        [Column][NotNull] public bool IsBefangen
        {
            get => _isBefangen;
            set => SetProperty(ref _isBefangen, value);
        }

        [Column][Nullable] public string ContextId
        {
            get => _contextId;
            set => SetProperty(ref _contextId, value);
        }

        /// <summary>
        /// A null name part becomes empty in the interpolation, so a missing Vorname gives a
        /// leading space, as in " Meier".
        /// </summary>
        public string VornameNachname => $"{Vorname} {Nachname}";

        public string NachnameVorname => $"{Nachname} {Vorname}";

        /// <summary>
        /// Adds a fixed weight for each role flag that is set, so several roles add up. IsPruefer
        /// plus IsPruefungsleiter gives 20 + 30 = 50, the same as IsAuftragsbegleitenderQS alone.
        /// All seven weighted roles together give 280. IsArchived, IsMitunterzeichner and
        /// IsBefangen add nothing.
        /// </summary>
        public int Position
        {
            get
            {
                var result = 0;

                if (IsAssistent)
                    result += 10;

                if (IsPruefer)
                    result += 20;

                if (IsPruefungsleiter)
                    result += 30;

                if (IsVerantwortlicherWp)
                    result += 40;

                if (IsAuftragsbegleitenderQS)
                    result += 50;

                if (IsQualitaetssicherer)
                    result += 60;

                if (IsBerichtskritiker)
                    result += 70;

                return result;
            }
        }

        /// <summary>
        /// Only these five flags count as core roles. Berichtskritiker and AuftragsbegleitenderQS
        /// are checked separately in BelongsToAdditionalPruefungsTeam.
        /// </summary>
        public bool BelongsToCorePruefungsTeam => IsAssistent || IsPruefer || IsPruefungsleiter
           || IsQualitaetssicherer || IsVerantwortlicherWp;

        public bool BelongsToAdditionalPruefungsTeam => IsBerichtskritiker || IsAuftragsbegleitenderQS;

        /// <summary>
        /// True from either of these two flags alone, whatever the other role flags are.
        /// </summary>
        public bool HasRole => IsArchived || IsMitunterzeichner;

        /// <summary>
        /// Only a core-team member can be valid. A member whose only role is Berichtskritiker gives
        /// false even when both names are filled in.
        /// </summary>
        public bool IsPruefungsTeamMitgliedValid
        {
            get
            {
                if (BelongsToCorePruefungsTeam)
                    return HasValidName;

                return false;
            }
        }

        /// <summary>
        /// A null or empty name counts as missing; a whitespace name still counts as set.
        /// Gives false only when both names are missing.
        /// </summary>
        public bool HasValidName => !string.IsNullOrEmpty(Nachname) || !string.IsNullOrEmpty(Vorname);

        /// <summary>
        /// This is a fixed German user message, shared by all instances through the static
        /// property.
        /// </summary>
        public static string InvalidMessage => "Bitte geben Sie für mindestens eine verantwortliche Rollen einen gültigen Namen ein.";
    }
}
