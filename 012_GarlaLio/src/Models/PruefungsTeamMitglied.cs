namespace GarlaLio.Models {
    
    
    /// <summary>
    /// Repräsentiert ein Prüfungsteam-Mitglied.
    /// </summary>
    [System.ComponentModel.DataObjectAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]
    [System.SerializableAttribute()]
    [Mindscape.LightSpeed.TableAttribute("PruefungsTeamMitglieder", IdColumnName="PruefungsTeamMitgliedId")]
    public class PruefungsTeamMitglied : Mindscape.LightSpeed.Entity<System.Guid> {
        
        [Mindscape.LightSpeed.ReverseAssociationAttribute("PruefungsTeamMitglied")]
        private readonly Mindscape.LightSpeed.EntityCollection<TimeManagementItem> _timeManagementItems = new Mindscape.LightSpeed.EntityCollection<TimeManagementItem>();
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _nachname;
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _vorname;
        
        private bool _isAssistent;
        
        private bool _isPruefer;
        
        private bool _isPruefungsleiter;
        
        private bool _isVerantwortlicherWp;
        
        private bool _isBerichtskritiker;
        
        private bool _isQualitaetssicherer;
        
        private bool _isArchived;
        
        private bool _isAuftragsbegleitenderQS;
        
        private bool _isMitunterzeichner;

        [Mindscape.LightSpeed.DependentAttribute(ValidatePresence=false)]
        private System.Guid _jahresabschlussId;
        
        public const string NachnameField = "Nachname";
        
        public const string VornameField = "Vorname";
        
        public const string IsAssistentField = "IsAssistent";
        
        public const string IsPrueferField = "IsPruefer";
        
        public const string IsPruefungsleiterField = "IsPruefungsleiter";
        
        public const string IsVerantwortlicherWpField = "IsVerantwortlicherWp";
        
        public const string IsBerichtskritikerField = "IsBerichtskritiker";
        
        public const string IsQualitaetssichererField = "IsQualitaetssicherer";
        
        public const string IsArchivedField = "IsArchived";
        
        public const string IsAuftragsbegleitenderQSField = "IsAuftragsbegleitenderQS";
        
        public const string IsMitunterzeichnerField = "IsMitunterzeichner";
        
        public const string JahresabschlussIdField = "JahresabschlussId";
        
        [Mindscape.LightSpeed.TransientAttribute()]
        private System.Guid _originalPruefungsTeamMitgliedId;
        
        [Mindscape.LightSpeed.ReverseAssociationAttribute("PruefungsTeamMitglieder")]
        private readonly Mindscape.LightSpeed.EntityHolder<Jahresabschluss> _jahresabschluss = new Mindscape.LightSpeed.EntityHolder<Jahresabschluss>();
        
        [Mindscape.LightSpeed.ReverseAssociationAttribute("PruefungsTeamMitgliedArchiv")]
        private readonly Mindscape.LightSpeed.EntityHolder<TimeManagementItem> _timeManagementItem = new Mindscape.LightSpeed.EntityHolder<TimeManagementItem>();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PruefungsTeamMitglied"/> class.
        /// </summary>
        public PruefungsTeamMitglied() {
        }

        public PruefungsTeamMitglied(PruefungsTeamMitglied member)
            : this()
        {
            
            Nachname = member.Nachname;
            Vorname = member.Vorname;
            
            IsAssistent = member.IsAssistent;
            IsPruefer = member.IsPruefer;
            IsPruefungsleiter = member.IsPruefungsleiter;
            IsVerantwortlicherWp = member.IsVerantwortlicherWp;
            IsBerichtskritiker = member.IsBerichtskritiker;
            IsQualitaetssicherer = member.IsQualitaetssicherer;
            IsAuftragsbegleitenderQS = member.IsAuftragsbegleitenderQS;
            IsMitunterzeichner = member.IsMitunterzeichner;
        }

        /// <summary>
        /// Gets a reference to the <see cref="TimeManagementItem"/>s entity collection.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Mindscape.LightSpeed.EntityCollection<TimeManagementItem> TimeManagementItems {
            get {
                return this.Get(_timeManagementItems);
            }
        }
        
        /// <summary>
        /// Gets or sets a reference to the <see cref="Jahresabschluss"/> entity, or <c>null</c> if no entity is referenced.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Jahresabschluss Jahresabschluss {
            get {
                return this.Get(_jahresabschluss);
            }
            set {
                this.Set(_jahresabschluss, value);
            }
        }
        
        /// <summary>
        /// Gets or sets a reference to the <see cref="TimeManagementItem"/> entity, or <c>null</c> if no entity is referenced.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public TimeManagementItem TimeManagementItem {
            get {
                return this.Get(_timeManagementItem);
            }
            set {
                this.Set(_timeManagementItem, value);
            }
        }
        
        /// <summary>
        /// Die Nachname-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Nachname {
            get {
                return this.Get(ref _nachname, "Nachname");
            }
            set {
                this.Set(ref _nachname, value, "Nachname");
            }
        }
        
        /// <summary>
        /// Die Vorname-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Vorname {
            get {
                return this.Get(ref _vorname, "Vorname");
            }
            set {
                this.Set(ref _vorname, value, "Vorname");
            }
        }
        
        /// <summary>
        /// Die IsAssistent-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAssistent {
            get {
                return this.Get(ref _isAssistent, "IsAssistent");
            }
            set {
                this.Set(ref _isAssistent, value, "IsAssistent");
            }
        }
        
        /// <summary>
        /// Die IsPruefer-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPruefer {
            get {
                return this.Get(ref _isPruefer, "IsPruefer");
            }
            set {
                this.Set(ref _isPruefer, value, "IsPruefer");
            }
        }
        
        /// <summary>
        /// Die IsPruefungsleiter-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPruefungsleiter {
            get {
                return this.Get(ref _isPruefungsleiter, "IsPruefungsleiter");
            }
            set {
                this.Set(ref _isPruefungsleiter, value, "IsPruefungsleiter");
            }
        }
        
        /// <summary>
        /// Die IsVerantwortlicherWp-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsVerantwortlicherWp {
            get {
                return this.Get(ref _isVerantwortlicherWp, "IsVerantwortlicherWp");
            }
            set {
                this.Set(ref _isVerantwortlicherWp, value, "IsVerantwortlicherWp");
            }
        }
        
        /// <summary>
        /// Die IsBerichtskritiker-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsBerichtskritiker {
            get {
                return this.Get(ref _isBerichtskritiker, "IsBerichtskritiker");
            }
            set {
                this.Set(ref _isBerichtskritiker, value, "IsBerichtskritiker");
            }
        }
        
        /// <summary>
        /// Die IsQualitaetssicherer-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsQualitaetssicherer {
            get {
                return this.Get(ref _isQualitaetssicherer, "IsQualitaetssicherer");
            }
            set {
                this.Set(ref _isQualitaetssicherer, value, "IsQualitaetssicherer");
            }
        }
        
        /// <summary>
        /// Die IsArchived-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsArchived {
            get {
                return this.Get(ref _isArchived, "IsArchived");
            }
            set {
                this.Set(ref _isArchived, value, "IsArchived");
            }
        }
        
        /// <summary>
        /// Die IsAuftragsbegleitenderQS-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAuftragsbegleitenderQS {
            get {
                return this.Get(ref _isAuftragsbegleitenderQS, "IsAuftragsbegleitenderQS");
            }
            set {
                this.Set(ref _isAuftragsbegleitenderQS, value, "IsAuftragsbegleitenderQS");
            }
        }
        
        /// <summary>
        /// Die IsMitunterzeichner-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsMitunterzeichner {
            get {
                return this.Get(ref _isMitunterzeichner, "IsMitunterzeichner");
            }
            set {
                this.Set(ref _isMitunterzeichner, value, "IsMitunterzeichner");
            }
        }
        
        /// <summary>
        /// Die JahresabschlussId-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Guid JahresabschlussId {
            get {
                return this.Get(ref _jahresabschlussId, "JahresabschlussId");
            }
            set {
                this.Set(ref _jahresabschlussId, value, "JahresabschlussId");
            }
        }
        
        public string VornameNachname {
            get { return Vorname + " " + Nachname; }
        }
        
        public string NachnameVorname {
            get { return Nachname + " " + Vorname; }
        }
        
        public int Position {
            get {
                int ret = 0;
                if (this.IsAuftragsbegleitenderQS)
                {
                    ret += 100;
                }
                if (this.IsQualitaetssicherer)
                {
                    ret += 10;
                }
                if (this.IsVerantwortlicherWp)
                {
                    ret += 20;
                }
                if (this.IsArchived)
                {
                    ret += 40;
                }
                if (this.IsPruefungsleiter)
                {
                    ret += 30;
                }
                if (this.IsBerichtskritiker)
                {
                    ret += 300;
                }
                if (this.IsMitunterzeichner)
                {
                    ret += 400;
                }
                return ret;
            }
        }
        
        public bool BelongsToCorePruefungsTeam {
            get {
                return ((this.IsMitunterzeichner || (this.IsBerichtskritiker || (this.IsPruefungsleiter || this.IsVerantwortlicherWp))));
            }
        }
        
        public bool BelongsToAdditionalPruefungsTeam {
            get {
                return ((this.IsAuftragsbegleitenderQS || this.IsQualitaetssicherer));
            }
        }
        
        public bool HasRole {
            get {
                return ((this.BelongsToCorePruefungsTeam || this.BelongsToAdditionalPruefungsTeam));
            }
        }
        
        public bool IsPruefungsTeamMitgliedValid {
            get {
                if (this.HasRole)
                {
                    return this.HasValidName;
                }
                return true;
            }
        }
        
        public bool HasValidName {
            get {
                return (!string.IsNullOrWhiteSpace(this.Vorname) && !string.IsNullOrWhiteSpace(this.Nachname));
            }
        }
        
        public static string InvalidMessage {
            get {
                return "Bitte geben Sie einen Nachnamen und Vornamen ein.";
            }
        }
        
        public System.Guid OriginalPruefungsTeamMitgliedId {
            get {
                return this._originalPruefungsTeamMitgliedId;
            }
            set {
                this._originalPruefungsTeamMitgliedId = value;
            }
        }
    }
}
