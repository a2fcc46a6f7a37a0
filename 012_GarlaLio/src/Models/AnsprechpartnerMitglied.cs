namespace GarlaLio.Models {
    
    
    /// <summary>
    /// Repräsentiert ein Ansprechpartner-Mitglied.
    /// </summary>
    [System.ComponentModel.DataObjectAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]
    [System.SerializableAttribute()]
    [Mindscape.LightSpeed.TableAttribute("AnsprechpartnerMitglieder", IdColumnName="AnsprechpartnerMitgliedId")]
    public class AnsprechpartnerMitglied : Mindscape.LightSpeed.Entity<System.Guid> {
        
        [Mindscape.LightSpeed.ReverseAssociationAttribute("AnsprechpartnerMitglieder")]
        private readonly Mindscape.LightSpeed.EntityHolder<Jahresabschluss> _jahresabschluss = new Mindscape.LightSpeed.EntityHolder<Jahresabschluss>();
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _eMail;
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _fax;
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 4000)]
        private string _funktion;
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _handy;
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _nachname;
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _telefon;
        
        [Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 400)]
        private string _vorname;
        
        [Mindscape.LightSpeed.DependentAttribute(ValidatePresence=false)]
        private System.Guid _jahresabschlussId;
        
        public const string EMailField = "EMail";
        
        public const string FaxField = "Fax";
        
        public const string FunktionField = "Funktion";
        
        public const string HandyField = "Handy";
        
        public const string NachnameField = "Nachname";
        
        public const string TelefonField = "Telefon";
        
        public const string VornameField = "Vorname";
        
        public const string JahresabschlussIdField = "JahresabschlussId";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AnsprechpartnerMitglied"/> class.
        /// </summary>
        public AnsprechpartnerMitglied() {
        }

        public AnsprechpartnerMitglied(AnsprechpartnerMitglied member)
            : this()
        {
            
            EMail = member.EMail;
            Fax = member.Fax;
            Funktion = member.Funktion;
            Handy = member.Handy;
            Nachname = member.Nachname;
            Telefon = member.Telefon;
            Vorname = member.Vorname;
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
        /// Die EMail-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EMail {
            get {
                return this.Get(ref _eMail, "EMail");
            }
            set {
                this.Set(ref _eMail, value, "EMail");
            }
        }
        
        /// <summary>
        /// Die Fax-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Fax {
            get {
                return this.Get(ref _fax, "Fax");
            }
            set {
                this.Set(ref _fax, value, "Fax");
            }
        }
        
        /// <summary>
        /// Die Funktion-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Funktion {
            get {
                return this.Get(ref _funktion, "Funktion");
            }
            set {
                this.Set(ref _funktion, value, "Funktion");
            }
        }
        
        /// <summary>
        /// Die Handy-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Handy {
            get {
                return this.Get(ref _handy, "Handy");
            }
            set {
                this.Set(ref _handy, value, "Handy");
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
        /// Die Telefon-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Telefon {
            get {
                return this.Get(ref _telefon, "Telefon");
            }
            set {
                this.Set(ref _telefon, value, "Telefon");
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
    }
}
