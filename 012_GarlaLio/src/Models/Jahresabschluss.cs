using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;
using log4net;
using System.CodeDom.Compiler;

namespace GarlaLio.Models
{
	/// <summary>
	/// This class is a <see cref="Mindscape.LightSpeed.Entity{T}"/>, which is a type of persistent object.
	/// </summary>
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	[Serializable, Table("Jahresabschluss", IdColumnName = "JahresabschlussId"), DataObject]
	public partial class Jahresabschluss : Entity<System.Guid>
	{
		#region Field name string constants
		
		public const string StichtagField = "Stichtag";
		public const string FehlerRisikoGesamtUField = "FehlerRisikoGesamtU";
		public const string FehlerRisikoKlasseGesamtUField = "FehlerRisikoKlasseGesamtU";
		public const string GroessenKlasseField = "GroessenKlasse";
		public const string GroessenKlasseGeprueftNachField = "GroessenKlasseGeprueftNach";
		public const string IsLockedField = "IsLocked";
		public const string LockDateField = "LockDate";
		public const string LockCommentField = "LockComment";
		public const string LockedByField = "LockedBy";
		public const string IsUsedAsTemplateField = "IsUsedAsTemplate";
		public const string IsDeletedField = "IsDeleted";
		public const string IsQsUsedField = "IsQsUsed";
		public const string IsUsedHourUsedField = "IsUsedHourUsed";
		public const string IsAufsichtsratExistingField = "IsAufsichtsratExisting";
		public const string IsPartOfConcernField = "IsPartOfConcern";
		public const string IsSecuredField = "IsSecured";
		public const string SecuredFromDateField = "SecuredFromDate";
		public const string IsFreezedField = "IsFreezed";
		public const string FreezedByField = "FreezedBy";
		public const string FreezedDateField = "FreezedDate";
		public const string FreezedPasswordField = "FreezedPassword";
		public const string IsFakeField = "IsFake";
		public const string SalutationTypeField = "SalutationType";
		public const string IsInitialImportField = "IsInitialImport";
		public const string BackupStatusField = "BackupStatus";
		public const string IsStartupField = "IsStartup";
		public const string IsZmPreviousField = "IsZmPrevious";
		public const string MandantIdField = "MandantId";
		public const string PreviousJahresabschlussIdField = "PreviousJahresabschlussId";

		#endregion
		#region Private fields

		private static readonly new ILog Logger = LogManager.GetLogger(typeof(Jahresabschluss));
		
		private System.DateTime? _stichtag;
		private System.Double? _fehlerRisikoGesamtU;
		private System.String _fehlerRisikoKlasseGesamtU;
		[ValidateLength(0, 10)]
		private System.String _groessenKlasse;
		[ValidateLength(0, 10)]
		private System.String _groessenKlasseGeprueftNach;
		private System.Boolean _isLocked;
		private System.DateTime? _lockDate;
		[ValidateLength(0, 250)]
		private System.String _lockComment;
		[ValidateLength(0, 250)]
		private System.String _lockedBy;
		private System.Boolean _isUsedAsTemplate;
		private System.Boolean _isDeleted;
		private System.Boolean? _isQsUsed;
		private System.Boolean? _isUsedHourUsed;
		private System.Boolean? _isAufsichtsratExisting;
		private System.Boolean? _isPartOfConcern;
		private System.Boolean _isSecured;
		private System.DateTime? _securedFromDate;
		private System.Boolean _isFreezed;
		[ValidateLength(0, 250)]
		private System.String _freezedBy;
		private System.DateTime? _freezedDate;
		[ValidateLength(0, 25)]
		private System.String _freezedPassword;
		private System.Boolean _isFake;
		private System.Int32? _salutationType;
		private System.Boolean? _isInitialImport;
		[ValueField]
		private BackupStatus? _backupStatus;
		private System.Boolean? _isStartup;
		private System.Boolean _isZmPrevious;
		[Dependent(ValidatePresence=false)]
		private System.Guid _mandantId;
		private System.Guid? _previousJahresabschlussId;

		#endregion
		#region Default constructor
		
