/*
 * Maps one row of the dbo.Jahresabschluss table to an entity through LinqToDB attributes, with
 * each mapped property storing its value through the base class's SetProperty. The constructor
 * fills a set of in-memory, non-column properties, either with empty strings or with flags read
 * from appSettings. It reads the flags through the nested ApplicationHelper, and DefaultParameter
 * hands off to the same lookup. ActivePruefungsTeamMitglieder does not use a shared context: each
 * read opens its own database connection from the singleton's connection string and loads matching
 * team members into a new collection.
 */
using LinqToDB;
using LinqToDB.Expressions;
using LinqToDB.Mapping;
using LinqToDB.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using GarlaLio.DataAccess.DataModels.Utils;
using System.Collections.ObjectModel;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "Jahresabschluss")]
    public partial class Jahresabschluss : Entity
    {
        /// <summary>
        /// The four names and the two text fields start as empty strings, so they are never null on
        /// a new instance. The five flags each cost one appSettings lookup. A missing or empty
        /// entry yields false. An entry such as "True" yields true, while "1" or "yes" fails
        /// Boolean.Parse and throws FormatException out of this constructor.
        /// </summary>
        public Jahresabschluss()
        {
            this.Bearbeiter = string.Empty;
            this.Freigeber = string.Empty;
            this.Pruefer = string.Empty;
            this.Gehilfe = string.Empty;

            // Read through ApplicationHelper directly, while the four flags below use
            // DefaultParameter; both paths end in the same GetParam call, so the result is
            // identical.
            IsAktiengesellschaft = ApplicationHelper.GetParam<bool>(Enumeration.AppParam.Wpm_DefaultValueIsAktiengesellschaft);
            this.IsRestetableOffeneRechnungsabgrenzung = DefaultParameter.GetDefaultParameter<bool>(Enumeration.AppParam.Wpm_DefaultValueIsRestetableOffeneRechnungsabgrenzung);
            this.IsRestetableOffenerRueckstellungen = DefaultParameter.GetDefaultParameter<bool>(Enumeration.AppParam.Wpm_DefaultValueIsRestetableOffenerRueckstellungen);
            this.NichtIndividuellenBestandteileAberWichtig = DefaultParameter.GetDefaultParameter<bool>(Enumeration.AppParam.Wpm_DefaultValueNichtIndividuellenBestandteileAberWichtig);
            this.ProzentsatzWeitereTaetigkeitIn1Jahr = DefaultParameter.GetDefaultParameter<bool>(Enumeration.AppParam.Wpm_DefaultValueProzentsatzWeitereTaetigkeitIn1Jahr);
            this.SonstigeBesonderheiten = string.Empty;
            this.VerzichtBuchwertmethode = string.Empty;
        }

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// The property is named Id, but LinqToDB reads and writes it as the JahresabschlussId
        /// column and uses it as the primary key. It is also the key that
        /// ActivePruefungsTeamMitglieder filters team members on.
        /// </summary>
        [Column("JahresabschlussId"), PrimaryKey, NotNull]
        public override System.Guid Id
        {
            // The backing field _id comes from the Entity base class; only this mapping is
            // declared here.
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        private DateTime? stichtag;
        [Nullable, Column]
        public DateTime? Stichtag
        {
            get { return stichtag; }
            set { SetProperty(ref stichtag, value); }
        }

        private System.Guid mandantId;
        [Column, NotNull]
        public System.Guid MandantId
        {
            get { return mandantId; }
            set { SetProperty(ref mandantId, value); }
        }

        private double? fehlerRisikoGesamtU;
        [Column, Nullable]
        public double? FehlerRisikoGesamtU
        {
            get { return fehlerRisikoGesamtU; }
            set { SetProperty(ref fehlerRisikoGesamtU, value); }
        }

        private string fehlerRisikoKlasseGesamtU;
        [Column, Nullable]
        public string FehlerRisikoKlasseGesamtU
        {
            get { return fehlerRisikoKlasseGesamtU; }
            set { SetProperty(ref fehlerRisikoKlasseGesamtU, value); }
        }

        private string groessenKlasse;
        [Column, NotNull]
        public string GroessenKlasse
        {
            get { return groessenKlasse; }
            set { SetProperty(ref groessenKlasse, value); }
        }

        private string groessenKlasseGeprueftNach;
        [Column, NotNull]
        public string GroessenKlasseGeprueftNach
        {
            get { return groessenKlasseGeprueftNach; }
            set { SetProperty(ref groessenKlasseGeprueftNach, value); }
        }

        /// <summary>
        /// IsLocked, LockDate, LockComment and LockedBy are separate columns; setting one here does
        /// not touch the others.
        /// </summary>
        private bool isLocked;

        [Column, NotNull]
        public bool IsLocked
        {
            get { return isLocked; }
            set { SetProperty(ref isLocked, value); }
        }

        private DateTime? lockDate;

        [Nullable, Column]
        public DateTime? LockDate
        {
            get { return lockDate; }
            set { SetProperty(ref lockDate, value); }
        }

        private string lockComment;

        [Column, NotNull]
        public string LockComment
        {
            get { return lockComment; }
            set { SetProperty(ref lockComment, value); }
        }

        private string lockedBy;

        [Column, NotNull]
        public string LockedBy
        {
            get { return lockedBy; }
            set { SetProperty(ref lockedBy, value); }
        }
        private bool isUsedAsTemplate;

        [Column, NotNull]
        public bool IsUsedAsTemplate
        {
            get { return isUsedAsTemplate; }
            set { SetProperty(ref isUsedAsTemplate, value); }
        }

        private bool isDeleted;

        [Column, NotNull]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { SetProperty(ref isDeleted, value); }
        }

        /// <summary>
        /// Nullable bool columns keep three states, so null means the column holds NULL and must
        /// not be read as false.
        /// </summary>
        private bool? isQsUsed;

        [Column, Nullable]
        public bool? IsQsUsed
        {
            get { return isQsUsed; }
            set { SetProperty(ref isQsUsed, value); }
        }

        private bool? isUsedHourUsed;

        [Column, Nullable]
        public bool? IsUsedHourUsed
        {
            get { return isUsedHourUsed; }
            set { SetProperty(ref isUsedHourUsed, value); }
        }

        private bool? isAufsichtsratExisting;

        [Column, Nullable]
        public bool? IsAufsichtsratExisting
        {
            get { return isAufsichtsratExisting; }
            set { SetProperty(ref isAufsichtsratExisting, value); }
        }

        private bool? isPartOfConcern;

        [Column, Nullable]
        public bool? IsPartOfConcern
        {
            get { return isPartOfConcern; }
            set { SetProperty(ref isPartOfConcern, value); }
        }

        private bool isSecured;

        [Column, NotNull]
        public bool IsSecured
        {
            get { return isSecured; }
            set { SetProperty(ref isSecured, value); }
        }

        private DateTime? securedFromDate;

        [Column, Nullable]
        public DateTime? SecuredFromDate
        {
            get { return securedFromDate; }
            set { SetProperty(ref securedFromDate, value); }
        }

        /// <summary>
        /// IsFreezed, FreezedBy, FreezedDate and FreezedPassword, like the lock columns, are set
        /// independently of each other.
        /// </summary>
        private bool isFreezed;

        [Column, NotNull]
        public bool IsFreezed
        {
            get { return isFreezed; }
            set { SetProperty(ref isFreezed, value); }
        }

        private string freezedBy;

        [Column, NotNull]
        public string FreezedBy
        {
            get { return freezedBy; }
            set { SetProperty(ref freezedBy, value); }
        }

        private DateTime? freezedDate;

        [Column, Nullable]
        public DateTime? FreezedDate
        {
            get { return freezedDate; }
            set { SetProperty(ref freezedDate, value); }
        }

        private string freezedPassword;

        [Column, NotNull]
        public string FreezedPassword
        {
            get { return freezedPassword; }
            set { SetProperty(ref freezedPassword, value); }
        }

        private bool isFake;

        [Column, NotNull]
        public bool IsFake
        {
            get { return isFake; }
            set { SetProperty(ref isFake, value); }
        }

        /// <summary>
        /// Only the id of another Jahresabschluss is stored; nothing in this class loads that row.
        /// </summary>
        private Guid? previousJahresabschlussId;

        [Column, Nullable]
        public Guid? PreviousJahresabschlussId
        {
            get { return previousJahresabschlussId; }
            set { SetProperty(ref previousJahresabschlussId, value); }
        }

        private int? salutationType;

        [Column, Nullable]
        public int? SalutationType
        {
            get { return salutationType; }
            set { SetProperty(ref salutationType, value); }
        }

        private bool? isInitialImport;

        [Column, Nullable]
        public bool? IsInitialImport
        {
            get { return isInitialImport; }
            set { SetProperty(ref isInitialImport, value); }
        }

        private int? backupStatus;

        [Column, Nullable]
        public int? BackupStatus
        {
            get { return backupStatus; }
            set { SetProperty(ref backupStatus, value); }
        }

        private bool? isStartup;

        [Column, Nullable]
        public bool? IsStartup
        {
            get { return isStartup; }
            set { SetProperty(ref isStartup, value); }
        }

        /// <summary>
        /// Public constants are compiled into every assembly that references them, so changing a
        /// value means rebuilding those callers too.
        /// </summary>
        public const string DefaultPreviousYear = "Vorjahr";

        public const string DefaultPreviousYearShort = "Vj.";

        public const string DefaultStartup = "Eröffnungsbilanz";

        public const string DefaultStartupShort = "EB";

        private bool isZmPrevious;

        [Column, NotNull]
        public bool IsZmPrevious
        {
            get { return isZmPrevious; }
            set { SetProperty(ref isZmPrevious, value); }
        }

        private string contextId;

        [Column, Nullable]
        public string ContextId
        {
            get { return contextId; }
            set { SetProperty(ref contextId, value); }
        }

        private Guid originalJahresabschlussId;

        /// <summary>
        /// Unlike the mapped properties, this has no Column attribute and its setter assigns the
        /// field directly, bypassing SetProperty.
        /// </summary>
        public Guid OriginalJahresabschlussId
        {
            get { return originalJahresabschlussId; }
            set { originalJahresabschlussId = value; }
        }

        private bool? isConfirmed;

        private DateTime? reviewedDate;

        private string label;

        private string previousYearStartupLabel;

        private string previousYearShortLabel;

        private bool hasStartupYear;

        private string note;

        private bool? hasShortPreviousYear;

        private DateTime? markedDate;

        private DateTime createdDate;

        private bool isIndividualAuditReport;

        public FilteredEntityCollection<PruefungsTeamMitglied> ActivePruefungsTeamMitglieder
        {
            // Every read runs a new query, so two reads return separate collections and each
            // reflects the database at that moment.
            get
            {
                // The connection is disposed when the using block ends, so ToList must run inside
                // it; a deferred query would execute after disposal. The two Where clauses combine
                // as AND: the member must belong to this Id, not be archived, and be either an
                // auftragsbegleitender QS or a Mitunterzeichner.
                using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    return new FilteredEntityCollection<PruefungsTeamMitglied>(db.PruefungsTeamMitglieders
                                .Where(x => x.JahresabschlussId == this.Id && x.IsArchived == false)
                                .Where(x => x.IsAuftragsbegleitenderQS || x.IsMitunterzeichner)
                                .ToList()
                                );
            }
        }

        private ObservableCollection<PruefungsTeamMitglied> pruefungsTeamCache;
        private Mandant mandant;
        private Jahresabschluss previousJahresabschluss;
        private List<WpDocument> documentCache;

        // Values the constructor presets; held in memory only.
        [NotColumn] public string Bearbeiter { get; set; }
        [NotColumn] public string Freigeber { get; set; }
        [NotColumn] public string Pruefer { get; set; }
        [NotColumn] public string Gehilfe { get; set; }
        [NotColumn] public string SonstigeBesonderheiten { get; set; }
        [NotColumn] public string VerzichtBuchwertmethode { get; set; }
        /// <summary>
        /// These five flags hold whatever the constructor read from appSettings and can be
        /// overwritten afterwards; they are never reread.
        /// </summary>
        [NotColumn] public bool IsAktiengesellschaft { get; set; }
        [NotColumn] public bool IsRestetableOffeneRechnungsabgrenzung { get; set; }
        [NotColumn] public bool IsRestetableOffenerRueckstellungen { get; set; }
        [NotColumn] public bool NichtIndividuellenBestandteileAberWichtig { get; set; }
        [NotColumn] public bool ProzentsatzWeitereTaetigkeitIn1Jahr { get; set; }

        private static class Enumeration
        {
            /// <summary>
            /// Each member's name is used verbatim as the appSettings key, so renaming a member
            /// changes which entry is read.
            /// </summary>
            public enum AppParam
            {
                Wpm_DefaultValueIsAktiengesellschaft,
                Wpm_DefaultValueIsRestetableOffeneRechnungsabgrenzung,
                Wpm_DefaultValueIsRestetableOffenerRueckstellungen,
                Wpm_DefaultValueNichtIndividuellenBestandteileAberWichtig,
                Wpm_DefaultValueProzentsatzWeitereTaetigkeitIn1Jahr,
            }
        }

        /// <summary>
        /// Application parameters: the appSettings entry of the parameter's name, or the type's default
        /// when the configuration has none.
        /// </summary>
        private static class ApplicationHelper
        {
            /// <summary>
            /// Looks up the enum name as the key, and turns a present value into T using invariant
            /// culture. For example, "0.5" read as double gives 0.5 on any machine culture, whereas
            /// a value that cannot be converted throws instead of falling back.
            /// </summary>
            public static T GetParam<T>(Enumeration.AppParam param)
            {
                // The AppSettings indexer returns null for an absent key, which the check below
                // treats like an empty entry.
                var text = System.Configuration.ConfigurationManager.AppSettings[param.ToString()];
                // Null and "" both give default(T): false for bool and 0 for numbers.
                return string.IsNullOrEmpty(text) ? default(T) : (T)Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private static class DefaultParameter
        {
            /// <summary>
            /// Delegates with no extra logic, so lookup rules and failures are exactly those of
            /// ApplicationHelper.GetParam.
            /// </summary>
            public static T GetDefaultParameter<T>(Enumeration.AppParam param)
            {
                return ApplicationHelper.GetParam<T>(param);
            }
        }
    }
}
