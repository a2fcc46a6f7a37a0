namespace GarlaLio.Models
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using Mindscape.LightSpeed;
    using Mindscape.LightSpeed.Linq;
    using Mindscape.LightSpeed.Validation;

    /// <summary>
    /// Repräsentiert einen Mandant.
    /// </summary>
    [System.ComponentModel.DataObjectAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]
    [System.SerializableAttribute()]
    [TableAttribute("Mandant", IdColumnName="MandantId")]
    public class Mandant : Entity<System.Guid>
    {
        [ReverseAssociationAttribute("Mandant")]
        [EagerLoadAttribute()]
        private readonly EntityCollection<Jahresabschluss> _jahresabschluesse = new EntityCollection<Jahresabschluss>();
        [ValidateLengthAttribute(0, 400)]
        private string _apVerweis;
        private System.Nullable<System.DateTime> _bearbeitetAm;
        private System.Nullable<System.Guid> _bearbeitetVonId;
        [ValidateLengthAttribute(0, 400)]
        private string _bearbeitetVonText;
        [ValidateLengthAttribute(0, 400)]
        private string _branche;
        private System.Nullable<bool> _fertigBearbeitet;
        private System.Nullable<bool> _istDatenuebernahme;
        [ValidateLengthAttribute(0, 400)]
        private string _mandantName;
        [ValidateLengthAttribute(0, 400)]
        private string _ort;
        [ValidateLengthAttribute(0, 10, Message="Die Postleitzahl darf aus maximal 10 Zeichen bestehen.")]
        private string _plz;
        private System.Nullable<bool> _rechtsformAg;
        private System.Nullable<bool> _rechtsformGmbH;
        private System.Nullable<bool> _rechtsformGmbhCoKg;
        private System.Nullable<bool> _rechtsformKmoAg;
        private System.Nullable<System.Guid> _rechtsformId;
        private System.Nullable<bool> _rechtsformSonstige;
        [ValidateLengthAttribute(0, 100)]
        private string _rechtsformSonstigeName;
        [ValidateLengthAttribute(0, 400)]
        private string _strasse;
        private System.Nullable<decimal> _version;
        [ValidateLengthAttribute(0, 400)]
        private string _mandantNo;
        
        public const string ApVerweisField = "ApVerweis";
        public const string BearbeitetAmField = "BearbeitetAm";
        public const string BearbeitetVonIdField = "BearbeitetVonId";
        public const string BearbeitetVonTextField = "BearbeitetVonText";
        public const string BrancheField = "Branche";
        public const string FertigBearbeitetField = "FertigBearbeitet";
        public const string IstDatenuebernahmeField = "IstDatenuebernahme";
        public const string MandantNameField = "MandantName";
        public const string OrtField = "Ort";
        public const string PlzField = "Plz";
        public const string RechtsformAgField = "RechtsformAg";
        public const string RechtsformGmbHField = "RechtsformGmbH";
        public const string RechtsformGmbhCoKgField = "RechtsformGmbhCoKg";
        public const string RechtsformKmoAgField = "RechtsformKmoAg";
        public const string RechtsformIdField = "RechtsformId";
        public const string RechtsformSonstigeField = "RechtsformSonstige";
        public const string RechtsformSonstigeNameField = "RechtsformSonstigeName";
        public const string StrasseField = "Strasse";
        public const string VersionField = "Version";
        public const string MandantNoField = "MandantNo";
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Mandant"/> class.
        /// </summary>
        public Mandant()
        {
        }
        
        /// <summary>
        /// Gets a reference to the <see cref="Jahresabschluss"/>s entity collection.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EntityCollection<Jahresabschluss> Jahresabschluesse
        {
            get
            {
                return this.Get(_jahresabschluesse);
            }
        }
        
        /// <summary>
        /// Die APVerweis-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ApVerweis
        {
            get
            {
                return this.Get(ref _apVerweis, "ApVerweis");
            }
            set
            {
                this.Set(ref _apVerweis, value, "ApVerweis");
            }
        }
        
        /// <summary>
        /// Die BearbeitetAm-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<System.DateTime> BearbeitetAm
        {
            get
            {
                return this.Get(ref _bearbeitetAm, "BearbeitetAm");
            }
            set
            {
                this.Set(ref _bearbeitetAm, value, "BearbeitetAm");
            }
        }
        
        /// <summary>
        /// Die BearbeitetVonId-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<System.Guid> BearbeitetVonId
        {
            get
            {
                return this.Get(ref _bearbeitetVonId, "BearbeitetVonId");
            }
            set
            {
                this.Set(ref _bearbeitetVonId, value, "BearbeitetVonId");
            }
        }
        
        /// <summary>
        /// Die BearbeitetVonText-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string BearbeitetVonText
        {
            get
            {
                return this.Get(ref _bearbeitetVonText, "BearbeitetVonText");
            }
            set
            {
                this.Set(ref _bearbeitetVonText, value, "BearbeitetVonText");
            }
        }
        
        /// <summary>
        /// Die Branche-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Branche
        {
            get
            {
                return this.Get(ref _branche, "Branche");
            }
            set
            {
                this.Set(ref _branche, value, "Branche");
            }
        }
        
        /// <summary>
        /// Die FertigBearbeitet-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<bool> FertigBearbeitet
        {
            get
            {
                return this.Get(ref _fertigBearbeitet, "FertigBearbeitet");
            }
            set
            {
                this.Set(ref _fertigBearbeitet, value, "FertigBearbeitet");
            }
        }
        
        /// <summary>
        /// Die IstDatenuebernahme-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<bool> IstDatenuebernahme
        {
            get
            {
                return this.Get(ref _istDatenuebernahme, "IstDatenuebernahme");
            }
            set
            {
                this.Set(ref _istDatenuebernahme, value, "IstDatenuebernahme");
            }
        }
        
        /// <summary>
        /// Die MandantName-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MandantName
        {
            get
            {
                return this.Get(ref _mandantName, "MandantName");
            }
            set
            {
                this.Set(ref _mandantName, value, "MandantName");
            }
        }
        
        /// <summary>
        /// Die Ort-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Ort
        {
            get
            {
                return this.Get(ref _ort, "Ort");
            }
            set
            {
                this.Set(ref _ort, value, "Ort");
            }
        }
        
        /// <summary>
        /// Die Plz-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Plz
        {
            get
            {
                return this.Get(ref _plz, "Plz");
            }
            set
            {
                this.Set(ref _plz, value, "Plz");
            }
        }
        
        /// <summary>
        /// Die RechtsformAg-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<bool> RechtsformAg
        {
            get
            {
                return this.Get(ref _rechtsformAg, "RechtsformAg");
            }
            set
            {
                this.Set(ref _rechtsformAg, value, "RechtsformAg");
            }
        }
        
        /// <summary>
        /// Die RechtsformGmbH-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<bool> RechtsformGmbH
        {
            get
            {
                return this.Get(ref _rechtsformGmbH, "RechtsformGmbH");
            }
            set
            {
                this.Set(ref _rechtsformGmbH, value, "RechtsformGmbH");
            }
        }
        
        /// <summary>
        /// Die RechtsformGmbhCoKg-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<bool> RechtsformGmbhCoKg
        {
            get
            {
                return this.Get(ref _rechtsformGmbhCoKg, "RechtsformGmbhCoKg");
            }
            set
            {
                this.Set(ref _rechtsformGmbhCoKg, value, "RechtsformGmbhCoKg");
            }
        }
        
        /// <summary>
        /// Die RechtsformKmoAg-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<bool> RechtsformKmoAg
        {
            get
            {
                return this.Get(ref _rechtsformKmoAg, "RechtsformKmoAg");
            }
            set
            {
                this.Set(ref _rechtsformKmoAg, value, "RechtsformKmoAg");
            }
        }
        
        /// <summary>
        /// Die RechtsformId-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<System.Guid> RechtsformId
        {
            get
            {
                return this.Get(ref _rechtsformId, "RechtsformId");
            }
            set
            {
                this.Set(ref _rechtsformId, value, "RechtsformId");
            }
        }
        
        /// <summary>
        /// Die RechtsformSonstige-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<bool> RechtsformSonstige
        {
            get
            {
                return this.Get(ref _rechtsformSonstige, "RechtsformSonstige");
            }
            set
            {
                this.Set(ref _rechtsformSonstige, value, "RechtsformSonstige");
            }
        }
        
        /// <summary>
        /// Die RechtsformSonstigeName-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RechtsformSonstigeName
        {
            get
            {
                return this.Get(ref _rechtsformSonstigeName, "RechtsformSonstigeName");
            }
            set
            {
                this.Set(ref _rechtsformSonstigeName, value, "RechtsformSonstigeName");
            }
        }
        
        /// <summary>
        /// Die Strasse-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Strasse
        {
            get
            {
                return this.Get(ref _strasse, "Strasse");
            }
            set
            {
                this.Set(ref _strasse, value, "Strasse");
            }
        }
        
        /// <summary>
        /// Die Version-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<decimal> Version
        {
            get
            {
                return this.Get(ref _version, "Version");
            }
            set
            {
                this.Set(ref _version, value, "Version");
            }
        }
        
        /// <summary>
        /// Die MandantNo-Eigenschaft.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MandantNo
        {
            get
            {
                return this.Get(ref _mandantNo, "MandantNo");
            }
            set
            {
                this.Set(ref _mandantNo, value, "MandantNo");
            }
        }
        
        [TransientAttribute()]
        private System.Guid originalMandantId;
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This property is used from the Mandantenverwaltung dialog, the solution does not recogn" +
            "ise this usage.")]
        public System.Guid OriginalMandantId
        {
            get
            {
                return this.originalMandantId;
            }
            set
            {
                this.originalMandantId = value;
            }
        }
        
        public bool IsRechtsformDefined
        {
            get
            {
                if (((this._rechtsformAg == true) || (this._rechtsformGmbH == true) || (this._rechtsformGmbhCoKg == true) || (this._rechtsformKmoAg == true) || ((this._rechtsformSonstige == true) && (string.IsNullOrWhiteSpace(this._rechtsformSonstigeName) == false))))
                {
                    return true;
                }
                return false;
            }
        }
        
        public string GetRechtsformAsString()
        {
            string ret = "GmbH";
            if (((this._rechtsformAg != null) && (this._rechtsformAg == true)))
            {
                ret = "AG";
            }
            else
            {
                if ((((this._rechtsformGmbH ?? null)) != null && _rechtsformGmbH == true))
                {
                    ret = "GmbH";
                }
                else
                {
                    if ((((this._rechtsformGmbhCoKg ?? null)) != null && _rechtsformGmbhCoKg == true))
                    {
                        ret = "GmbH & Co KG";
                    }
                    else
                    {
                        if ((_rechtsformKmoAg == true))
                        {
                            ret = "KMO AG";
                        }
                        else
                        {
                            if ((((this._rechtsformSonstige ?? null)) != null && _rechtsformSonstige == true))
                            {
                                ret = this._rechtsformSonstigeName;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        
        public int GetRechtsform()
        {
            int ret = 0;
            if (((this._rechtsformAg ?? null) != null)
             && (_rechtsformAg == true))
            {
                ret = 2;
            }
            else
            {
                if (((this._rechtsformGmbH ?? null) != null)
                 && (_rechtsformGmbH == true))
                {
                    ret = 1;
                }
                else
                {
                    if (((this._rechtsformGmbhCoKg ?? null) != null)
                     && (_rechtsformGmbhCoKg == true))
                    {
                        ret = 3;
                    }
                    else
                    {
                        if (((this._rechtsformSonstige ?? null) != null)
                         && (_rechtsformSonstige == true))
                        {
                            ret = 4;
                        }
                        else
                        {
                            if (((this._rechtsformKmoAg ?? null) != null)
                             && (_rechtsformKmoAg == true))
                            {
                                ret = 5;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        
        public string GetMandantNameWithRechtsform()
        {
            string rechtsform = this.GetRechtsformAsString();
            if ((string.IsNullOrWhiteSpace(rechtsform) == false))
            {
                if ((this.MandantName != null) && (this.MandantName.EndsWith(rechtsform) == false))
                {
                    return (this.MandantName + (" " + rechtsform));
                }
            }
            return MandantName;
        }
    }
}