		/// <summary>
		/// This constructor sets default values at initialization.
		/// </summary>
		public Jahresabschluss() 
		{
			_groessenKlasse = string.Empty;
			_groessenKlasseGeprueftNach = string.Empty;
			_lockComment = string.Empty;
			_lockedBy = string.Empty;
			_isQsUsed = false;
			_isUsedHourUsed = false;
			_isAufsichtsratExisting = false;
			_isPartOfConcern = false;
			_freezedBy = string.Empty;
			_freezedPassword = string.Empty;
		}
		
		#endregion
		#region Associations
		
		[EagerLoad, ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<PruefungsTeamMitglied> _pruefungsTeamMitglieder = new EntityCollection<PruefungsTeamMitglied>();
		
		/// <summary>
		/// This is the associated collection of PruefungsTeamMitglied objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<PruefungsTeamMitglied> PruefungsTeamMitglieder
		{
			get { return Get<PruefungsTeamMitglied>(_pruefungsTeamMitglieder); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<AnsprechpartnerMitglied> _ansprechpartnerMitglieder = new EntityCollection<AnsprechpartnerMitglied>();
		
		/// <summary>
		/// This is the associated collection of AnsprechpartnerMitglied objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<AnsprechpartnerMitglied> AnsprechpartnerMitglieder
		{
			get { return Get<AnsprechpartnerMitglied>(_ansprechpartnerMitglieder); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<WpDocument> _wpDocuments = new EntityCollection<WpDocument>();
		
		/// <summary>
		/// This is the associated collection of WpDocument objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<WpDocument> WpDocuments
		{
			get { return Get<WpDocument>(_wpDocuments); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<WpFormalfeld> _wpFormalfelder = new EntityCollection<WpFormalfeld>();
		
		/// <summary>
		/// This is the associated collection of WpFormalfeld objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<WpFormalfeld> WpFormalfelder
		{
			get { return Get<WpFormalfeld>(_wpFormalfelder); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<WpFolder> _wpFolders = new EntityCollection<WpFolder>();
		
		/// <summary>
		/// This is the associated collection of WpFolder objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<WpFolder> WpFolders
		{
			get { return Get<WpFolder>(_wpFolders); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<JapAttachment> _japAttachments = new EntityCollection<JapAttachment>();
		
		/// <summary>
		/// This is the associated collection of JapAttachment objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<JapAttachment> JapAttachments
		{
			get { return Get<JapAttachment>(_japAttachments); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<AuditStrategyItem> _auditStrategyItems = new EntityCollection<AuditStrategyItem>();
		
		/// <summary>
		/// This is the associated collection of AuditStrategyItem objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<AuditStrategyItem> AuditStrategyItems
		{
			get { return Get<AuditStrategyItem>(_auditStrategyItems); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<Account> _accounts = new EntityCollection<Account>();
		
		/// <summary>
		/// This is the associated collection of Account objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<Account> Accounts
		{
			get { return Get<Account>(_accounts); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<Logging> _loggings = new EntityCollection<Logging>();
		
		/// <summary>
		/// This is the associated collection of Logging objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<Logging> Loggings
		{
			get { return Get<Logging>(_loggings); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<CalculatedValue> _calculatedValues = new EntityCollection<CalculatedValue>();
		
		/// <summary>
		/// This is the associated collection of CalculatedValue objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<CalculatedValue> CalculatedValues
		{
			get { return Get<CalculatedValue>(_calculatedValues); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityCollection<DocumentVersion> _documentVersions = new EntityCollection<DocumentVersion>();
		
		/// <summary>
		/// This is the associated collection of DocumentVersion objects.
		/// </summary>
		[DebuggerNonUserCode()]
		public EntityCollection<DocumentVersion> DocumentVersions
		{
			get { return Get<DocumentVersion>(_documentVersions); }
		}
		[ReverseAssociation("Jahresabschluesse")]
		private readonly EntityHolder<Mandant> _mandant = new EntityHolder<Mandant>();
		
		[DebuggerNonUserCode()]
		public Mandant Mandant
		{
			get { return Get<Mandant>(_mandant); }
			set { Set<Mandant>(_mandant, value); }
		}
		[ReverseAssociation("SourceJahresabschluss")]
		private readonly EntityHolder<Jahresabschluss> _previousJahresabschluss = new EntityHolder<Jahresabschluss>();
		
		[DebuggerNonUserCode()]
		public Jahresabschluss PreviousJahresabschluss
		{
			get { return Get<Jahresabschluss>(_previousJahresabschluss); }
			set { Set<Jahresabschluss>(_previousJahresabschluss, value); }
		}
		[ReverseAssociation("PreviousJahresabschluss")]
		private readonly EntityHolder<Jahresabschluss> _sourceJahresabschluss = new EntityHolder<Jahresabschluss>();
		
		[DebuggerNonUserCode()]
		public Jahresabschluss SourceJahresabschluss
		{
			get { return Get<Jahresabschluss>(_sourceJahresabschluss); }
			set { Set<Jahresabschluss>(_sourceJahresabschluss, value); }
		}
		[ReverseAssociation("Jahresabschluss")]
		private readonly EntityHolder<LastOpenedJahresabschluss> _lastOpenedJahresabschluss = new EntityHolder<LastOpenedJahresabschluss>();
		
		[DebuggerNonUserCode()]
		public LastOpenedJahresabschluss LastOpenedJahresabschluss
		{
			get { return Get<LastOpenedJahresabschluss>(_lastOpenedJahresabschluss); }
			set { Set<LastOpenedJahresabschluss>(_lastOpenedJahresabschluss, value); }
		}
		#endregion
		#region Public Properties
		
		[DebuggerNonUserCode()]
		public System.DateTime? Stichtag
		{
			get { return Get(ref _stichtag, "Stichtag"); }
			set { Set(ref _stichtag, value, "Stichtag"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Double? FehlerRisikoGesamtU
		{
			get { return Get(ref _fehlerRisikoGesamtU, "FehlerRisikoGesamtU"); }
			set { Set(ref _fehlerRisikoGesamtU, value, "FehlerRisikoGesamtU"); }
		}
		
		[DebuggerNonUserCode()]
		public System.String FehlerRisikoKlasseGesamtU
		{
			get { return Get(ref _fehlerRisikoKlasseGesamtU, "FehlerRisikoKlasseGesamtU"); }
			set { Set(ref _fehlerRisikoKlasseGesamtU, value, "FehlerRisikoKlasseGesamtU"); }
		}
		
		[DebuggerNonUserCode()]
		public System.String GroessenKlasse
		{
			get { return Get(ref _groessenKlasse, "GroessenKlasse"); }
			set { Set(ref _groessenKlasse, value, "GroessenKlasse"); }
		}
		
		[DebuggerNonUserCode()]
		public System.String GroessenKlasseGeprueftNach
		{
			get { return Get(ref _groessenKlasseGeprueftNach, "GroessenKlasseGeprueftNach"); }
			set { Set(ref _groessenKlasseGeprueftNach, value, "GroessenKlasseGeprueftNach"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean IsLocked
		{
			get { return Get(ref _isLocked, "IsLocked"); }
			set { Set(ref _isLocked, value, "IsLocked"); }
		}
		
		[DebuggerNonUserCode()]
		public System.DateTime? LockDate
		{
			get { return Get(ref _lockDate, "LockDate"); }
			set { Set(ref _lockDate, value, "LockDate"); }
		}
		
		[DebuggerNonUserCode()]
		public System.String LockComment
		{
			get { return Get(ref _lockComment, "LockComment"); }
			set { Set(ref _lockComment, value, "LockComment"); }
		}
		
		[DebuggerNonUserCode()]
		public System.String LockedBy
		{
			get { return Get(ref _lockedBy, "LockedBy"); }
			set { Set(ref _lockedBy, value, "LockedBy"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean IsUsedAsTemplate
		{
			get { return Get(ref _isUsedAsTemplate, "IsUsedAsTemplate"); }
			set { Set(ref _isUsedAsTemplate, value, "IsUsedAsTemplate"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean IsDeleted
		{
			get { return Get(ref _isDeleted, "IsDeleted"); }
			set { Set(ref _isDeleted, value, "IsDeleted"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean? IsQsUsed
		{
			get { return Get(ref _isQsUsed, "IsQsUsed"); }
			set { Set(ref _isQsUsed, value, "IsQsUsed"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean? IsUsedHourUsed
		{
			get { return Get(ref _isUsedHourUsed, "IsUsedHourUsed"); }
			set { Set(ref _isUsedHourUsed, value, "IsUsedHourUsed"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean? IsAufsichtsratExisting
		{
			get { return Get(ref _isAufsichtsratExisting, "IsAufsichtsratExisting"); }
			set { Set(ref _isAufsichtsratExisting, value, "IsAufsichtsratExisting"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean? IsPartOfConcern
		{
			get { return Get(ref _isPartOfConcern, "IsPartOfConcern"); }
			set { Set(ref _isPartOfConcern, value, "IsPartOfConcern"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean IsSecured
		{
			get { return Get(ref _isSecured, "IsSecured"); }
			set { Set(ref _isSecured, value, "IsSecured"); }
		}
		
		[DebuggerNonUserCode()]
		public System.DateTime? SecuredFromDate
		{
			get { return Get(ref _securedFromDate, "SecuredFromDate"); }
			set { Set(ref _securedFromDate, value, "SecuredFromDate"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean IsFreezed
		{
			get { return Get(ref _isFreezed, "IsFreezed"); }
			set { Set(ref _isFreezed, value, "IsFreezed"); }
		}
		
		[DebuggerNonUserCode()]
		public System.String FreezedBy
		{
			get { return Get(ref _freezedBy, "FreezedBy"); }
			set { Set(ref _freezedBy, value, "FreezedBy"); }
		}
		
		[DebuggerNonUserCode()]
		public System.DateTime? FreezedDate
		{
			get { return Get(ref _freezedDate, "FreezedDate"); }
			set { Set(ref _freezedDate, value, "FreezedDate"); }
		}
		
		[DebuggerNonUserCode()]
		public System.String FreezedPassword
		{
			get { return Get(ref _freezedPassword, "FreezedPassword"); }
			set { Set(ref _freezedPassword, value, "FreezedPassword"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean IsFake
		{
			get { return Get(ref _isFake, "IsFake"); }
			set { Set(ref _isFake, value, "IsFake"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Int32? SalutationType
		{
			get { return Get(ref _salutationType, "SalutationType"); }
			set { Set(ref _salutationType, value, "SalutationType"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean? IsInitialImport
		{
			get { return Get(ref _isInitialImport, "IsInitialImport"); }
			set { Set(ref _isInitialImport, value, "IsInitialImport"); }
		}
		
		[DebuggerNonUserCode()]
		public BackupStatus? BackupStatus
		{
			get { return Get(ref _backupStatus, "BackupStatus"); }
			set { Set(ref _backupStatus, value, "BackupStatus"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean? IsStartup
		{
			get { return Get(ref _isStartup, "IsStartup"); }
			set { Set(ref _isStartup, value, "IsStartup"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Boolean IsZmPrevious
		{
			get { return Get(ref _isZmPrevious, "IsZmPrevious"); }
			set { Set(ref _isZmPrevious, value, "IsZmPrevious"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Guid MandantId
		{
			get { return Get(ref _mandantId, "MandantId"); }
			set { Set(ref _mandantId, value, "MandantId"); }
		}
		
		[DebuggerNonUserCode()]
		public System.Guid? PreviousJahresabschlussId
		{
			get { return Get(ref _previousJahresabschlussId, "PreviousJahresabschlussId"); }
			set { Set(ref _previousJahresabschlussId, value, "PreviousJahresabschlussId"); }
		}

		[Transient]
		private System.Guid originalJahresabschlussId;

		public System.Guid OriginalJahresabschlussId
		{
			get 
			{ 
				return originalJahresabschlussId; 
			}
			set
			{
				originalJahresabschlussId = value;
			}
		}

		#endregion
		#region Additional Public Properties

		public FilteredEntityCollection<PruefungsTeamMitglied> ActivePruefungsTeamMitglieder
		{
			get
			{
				var filteredCollection = PruefungsTeamMitglieder.Where(x => !x.IsDeleted && !x.Role.Equals(GarlaLio.Shared.Models.PruefungsTeamRole.TakenOverEmployee) && !x.IsCoReviewer);
				var resultCollection = new FilteredEntityCollection<PruefungsTeamMitglied>(PruefungsTeamMitglieder);
				foreach (var item in filteredCollection)
				{
					resultCollection.Add(item);
				}
				return resultCollection;
			}
		}

		public bool IsSecuredAndTimeExceeded
		{
			get
			{
				if (IsSecured)
				{
					if (SecuredFromDate.HasValue)
					{
						var securedPeriod = DateTime.Now.Subtract((DateTime)SecuredFromDate);
						return securedPeriod.TotalSeconds > 10;
					}
				}

				return false;
			}
		}

		public static bool IsJapVisible(Jahresabschluss jap)
		{
			return jap.IsInitialImport != true && !jap.IsDeleted && jap.BackupStatus != null && jap.IsUsedAsTemplate == false;
		}

		public static bool IsJapTransferable(Jahresabschluss jap)
		{
			return jap.IsInitialImport != true && !jap.IsDeleted && jap.BackupStatus != null && jap.IsStartup != true && jap.IsUsedAsTemplate == false;
		}

		public static bool IsJapInvisible(Jahresabschluss jap)
		{
			return jap.BackupStatus == null;
		}

		public bool IsBilanzgewinnUsedCurrent
		{
			get
			{
				var result = false;
				var cv = CalculatedValues.GetValue(CalculatedValueType.A30);
				if (cv != null)
				{
					if (cv.CurrentValue >= 0)
						result = true;
				}
				return result;
			}
		}

		public bool IsBilanzgewinnUsedPrevious
		{
			get
			{
				var result = false;
				var cv = CalculatedValues.GetValue(CalculatedValueType.A30);
				if (cv != null)
				{
					if (cv.PreviousValue != null)
						result = true;
				}
				return result;
			}
		}

		public bool UpdateCalculatedValue(int _valueType, double? _currentValue, double? _previousValue)
		{
			var result = false;
			var caluculatedValue = CalculatedValues.FirstOrDefault(d => d.ValueType == _valueType);
			if (_currentValue != null || _previousValue != null)
			{
				if (caluculatedValue == null)
				{
					caluculatedValue = new CalculatedValue();
					caluculatedValue.ValueType = _valueType;
					caluculatedValue.Jahresabschluss = this;
				}
				if (_currentValue != null)
					caluculatedValue.CurrentValue = (double)_currentValue;

				if (_previousValue != null)
				{
					caluculatedValue.PreviousValue = (double)_previousValue;
				}
				UnitOfWork.AddAsNew(caluculatedValue);
				result = true; 
			}
			else
				if (caluculatedValue != null && _currentValue == null)
				{
					if (_previousValue == null)
					{
						UnitOfWork.AddAsDeleted(caluculatedValue);
						result = true;
					}
				} 
			UnitOfWork.AddAsDirty();
			return result;
		}

		public bool IsGroessenKlasseDefined
		{
			get
			{
				return UnitOfWork.Where(DefaultYearGroupClassMap.Instance.TakeAbsolutInit(Stichtag)).Count == 5;
			}
		}

		#region Rumpfgeschaeftsjahr wirksam

		[Transient]
		private System.Boolean? _isRumpfGjCurrent;

		public System.Boolean IsRumpfGjCurrent
		{
			get
			{
				if (!_isRumpfGjCurrent.HasValue)
					UpdateRumpfGj();
				if (_isRumpfGjCurrent.HasValue)
					return (System.Boolean)_isRumpfGjCurrent;
				else
					return new System.Boolean();
			}
		}

		[Transient]
		private DateTime? _rumpfGjCurrent;

		public DateTime? RumpfGjCurrent
		{
			get { return _rumpfGjCurrent; }
			set { _rumpfGjCurrent = value; }
		}

		public DateTime CurrentYearStart 
		{ 
			get 
			{
				if (IsRumpfGjCurrent)
				{
					return (DateTime)RumpfGjCurrent;
				}
				else
				{
					return ((DateTime)Stichtag).DefaultYearStart();
				}
			} 
		}

		#endregion
		#region Vorjahr

		public const string DefaultPreviousYear = "Vorjahr";
		#endregion
		#region Vorjahresspalten

		[Transient]
		private System.String _previousYear;

		public System.String PreviousYear
		{
			get 
			{
				if (string.IsNullOrEmpty(_previousYear))
					UpdatePreviousYear();
				return _previousYear; 
			}
			set { _previousYear = value; }
		}

		[Transient]
		private System.String _previousYearShort;

		public System.String PreviousYearShort
		{
			get 
			{
				if (string.IsNullOrEmpty(_previousYearShort))
					UpdatePreviousYear();
				return _previousYearShort; 
			}
			set { _previousYearShort = value; }
		}

		#endregion
		#region Rumpfgeschaeftsjahr Vorjahr

		[Transient]
		private System.Boolean? _isRumpfGjPrevious;

		public void UpdateRumpfGj()
		{
			UpdateRumpfGjCurrent();
			UpdatePreviousYear();
		}

		public bool IsRumpfGjPrevious
		{
			get
			{
				if (!_isRumpfGjPrevious.HasValue)
					UpdatePreviousYear();
				return (bool)_isRumpfGjPrevious;
			}
		}

		[Transient]
		private DateTime? _rumpfGjPrevious;

		public DateTime? RumpfGjPrevious
		{
			get 
			{
				if (_isRumpfGjPrevious == null)
					UpdatePreviousYear();

				return _rumpfGjPrevious; 
			}
		}

		#endregion
		#region Vorjahr Geschaeftsjahr start

		[Transient]
		private DateTime _previousYearStart;

		public DateTime PreviousYearStart
		{
			get { return _previousYearStart; }
			set { _previousYearStart = value; }
		} 

		#endregion
		#region SplittedStichtag

		public DateTime[] SplittedStichtag
		{
			get
			{
				DateTime[] result = new DateTime[]
				{
					new DateTime(),
					new DateTime()
				};
				if (Stichtag != null)
				{
					if (IsRumpfGjCurrent)
					{
						result = new DateTime[2]
						{
							(DateTime)RumpfGjCurrent,
							(DateTime)Stichtag
						};
					}
					else
					{
						result = new DateTime[2]{ ((DateTime)Stichtag).DefaultYearStart(), (DateTime)Stichtag};						
					}
				}
				return result;
			}
}

		#endregion

		[Transient]
		private bool isIndividualAuditReport = false;

		public bool IsIndividualAuditReport
		{
			get { return isIndividualAuditReport; }
			set { isIndividualAuditReport = value; }
		}

		public bool HasNewAuditReport
		{
			get
			{
				if (!IsNew)
				{
					if (Stichtag != null)
					{
						return ((DateTime)Stichtag).Date > DateTime.Now.Date;
					}
				}
				return false;
			}
		}

		#region Mitunterzeichner

		public bool IsMitunterzeichnerUsed
		{
			get 
			{
				if (PruefungsTeamMitglieder != null)
				{
					return PruefungsTeamMitglieder.Any(x => x.IsCoReviewer == true);
				}
				return false;
			}
		}

		public PruefungsTeamMitglied Mitunterzeichner
		{
			get
			{
				var pruefer = PruefungsTeamMitglieder;
				
				if (pruefer == null)
					return null;

				return pruefer.FirstOrDefault(x => x.IsCoReviewer == true);
			}
		}

		#endregion

		private bool IsOriginalOf(Jahresabschluss jahresabschluss)
		{
			if (jahresabschluss.OriginalJahresabschlussId != null)
				return jahresabschluss.OriginalJahresabschlussId.Equals(Id);
			return false;
		}
	}
		#endregion
}
