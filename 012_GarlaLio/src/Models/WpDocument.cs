namespace GarlaLio.Models {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using log4net;
    using Mindscape.LightSpeed;
    using Mindscape.LightSpeed.Linq;
    using Mindscape.LightSpeed.Querying;
    using Mindscape.LightSpeed.Validation;
    using Cyterix.Wpf;
    using GarlaLio.Interface;
    using GarlaLio.Interface.Constants;
    using GarlaLio.MVVM;

    [SerializableAttribute()]
    [TableAttribute(IdentityMethod = IdentityMethod.GuidComb)]
    [DataObjectAttribute()]
    [GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]
    public partial class WpDocument : Entity<Guid>, GarlaLio.MVVM.Trees.IWpTreeItem {
        
        #region Scalar properties
        [ValidateLength(0, 250)]
        private string _name;
        [ValidateLength(0, 250)]
        private string _shortName;
        [ValidateLength(0, 250)]
        private string _hint;
        private bool _isChecked;
        private bool _isEnabled;
        private bool _isVisible;
        private bool _isJobRelevant;
        private bool? _isJobOptional;
        private double _sumUsedHours;
        [ValidateLength(0, 250)]
        private string _commentForUsedHours;
        private int _position;
        [ValidateLength(0, 250)]
        private string _folderName;
        [ValidateLength(0, 250)]
        private string _prefixFolderNumbering;
        private int _mapping;
        private bool _isAccountingRelevant;
        [ValidateLength(0, 25)]
        private string _accountingNumbering;
        private bool _isVisibleForAccounting;
        private int _virtualMapping;
        private bool _hideAccounts;
        private bool _isSumDocument;
        private bool _isChangeDocument;
        private bool _isBookingValuePositive;
        private decimal? _fixedSum;
        [DependentAttribute(ValidatePresence=false)]
        private Guid _jahresabschlussId;
        private Guid? _parentWpDocumentId;
        private Guid? _wpDefaultDocumentId;

        /// <summary>Represents the model property 'Name'.</summary>
        public const string NameField = "Name";
        /// <summary>Represents the model property 'ShortName'.</summary>
        public const string ShortNameField = "ShortName";
        /// <summary>Represents the model property 'Hint'.</summary>
        public const string HintField = "Hint";
        /// <summary>Represents the model property 'IsChecked'.</summary>
        public const string IsCheckedField = "IsChecked";
        /// <summary>Represents the model property 'IsEnabled'.</summary>
        public const string IsEnabledField = "IsEnabled";
        /// <summary>Represents the model property 'IsVisible'.</summary>
        public const string IsVisibleField = "IsVisible";
        /// <summary>Represents the model property 'IsJobRelevant'.</summary>
        public const string IsJobRelevantField = "IsJobRelevant";
        /// <summary>Represents the model property 'IsJobOptional'.</summary>
        public const string IsJobOptionalField = "IsJobOptional";
        /// <summary>Represents the model property 'SumUsedHours'.</summary>
        public const string SumUsedHoursField = "SumUsedHours";
        /// <summary>Represents the model property 'CommentForUsedHours'.</summary>
        public const string CommentForUsedHoursField = "CommentForUsedHours";
        /// <summary>Represents the model property 'Position'.</summary>
        public const string PositionField = "Position";
        /// <summary>Represents the model property 'FolderName'.</summary>
        public const string FolderNameField = "FolderName";
        /// <summary>Represents the model property 'PrefixFolderNumbering'.</summary>
        public const string PrefixFolderNumberingField = "PrefixFolderNumbering";
        /// <summary>Represents the model property 'Mapping'.</summary>
        public const string MappingField = "Mapping";
        /// <summary>Represents the model property 'IsAccountingRelevant'.</summary>
        public const string IsAccountingRelevantField = "IsAccountingRelevant";
        /// <summary>Represents the model property 'AccountingNumbering'.</summary>
        public const string AccountingNumberingField = "AccountingNumbering";
        /// <summary>Represents the model property 'IsVisibleForAccounting'.</summary>
        public const string IsVisibleForAccountingField = "IsVisibleForAccounting";
        /// <summary>Represents the model property 'VirtualMapping'.</summary>
        public const string VirtualMappingField = "VirtualMapping";
        /// <summary>Represents the model property 'HideAccounts'.</summary>
        public const string HideAccountsField = "HideAccounts";
        /// <summary>Represents the model property 'IsSumDocument'.</summary>
        public const string IsSumDocumentField = "IsSumDocument";
        /// <summary>Represents the model property 'IsChangeDocument'.</summary>
        public const string IsChangeDocumentField = "IsChangeDocument";
        /// <summary>Represents the model property 'IsBookingValuePositive'.</summary>
        public const string IsBookingValuePositiveField = "IsBookingValuePositive";
        /// <summary>Represents the model property 'FixedSum'.</summary>
        public const string FixedSumField = "FixedSum";
        /// <summary>Represents the model property 'JahresabschlussId'.</summary>
        public const string JahresabschlussIdField = "JahresabschlussId";
        /// <summary>Represents the model property 'ParentWpDocumentId'.</summary>
        public const string ParentWpDocumentIdField = "ParentWpDocumentId";
        /// <summary>Represents the model property 'WpDefaultDocumentId'.</summary>
        public const string WpDefaultDocumentIdField = "WpDefaultDocumentId";
        #endregion
        
        #region Reference and collection fields
        private ThroughAssociation<AccountToWpDocumentAssignment, Account> _accounts;
        [TransientAttribute()]
        private string _uniqueKey;
        #endregion

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        #region No-arg constructor
        public WpDocument() {
            this.Name = string.Empty;
            this.ShortName = string.Empty;
            this.Hint = string.Empty;
            this.AccountingNumbering = string.Empty;
            this.FolderName = string.Empty;
            this.PrefixFolderNumbering = string.Empty;
            this.IsAccountingRelevant = false;
            this.IsChangeDocument = false;
            this.IsBookingValuePositive = false;
            this.IsJobRelevant = false;
        }
        
        public WpDocument(WpDocument _oldDocument) : 
                this(_oldDocument, false) {
        }
        
        public WpDocument(WpDocument _oldDocument, bool setDefaultDocumentInstance) {
            this.Name = _oldDocument.Name;
            this.ShortName = _oldDocument.ShortName;
            this.Hint = _oldDocument.Hint;
            this.IsAccountingRelevant = _oldDocument.IsAccountingRelevant;
            this.IsChangeDocument = _oldDocument.IsChangeDocument;
            this.WpDefaultDocumentId = _oldDocument.WpDefaultDocumentId;
            if (setDefaultDocumentInstance)
                this.WpDefaultDocument = _oldDocument.WpDefaultDocument;
            this.IsBookingValuePositive = _oldDocument.IsBookingValuePositive;
            this.IsJobRelevant = this.GetJobRelevantDefault(_oldDocument.IsJobRelevant);
            this.IsJobOptional = _oldDocument.IsJobOptional;
            this.FolderName = _oldDocument.FolderName;
            this.PrefixFolderNumbering = _oldDocument.PrefixFolderNumbering;
            this.HideAccounts = _oldDocument.HideAccounts;
            try {
                if (_oldDocument.Mapping == 0) {
                    if (this.WpDefaultDocument != null)
                        this.Mapping = this.WpDefaultDocument.Mapping;
                } else
                    this.Mapping = _oldDocument.Mapping;
            } catch (System.Exception exc) {
                if (log.IsDebugEnabled)
                    log.Debug(string.Format("Keine Mapping für Arbeitspapier {0} hinterlegt!", _oldDocument.ShortName), exc);
            }
            this.VirtualMapping = _oldDocument.VirtualMapping;
            this.IsSumDocument = _oldDocument.IsSumDocument;
            this.FixedSum = _oldDocument.FixedSum;
        }
        #endregion
        
        #region Public properties
        /// <summary>Gets the collection of 'WpDocumentValue' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<WpDocumentValue> WpDocumentValues {
            get {
                return base.Get(this._wpDocumentValues);
            }
        }
        
        /// <summary>Gets the collection of 'WpFormalfeld' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<WpFormalfeld> WpFormalfelder {
            get {
                return base.Get(this._wpFormalfelder);
            }
        }
        
        /// <summary>Gets the collection of 'Attachment' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<Attachment> Attachments {
            get {
                return base.Get(this._attachments);
            }
        }
        
        /// <summary>Gets the collection of 'AccountToWpDocumentAssignment' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<AccountToWpDocumentAssignment> AccountWpDocuments {
            get {
                return base.Get(this._accountWpDocuments);
            }
        }
        
        /// <summary>Gets the collection of 'WpDocument' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<WpDocument> WpDocuments {
            get {
                return base.Get(this._wpDocuments);
            }
        }
        
        /// <summary>Gets the collection of 'TimeManagementItem' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<TimeManagementItem> TimeManagementItems {
            get {
                return base.Get(this._timeManagementItems);
            }
        }
        
        /// <summary>Gets the collection of 'AuditStrategyItem' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<AuditStrategyItem> AuditStrategyItems {
            get {
                return base.Get(this._auditStrategyItems);
            }
        }
        
        /// <summary>Gets the collection of 'WpExcelGrid' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<WpExcelGrid> WpExcelGrids {
            get {
                return base.Get(this._wpExcelGrids);
            }
        }
        
        /// <summary>Gets the collection of 'WpDocumentValue' entities for this 'WpDocument'.</summary>
        [DebuggerNonUserCodeAttribute()]
        public EntityCollection<WpDocumentValue> DetailWpDocumentValues {
            get {
                return base.Get(this._detailWpDocumentValues);
            }
        }
        
        /// <summary>Gets or sets the 'Jahresabschluss' instance linked to this 'WpDocument'.</summary>
        /// <exception cref="InvalidOperationException">Thrown if the value is set to a different instance after the 'Jahresabschluss' instance has already been initialized.</exception>
        [DebuggerNonUserCodeAttribute()]
        public Jahresabschluss Jahresabschluss {
            get {
                return base.Get(this._jahresabschluss);
            }
            set {
                base.Set(this._jahresabschluss, value);
            }
        }
        
        /// <summary>Gets or sets the 'WpDocument' instance linked to this 'WpDocument'.</summary>
        /// <exception cref="InvalidOperationException">Thrown if the value is set to a different instance after the 'WpDocument' instance has already been initialized.</exception>
        [DebuggerNonUserCodeAttribute()]
        public WpDocument ParentWpDocument {
            get {
                return base.Get(this._parentWpDocument);
            }
            set {
                base.Set(this._parentWpDocument, value);
            }
        }
        
        /// <summary>Gets or sets the 'WpDefaultDocument' instance linked to this 'WpDocument'.</summary>
        /// <exception cref="InvalidOperationException">Thrown if the value is set to a different instance after the 'WpDefaultDocument' instance has already been initialized.</exception>
        [DebuggerNonUserCodeAttribute()]
        public WpDefaultDocument WpDefaultDocument {
            get {
                return base.Get(this._wpDefaultDocument);
            }
            set {
                base.Set(this._wpDefaultDocument, value);
            }
        }
        
        /// <summary>Gets or sets the 'WpFolder' instance linked to this 'WpDocument'.</summary>
        /// <exception cref="InvalidOperationException">Thrown if the value is set to a different instance after the 'WpFolder' instance has already been initialized.</exception>
        [DebuggerNonUserCodeAttribute()]
        public WpFolder WpFolder {
            get {
                return base.Get(this._wpFolder);
            }
            set {
                base.Set(this._wpFolder, value);
            }
        }
        
        /// <summary>Gets the collection of 'Account' entities for this 'WpDocument' using the 'accountingrecords_to_document' link table.</summary>
        [DebuggerNonUserCodeAttribute()]
        public ThroughAssociation<AccountToWpDocumentAssignment, Account> Accounts {
            get {
                if ((this._accounts == null)) {
                    this._accounts = new ThroughAssociation<AccountToWpDocumentAssignment, Account>(this._accountWpDocuments);
                }
                return base.Get(this._accounts);
            }
        }
        
        /// <summary>Gets or sets the value for the 'Name' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public string Name {
            get {
                return base.Get(ref this._name, "Name");
            }
            set {
                base.Set(ref this._name, value, "Name");
            }
        }
        
        /// <summary>Gets or sets the value for the 'ShortName' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public string ShortName {
            get {
                return base.Get(ref this._shortName, "ShortName");
            }
            set {
                base.Set(ref this._shortName, value, "ShortName");
            }
        }
        
        /// <summary>Gets or sets the value for the 'Hint' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public string Hint {
            get {
                return base.Get(ref this._hint, "Hint");
            }
            set {
                base.Set(ref this._hint, value, "Hint");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsChecked' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsChecked {
            get {
                return base.Get(ref this._isChecked, "IsChecked");
            }
            set {
                base.Set(ref this._isChecked, value, "IsChecked");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsEnabled' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsEnabled {
            get {
                return base.Get(ref this._isEnabled, "IsEnabled");
            }
            set {
                base.Set(ref this._isEnabled, value, "IsEnabled");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsVisible' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsVisible {
            get {
                return base.Get(ref this._isVisible, "IsVisible");
            }
            set {
                base.Set(ref this._isVisible, value, "IsVisible");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsJobRelevant' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsJobRelevant {
            get {
                return base.Get(ref this._isJobRelevant, "IsJobRelevant");
            }
            set {
                base.Set(ref this._isJobRelevant, value, "IsJobRelevant");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsJobOptional' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool? IsJobOptional {
            get {
                return base.Get(ref this._isJobOptional, "IsJobOptional");
            }
            set {
                base.Set(ref this._isJobOptional, value, "IsJobOptional");
            }
        }
        
        /// <summary>Gets or sets the value for the 'SumUsedHours' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public double SumUsedHours {
            get {
                return base.Get(ref this._sumUsedHours, "SumUsedHours");
            }
            set {
                base.Set(ref this._sumUsedHours, value, "SumUsedHours");
            }
        }
        
        /// <summary>Gets or sets the value for the 'CommentForUsedHours' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public string CommentForUsedHours {
            get {
                return base.Get(ref this._commentForUsedHours, "CommentForUsedHours");
            }
            set {
                base.Set(ref this._commentForUsedHours, value, "CommentForUsedHours");
            }
        }
        
        /// <summary>Gets or sets the value for the 'Position' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public int Position {
            get {
                return base.Get(ref this._position, "Position");
            }
            set {
                base.Set(ref this._position, value, "Position");
            }
        }
        
        /// <summary>Gets or sets the value for the 'FolderName' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public string FolderName {
            get {
                return base.Get(ref this._folderName, "FolderName");
            }
            set {
                base.Set(ref this._folderName, value, "FolderName");
            }
        }
        
        /// <summary>Gets or sets the value for the 'PrefixFolderNumbering' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public string PrefixFolderNumbering {
            get {
                return base.Get(ref this._prefixFolderNumbering, "PrefixFolderNumbering");
            }
            set {
                base.Set(ref this._prefixFolderNumbering, value, "PrefixFolderNumbering");
            }
        }
        
        /// <summary>Gets or sets the value for the 'Mapping' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public int Mapping {
            get {
                return base.Get(ref this._mapping, "Mapping");
            }
            set {
                base.Set(ref this._mapping, value, "Mapping");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsAccountingRelevant' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsAccountingRelevant {
            get {
                return base.Get(ref this._isAccountingRelevant, "IsAccountingRelevant");
            }
            set {
                base.Set(ref this._isAccountingRelevant, value, "IsAccountingRelevant");
            }
        }
        
        /// <summary>Gets or sets the value for the 'AccountingNumbering' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public string AccountingNumbering {
            get {
                return base.Get(ref this._accountingNumbering, "AccountingNumbering");
            }
            set {
                base.Set(ref this._accountingNumbering, value, "AccountingNumbering");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsVisibleForAccounting' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsVisibleForAccounting {
            get {
                return base.Get(ref this._isVisibleForAccounting, "IsVisibleForAccounting");
            }
            set {
                base.Set(ref this._isVisibleForAccounting, value, "IsVisibleForAccounting");
            }
        }
        
        /// <summary>Gets or sets the value for the 'VirtualMapping' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public int VirtualMapping {
            get {
                return base.Get(ref this._virtualMapping, "VirtualMapping");
            }
            set {
                base.Set(ref this._virtualMapping, value, "VirtualMapping");
            }
        }
        
        /// <summary>Gets or sets the value for the 'HideAccounts' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool HideAccounts {
            get {
                return base.Get(ref this._hideAccounts, "HideAccounts");
            }
            set {
                base.Set(ref this._hideAccounts, value, "HideAccounts");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsSumDocument' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsSumDocument {
            get {
                return base.Get(ref this._isSumDocument, "IsSumDocument");
            }
            set {
                base.Set(ref this._isSumDocument, value, "IsSumDocument");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsChangeDocument' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsChangeDocument {
            get {
                return base.Get(ref this._isChangeDocument, "IsChangeDocument");
            }
            set {
                base.Set(ref this._isChangeDocument, value, "IsChangeDocument");
            }
        }
        
        /// <summary>Gets or sets the value for the 'IsBookingValuePositive' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public bool IsBookingValuePositive {
            get {
                return base.Get(ref this._isBookingValuePositive, "IsBookingValuePositive");
            }
            set {
                base.Set(ref this._isBookingValuePositive, value, "IsBookingValuePositive");
            }
        }
        
        /// <summary>Gets or sets the value for the 'FixedSum' field.</summary>
        [DebuggerNonUserCodeAttribute()]
        public decimal? FixedSum {
            get {
                return base.Get(ref this._fixedSum, "FixedSum");
            }
            set {
                base.Set(ref this._fixedSum, value, "FixedSum");
            }
        }
        
        /// <summary>Gets or sets the value for the 'JahresabschlussId' field.</summary>
        /// <exception cref="InvalidOperationException">Raised when the value is being set to a different non-default value but the associated 'JahresabschlussId' instance has already been initialized.</exception>
        [DebuggerNonUserCodeAttribute()]
        public Guid JahresabschlussId {
            get {
                return base.Get(ref this._jahresabschlussId, "JahresabschlussId");
            }
            set {
                base.Set(ref this._jahresabschlussId, value, "JahresabschlussId");
            }
        }
        
        /// <summary>Gets or sets the value for the 'ParentWpDocumentId' field.</summary>
        /// <exception cref="InvalidOperationException">Raised when the value is being set to a different non-default value but the associated 'ParentWpDocumentId' instance has already been initialized.</exception>
        [DebuggerNonUserCodeAttribute()]
        public Guid? ParentWpDocumentId {
            get {
                return base.Get(ref this._parentWpDocumentId, "ParentWpDocumentId");
            }
            set {
                base.Set(ref this._parentWpDocumentId, value, "ParentWpDocumentId");
            }
        }
        
        /// <summary>Gets or sets the value for the 'WpDefaultDocumentId' field.</summary>
        /// <exception cref="InvalidOperationException">Raised when the value is being set to a different non-default value but the associated 'WpDefaultDocumentId' instance has already been initialized.</exception>
        [DebuggerNonUserCodeAttribute()]
        public Guid? WpDefaultDocumentId {
            get {
                return base.Get(ref this._wpDefaultDocumentId, "WpDefaultDocumentId");
            }
            set {
                base.Set(ref this._wpDefaultDocumentId, value, "WpDefaultDocumentId");
            }
        }
        #endregion

        #region Collection fields
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityCollection<WpDocumentValue> _wpDocumentValues = new EntityCollection<WpDocumentValue>();
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityCollection<WpFormalfeld> _wpFormalfelder = new EntityCollection<WpFormalfeld>();
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityCollection<Attachment> _attachments = new EntityCollection<Attachment>();
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityCollection<AccountToWpDocumentAssignment> _accountWpDocuments = new EntityCollection<AccountToWpDocumentAssignment>();
        [ReverseAssociationAttribute("ParentWpDocument")]
        private readonly EntityCollection<WpDocument> _wpDocuments = new EntityCollection<WpDocument>();
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityCollection<TimeManagementItem> _timeManagementItems = new EntityCollection<TimeManagementItem>();
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityCollection<AuditStrategyItem> _auditStrategyItems = new EntityCollection<AuditStrategyItem>();
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityCollection<WpExcelGrid> _wpExcelGrids = new EntityCollection<WpExcelGrid>();
        [ReverseAssociationAttribute("DetailWpDocument")]
        private readonly EntityCollection<WpDocumentValue> _detailWpDocumentValues = new EntityCollection<WpDocumentValue>();
        #endregion

        #region Holder fields
        [ReverseAssociationAttribute("WpDocuments")]
        private readonly EntityHolder<Jahresabschluss> _jahresabschluss = new EntityHolder<Jahresabschluss>();
        [ReverseAssociationAttribute("WpDocuments")]
        private readonly EntityHolder<WpDocument> _parentWpDocument = new EntityHolder<WpDocument>();
        [ReverseAssociationAttribute("WpDocuments")]
        [EagerLoadAttribute(AggregateName="WithDefaultDocument")]
        private readonly EntityHolder<WpDefaultDocument> _wpDefaultDocument = new EntityHolder<WpDefaultDocument>();
        [ReverseAssociationAttribute("WpDocument")]
        private readonly EntityHolder<WpFolder> _wpFolder = new EntityHolder<WpFolder>();
        #endregion

        #region Custom code
        /// <summary>
        /// Bestimmt für das aktuelle Arbeitspapier die Angabe "Auftragsrelevant"
        /// </summary>
        /// <param name="_jobRelevant">Auftragsrelevant-Wert von abstammender Vorgabe</param>
        /// <returns>Angabe "Auftragsrelevant"</returns>
        /// <remarks>
        /// Ausgangspunkt ist die Auftragsrelevanz der abstammenden Vorgabe. Bei Konzern-Arbeitspapieren kann davon für einzelne Arbeitspapiere exemplarisch
        /// abgewichtet werden.
        /// Wurde für ein Arbeitspapier in einem Konzern-Auftrag in der Kategorie "Auftrag" ein Kästchen erzeugt, so ist bis auf Weiteres immer die Angabe "notwendig" 
        /// einzutragen. Bei sämtlichen enthaltenen Arbeitspapieren aus dem Konzern-Arbeitspapiermodul der Kategorie "Auftrag" ist die Relevanz uneingeschränkt
        /// zu belassen.
        /// </remarks>
        public bool GetJobRelevantDefault(bool? _jobRelevant = null) {
            bool isJobRelevant = false;
            if (GlobalSettings.IsCurrentYear) {
                if (this.Mapping >= WpAppConstants.MinMapping && this.Mapping <= WpAppConstants.MaxMapping) {
                    isJobRelevant = true;
                    return isJobRelevant;
                }
            }
            if (this.WpDefaultDocument != null) {
                if (this.WpDefaultDocument.Mapping == WpDefaultDocumentConstants.MappingKonzernauftrag && this.WpDefaultDocumentId != null) {
                    isJobRelevant = true;
                    return isJobRelevant;
                }
            }
            if (_jobRelevant.HasValue)
                isJobRelevant = _jobRelevant.GetValueOrDefault();
            return isJobRelevant;
        }

        /// <summary>
        /// Liefert den benutzerdefinierten Name des Klassifikationsgliederungspunktes oder bei vorhandener gesellschaftsformauslösender Änderung den entsprechend
        /// abweichenden Namen.
        /// </summary>
        public string UserdefinedNameOrDefault {
            get {
                return this.Name == string.Empty && this.WpDefaultDocument != null ? this.WpDefaultDocument.Name : this.Name;
            }
        }

        /// <inheritdoc cref="UserdefinedNameOrDefault"/>
        public string GetUserdefinedNameOrDefault(IEnumerable<WpDefaultDocument> defaultDocumentList) {
            string outputName = this.Name;
            if (outputName.IsNullOrEmpty()) {
                if (defaultDocumentList != null) {
                    var docItem = defaultDocumentList.FirstOrDefault(this.IsAssignedDefaultDocument);
                    if (docItem != null)
                        outputName = docItem.Name;
                }
            }
            return outputName;
        }

        public string GetUserdefinedNameOrDefault(WpDefaultDocument defaultDocument) {
            var defaultDocumentList = new List<WpDefaultDocument>();
            string outputName = string.Empty;
            if (defaultDocument != null) {
                defaultDocumentList = new List<WpDefaultDocument>();
                defaultDocumentList.Add(defaultDocument);
                outputName = GetUserdefinedNameOrDefault(defaultDocumentList);
            } else {
                try {
                    outputName = this.UserdefinedNameOrDefault;
                } catch (System.Exception) { }
            }
            return outputName;
        }

        /// <summary>
        /// Liefert die Name für das benutzerdefinierte Arbeitspapierdokument unter Berücksichtigung der Rechtsformabhängigkeit.
        /// </summary>
        /// <remarks>
        /// Ist kein eigener Name hinterlegt, wird der Name der Vorgabe verwendet.
        /// </remarks>
        public string LegalFormSpecificNameOrDefault {
            get {
                var name = string.Empty;
                var wpDefaultDocumentName = string.Empty;
                Guid? legalFormTypeId = WpDefaultDocumentId;
                if (legalFormTypeId.HasValue == true) {
                    legalFormTypeId = WpDefaultDocumentId;
                    wpDefaultDocumentName = Wp_DefaultDocument_Repository.GetNameOfGuid(legalFormTypeId.Value, WpAppConstants.GetCurrentApplictionLightSpeedevataClientContext());
                }
                if (this.Name.IsNullOrEmpty() && ! wpDefaultDocumentName.IsNullOrEmpty()) {
                    name = wpDefaultDocumentName;
                } else {
                    name = this.UserdefinedNameOrDefault;
                }
                return name;
            }
        }

        /// <summary>
        /// Liefert rekursiv alle Unterdokumente des aktuellen Dokuments
        /// </summary>
        public List<WpDocument> GetAllChildDocuments(WpModelUnitOfWork _uow) {
            return GetAllChildDocuments(_uow, this);
        }

        private List<WpDocument> GetAllChildDocuments(WpModelUnitOfWork _uow, WpDocument _parentDocument) {
            var collectedDocuments = new List<WpDocument>();
            var subsetFoldersDocuments = _uow.WpDocuments.Where(d => d.ParentWpDocumentId == _parentDocument.Id).ToList();
            foreach (var subsetFoldersDocument in subsetFoldersDocuments)
                collectedDocuments.AddRange(GetAllChildDocuments(_uow, subsetFoldersDocument));
            collectedDocuments.AddRange(subsetFoldersDocuments);
            return collectedDocuments;
        }

        /// <summary>
        /// Liefert die Arbeitspapiernummerierung
        /// </summary>
        public string PositionNumbering {
            get {
                var curNum = string.Empty;
                if (this.WpNumber.IsNotNullOrEmpty()) {
                    if (this.IsPositionOutputAllowed) {
                        curNum = this.WpNumber;
                        if (curNum.IsNotNullOrEmpty()) {
                            var wpNumberSplitPosition = curNum.IndexOf(WpAppConstants.RefTemplateSeparator);
                            if (wpNumberSplitPosition > 0)
                                curNum = curNum.Left(wpNumberSplitPosition);
                        }
                    }
                }
                return curNum;
            }
        }

        /// <summary>
        /// Liefert TRUE, wenn eine feste Summe hinterlegt ist
        /// </summary>
        public bool HasFixedSum {
            get {
                return this.FixedSum.HasValue;
            }
        }

        /// <summary>
        /// Liefert die Dokumentsumme
        /// </summary>
        public double? DocumentSum {
            get {
                double? ret = null;
                WpModelUnitOfWork _uow = new WpModelUnitOfWork(WpAppConstants.GetCurrentApplictionLightSpeedevataClientContext());
                try {
                    ret = DocumentSumHelper(true, _uow);
                } finally {
                    if (_uow != null)
                        _uow.Dispose();
                }
                return ret;
            }
        }

        /// <summary>
        /// Liefert die Dokumentsumme ohne Buchungssätze
        /// </summary>
        public double? DocumentSumWithoutAccountingRecords {
            get {
                double? ret = null;
                WpModelUnitOfWork _uow = new WpModelUnitOfWork(WpAppConstants.GetCurrentApplictionLightSpeedevataClientContext());
                try {
                    ret = DocumentSumHelper(false, _uow);
                } finally {
                    if (_uow != null)
                        _uow.Dispose();
                }
                return ret;
            }
        }

        public string UniqueKey { set => _uniqueKey = value; }

        /// <summary>
        /// Dokument hat eine absolute Wertangabe
        /// </summary>
        public bool HasAbsoluteSum {
            get {
                if (WpDefaultDocumentId.HasValue &&
                    (WpDefaultDocumentId.Value == WpDefaultDocumentGuid.SonstigeSteuer || WpDefaultDocumentId.Value == WpDefaultDocumentGuid.ErtragsSteuer ||
                     WpDefaultDocumentId.Value == WpDefaultDocumentGuid.KapitalanteileKomplementaer || WpDefaultDocumentId.Value == WpDefaultDocumentGuid.KapitalanteileKommanditisten)) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bilanzkonto-Typ eines Dokuments
        /// </summary>
        public WpBilanzAccountType AccountType {
            get {
                var type = WpBilanzAccountType.Activa;
                var uow = WpAppConstants.GetCurrentApplictionLightSpeedevataClientContext();
                if (WpUserFunctionRepository.CurrentUserIsAssistance(uow)) {
                    if (this.WpDefaultDocumentId.HasValue) {
                        if (this.Mapping == WpDocumentMappingConstants.AktivaMapping) {
                            if (this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.ErtragsSteuer || this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.SonstigeSteuer) {
                                type = WpBilanzAccountType.Steuern;
                            } else if (this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.ErgebnisGewoehnlicheGeschaeftstaetigkeit ||
                                       this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.ErgebnisNachSteuern || this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.AusserordentlichesErgebnis ||
                                       this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV || this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.BilanzgewinnVerlustGuV) {
                                type = WpBilanzAccountType.Guv;
                            }
                        } else if (this.Mapping == WpDocumentMappingConstants.PassivaMapping) {
                            type = WpBilanzAccountType.Eigenkapital;
                        } else if (this.Mapping == WpDocumentMappingConstants.EigenkapitalMapping) {
                            if (this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv || this.WpDefaultDocumentId.Value == WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv) {
                                type = WpBilanzAccountType.Jahresergebnis;
                            }
                        }
                    }
                }
                return type;
            }
        }

        private CalculatedValue GetCalculatedValue(int _valueType) {
            CalculatedValue calcVal = null;
            WpModelUnitOfWork _uow = new WpModelUnitOfWork(WpAppConstants.GetCurrentApplictionLightSpeedevataClientContext());
            try {
                calcVal = _uow.CalculatedValues.FirstOrDefault(val => val.JahresabschlussId == this.JahresabschlussId && val.ValueType == _valueType);
            } finally {
                if (_uow != null)
                    _uow.Dispose();
            }
            return calcVal;
        }

        /// <summary>
        /// Liefert die dem Dokument zugewiesenen Konten.
        /// </summary>
        public List<Account> GetAccounts() {
            return GetAccounts(true);
        }

        /// <summary>
        /// Abdruckliste für einzelne Arbeitspapiere erstellen
        /// </summary>
        /// <param name="currentAccounts">Konto-Liste, die in die Druckliste eingepflegt werden soll</param>
        /// <param name="previousAccounts">Konto-Liste der Vorperiode</param>
        /// <param name="withAccountingRecords">Wenn "true", Konto-Umsätze berücksichtigen.</param>
        /// <param name="filterUserdefined">Nutzerdefinierte Konten werden zusätzlich eingefügt</param>
        public static List<Account> MergeAccounts(List<Account> currentAccounts, List<Account> previousAccounts, bool withAccountingRecords, bool filterUserdefined) {
            List<Account> mergedList = new List<Account>();
            if (currentAccounts != null) {
                mergedList = filterUserdefined ? currentAccounts.Where(e => e.HasAccountNumber == false).ToList() : currentAccounts;
                if (previousAccounts != null) {
                    foreach (var item in mergedList) {
                        var found = previousAccounts.FirstOrDefault(e => e.AccountNumber == item.AccountNumber);
                        if (found == null)
                            item.SetPreviousBalance(0);
                    }

                    foreach (var prevAccount in filterUserdefined ? previousAccounts.Where(e => e.HasAccountNumber == false).ToList() : previousAccounts) {
                        var curAccount = mergedList.FirstOrDefault(acc => acc.AccountNumber == prevAccount.AccountNumber);
                        if (curAccount != null) {
                            curAccount.SetPreviousBalance(withAccountingRecords ? prevAccount.Balance : prevAccount.Abbucheliste);
                        } else {
                            curAccount = prevAccount.Clone();
                            curAccount.SetPreviousBalance(withAccountingRecords ? prevAccount.Balance : prevAccount.Abbucheliste);
                            curAccount.Balance = 0;
                            mergedList.Add(curAccount);
                        }
                    }
                }
            }
            return mergedList;
        }

        /// <summary>
        /// Liefert TRUE, wenn das Mapping des Dokuments im verfügbaren Bereich des aktuellen Jahres liegt
        /// </summary>
        public bool HasAvailable {
            get {
                if (GlobalSettings.IsCurrentYear) {
                    if (this.Mapping >= WpAppConstants.MinMapping)
                        return this.Mapping <= WpAppConstants.MaxMapping;
                }
                return false;
            }
        }

        /// <summary>
        /// Liefert das Mapping des Dokuments oder, falls keines hinterlegt ist, das Mapping der Vorgabe
        /// </summary>
        public int MappingOrDefault {
            get {
                if (this.Mapping == 0) {
                    if (this.WpDefaultDocument != null)
                        return this.WpDefaultDocument.Mapping;
                }
                return this.Mapping;
            }
        }

        /// <summary>
        /// Virtuelles Mapping als Aufzählungswert
        /// </summary>
        public VirtualMappingType VirtualMappingType {
            get {
                return (VirtualMappingType)this.VirtualMapping;
            }
            set {
                this.VirtualMapping = (int)value;
            }
        }

        /// <summary>
        /// Liefert die Angabe "Auftrag optional" des Dokuments oder, falls keine hinterlegt ist, die der Vorgabe
        /// </summary>
        public bool IsDocumentJobOptional {
            get {
                bool? jobOptional = this.IsJobOptional;
                if (jobOptional.HasValue) {
                    jobOptional = this.IsJobOptional;
                    return jobOptional.Value;
                }
                return this.WpDefaultDocument != null && this.WpDefaultDocument.IsJobOptional;
            }
        }

        /// <summary>
        /// Nutzungseingabe in Stunden und Minuten umwandeln
        /// </summary>
        public string SumUsedHoursAsString {
            get => (Math.Abs(this.SumUsedHours) < 0.01d) ? 0.ToString(WpAppConstants.MainCultureHu) : this.SumUsedHours.ToString(WpAppConstants.MainCultureHu);
            set {
                if (value == string.Empty) {
                    this.SumUsedHours = 0.0;
                    return;
                }
                this.SumUsedHours = value.ConvertToDouble();
            }
        }

        /// <summary>
        /// Planung in Stunden und Minuten umwandeln
        /// </summary>
        public string SumEstimatedHoursAsString => (Math.Abs(this.SumEstimatedHours) < 0.01d) ? 0.ToString(WpAppConstants.MainCultureHu) : this.SumEstimatedHours.ToString(WpAppConstants.MainCultureHu);

        /// <summary>
        /// Summe der geplanten Stunden aller Prüfungsteammitglieder für das Dokument
        /// </summary>
        public double SumEstimatedHours {
            get {
                double sumPlainHours = 0.0;
                try {
                    var uow = new WpModelUnitOfWork(WpAppConstants.GetCurrentApplictionLightSpeedevataClientContext());
                    try {
                        IEnumerator<PruefungsTeamMitglied> tmItemRng = Wp_PruefungsTeamMitglieder_Repository.GetAuditTeams(out int PruefungsTeamMitgliedId);
                        try {
                            while (tmItemRng.MoveNext()) {
                                PruefungsTeamMitglied teamMember = tmItemRng.Current;
                                TimeManagementItem tmItem = uow.TimeManagementItems.FirstOrDefault(tm => tm.PruefungsTeamMitgliedId == teamMember.Id && tm.WpDocumentId == this.Id);
                                if (tmItem != null)
                                {
                                    sumPlainHours += WpTimeManagementItemRepository.GetPlannedTimeHoursByTimeManagementItem(tmItem);
                                }
                            }
                        } finally {
                            if (tmItemRng != null)
                                tmItemRng.Dispose();
                        }
                    } finally {
                        if (uow != null)
                            uow.Dispose();
                    }
                } catch (Exception ex) {
                    WpSyncFusionMessageBox.ShowError(ex);
                }
                return sumPlainHours;
            }
        }

        /// <summary>
        /// Liefert TRUE, wenn alle übergebenen Formalfelder des Dokuments als erledigt gekennzeichnet sind.
        /// </summary>
        public bool IsFinished(IEnumerable<WpFormalfeld> formalfelder) {
            var items = formalfelder.Where(f => this.IsFormalfeldApplicable(f)).ToList();
            if (items.Any()) {
                return items.All(item => item.Done);
            }
            return true;
        }

        /// <summary>
        /// Liefert TRUE, falls das Arbeitspapier vollständig übertragbar ist.
        /// </summary>
        public bool IsCompleteTransferable {
            get {
                if (this.WpDefaultDocument != null) {
                    if (WpDefaultDocumentId == WpDefaultDocumentGuid.GrundlegendeFestlegungen || WpDefaultDocumentId == WpDefaultDocumentGuid.BeziehungenNahestendePersonen ||
                        WpDefaultDocumentId == WpDefaultDocumentGuid.Unregelmaessigkeiten) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>Summe des aktuelle Jahr befindet</summary>
        public double? CurrentYearValue => GetCurrentYearValue(this);

        /// <summary>
        /// Fortlaufende Dokumentnummerierung im WpKlassifikationsbaum
        /// </summary>
        public int Number => GetWpDocumentNumberInOrder(this);

        /// <summary>
        /// Ist ein Dokument das aktuell ausgewählte preset Dokument?
        /// </summary>
        public bool IsPresetDocument => (GlobalSettings.CurrentPresetDocumentId.IsG() && GlobalSettings.CurrentPresetDocumentId.Value == this.Id);

        /// <summary>
        /// Liefert <see langword="TRUE"/>, falls dem Arbeitspapier ein preset Dokument zugeordnet ist.
        /// </summary>
        public bool HasPresetDocument => this.PresetDocumentId != null ? true : false;

        /// <summary>Liefert die <see cref="Guid"/> des preset Dokuments oder <see langword="NULL"/>, falls ein solches Dokument nicht zugeordnet ist.</summary>
        public Guid? PresetDocumentId => WpDefaultDocumentConstants.GetSpecificDocumentFromCompany(this.WpDefaultDocumentId);

        /// <summary>
        /// Liefert <see langword="TRUE"/>, falls das Arbeitspapier eine Sum-Dokument ist.
        /// </summary>
        public bool IsSum {
            get {
                return this.IsSumDocument || this.IsSystemSum;
            }
        }

        /// <summary>
        /// Liefert <see langword="TRUE"/>, falls das Arbeitspapier ein systemisches SUM-Dokument ist.
        /// </summary>
        public bool IsSystemSum {
            get {
                if (this.WpDefaultDocument != null) {
                    if (this.WpDefaultDocumentId == WpDefaultDocumentGuid.BilanzsummeAktiv || this.WpDefaultDocumentId == WpDefaultDocumentGuid.BilanzsummePassiv ||
                        this.WpDefaultDocumentId == WpDefaultDocumentGuid.GesamtleistungGuV || this.WpDefaultDocumentId == WpDefaultDocumentGuid.LaengsKategorieSB) {
                        return true;
                    }
                }
                return false;
            }
        }

        ///<summary>
        /// Liefert <see langword="TRUE"/>, falls für das Arbeitspapier eine spezielle Übernahme gilt.
        /// </summary>
        /// <remarks>
        /// Mitunterzeichner-Prüfungsbericht und Auftragsbegleitende Qualitätssicherung
        /// </remarks>
        public bool HasSpecialTransfer {
            get {
                if (this.WpDefaultDocumentId.HasValue == true) {
                    return this.WpDefaultDocumentId.Equals(WpDefaultDocumentGuid.MitunterzeichnerPruefungsbericht) || this.WpDefaultDocumentId.Equals(WpDefaultDocumentGuid.AuftragsbegleitendeQualitaetssicherung);
                }
                return false;
            }
        }

        private bool IsAssignedDefaultDocument(WpDefaultDocument _dd) {
            Guid? defaultDocumentId = this.WpDefaultDocumentId;
            if (!defaultDocumentId.HasValue)
                return false;
            return _dd.Id == defaultDocumentId.Value;
        }

        private bool IsFormalfeldApplicable(WpFormalfeld _formfeld) =>
            _formfeld.WpDocumentId == this.Id;

        private bool IsFormalfeldRestricted(WpFormalfeld _formfeld) =>
            _formfeld.WpDocumentId == this.Id;
        #endregion
    }
}
