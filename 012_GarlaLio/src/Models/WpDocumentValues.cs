using System.IO;
using System.Windows.Documents;

namespace GarlaLio.Models
{
    /// <summary>
    /// Represents a record in the WpDocumentValuesWpServer table
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506")]
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]
    [global::System.ComponentModel.DataObjectAttribute()]
    [global::Mindscape.LightSpeed.TableAttribute(IdentityMethod=global::Mindscape.LightSpeed.IdentityMethod.GuidComb)]
    public partial class WpDocumentValue : global::Mindscape.LightSpeed.Entity<global::System.Guid>
    {
        public const string PersistenceIdField = "PersistenceId";
        public const string ControlValueField = "ControlValue";
        public const string ControlValueBlobField = "ControlValueBlob";
        public const string ContextIdField = "ContextId";
        public const string NeedsConfirmationField = "NeedsConfirmation";
        public const string WpDocumentIdField = "WpDocumentId";
        public const string DetailWpDocumentIdField = "DetailWpDocumentId";
        public const string UpdatedOnField = "UpdatedOn";
        
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpDocumentValue")]
        private readonly global::Mindscape.LightSpeed.EntityCollection<global::GarlaLio.Models.Note> _notes = new global::Mindscape.LightSpeed.EntityCollection<global::GarlaLio.Models.Note>();
        
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("WpDocumentValues")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<global::GarlaLio.Models.WpDocument> _wpDocument = new global::Mindscape.LightSpeed.EntityHolder<global::GarlaLio.Models.WpDocument>();

        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("DetailWpDocumentValues")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<global::GarlaLio.Models.WpDocument> _detailWpDocument = new global::Mindscape.LightSpeed.EntityHolder<global::GarlaLio.Models.WpDocument>();
        
        /// <summary>
        /// Indexed for queries; validation limits it to 250 characters.
        /// </summary>
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        [global::Mindscape.LightSpeed.IndexedAttribute()]
        private string _persistenceId;
        
        /// <summary>
        /// Plain-text column with a validation limit of 1,000,000,000 characters. The formatted
        /// content lives in ControlValueBlob.
        /// </summary>
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 1000000000)]
        private string _controlValue;
        
        /// <summary>
        /// Holds XAML produced by TextRange.Save with DataFormats.Xaml, and is read back the same
        /// way.
        /// </summary>
        private byte[] _controlValueBlob;
        
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        [global::Mindscape.LightSpeed.IndexedAttribute()]
        private string _contextId;
        
        private bool _needsConfirmation;
        
        [global::Mindscape.LightSpeed.DependentAttribute(ValidatePresence=false)]
        private global::System.Guid _wpDocumentId;
        
        private global::System.Nullable<global::System.Guid> _detailWpDocumentId;
        
        /// <summary>
        /// This class never assigns it, and UpdatedOn has no setter.
        /// </summary>
        private readonly System.DateTime _updatedOn;

        /// <summary>
        /// XAML for a document holding one empty paragraph. It is built once per AppDomain and
        /// handed to every new instance as the default blob.
        /// </summary>
        private static readonly byte[] EmptyDocumentBlob;

        static WpDocumentValue()
        {
            System.Windows.Documents.FlowDocument flowDocument = new System.Windows.Documents.FlowDocument();
            flowDocument.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run("")));
            byte[] block = new byte[0];
            System.Windows.Documents.TextRange range = new System.Windows.Documents.TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
            using (MemoryStream stream = new MemoryStream())
            {
                // Passing true for preserveTextElements keeps the paragraph structure, so the blob
                // reloads as a full document, not bare text.
                range.Save(stream, System.Windows.DataFormats.Xaml, true);
                block = stream.ToArray();
            }
            EmptyDocumentBlob = block;
        }
        
        /// <summary>
        /// New values start with the shared empty-document blob and do not need confirmation. The
        /// association holders are recreated here on top of the field initializers.
        /// </summary>
        public WpDocumentValue()
        {
            _notes = new Mindscape.LightSpeed.EntityCollection<Note>();
            _wpDocument = new Mindscape.LightSpeed.EntityHolder<WpDocument>();
            _detailWpDocument = new Mindscape.LightSpeed.EntityHolder<WpDocument>();
            this.ControlValueBlob = EmptyDocumentBlob;
            this.NeedsConfirmation = false;
        }
        
        /// <summary>
        /// For detail values, only DetailWpDocumentId is set; the WpDocument association stays
        /// empty.
        /// </summary>
        public WpDocumentValue(string persistenceId, string contextId, System.Nullable<System.Guid> detailWpDocumentId) : 
                this()
        {
            this.PersistenceId = persistenceId;
            this.ContextId = contextId;
            this.DetailWpDocumentId = detailWpDocumentId;
        }
        
        /// <summary>
        /// Links the owning document object directly instead of by id.
        /// </summary>
        public WpDocumentValue(WpDocument wpDocument, string persistenceId, string contextId) : 
                this()
        {
            this.WpDocument = wpDocument;
            this.PersistenceId = persistenceId;
            this.ContextId = contextId;
        }
        
        /// <summary>
        /// Does not chain to this(), so association holders come only from the field initializers.
        /// Id, Notes, ControlValue and the DetailWpDocument object are not copied; only
        /// DetailWpDocumentId is.
        /// </summary>
        public WpDocumentValue(GarlaLio.Models.WpDocumentValue oldValue)
        {
            this.ContextId = oldValue.ContextId;
            this.WpDocumentId = oldValue.WpDocumentId;
            this.ControlValueBlob = oldValue.ControlValueBlob;
            this.NeedsConfirmation = oldValue.NeedsConfirmation;
            this.PersistenceId = oldValue.PersistenceId;
            this.WpDocument = oldValue.WpDocument;
            this.DetailWpDocumentId = oldValue.DetailWpDocumentId;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Mindscape.LightSpeed.EntityCollection<global::GarlaLio.Models.Note> Notes
        {
            get
            {
                return this.Get(_notes);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::GarlaLio.Models.WpDocument WpDocument
        {
            get
            {
                return this.Get(_wpDocument);
            }
            set
            {
                this.Set(_wpDocument, value);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::GarlaLio.Models.WpDocument DetailWpDocument
        {
            get
            {
                return this.Get(_detailWpDocument);
            }
            set
            {
                this.Set(_detailWpDocument, value);
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PersistenceId
        {
            get
            {
                return this.Get(ref _persistenceId, "PersistenceId");
            }
            set
            {
                this.Set(ref _persistenceId, value, "PersistenceId");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ControlValue
        {
            get
            {
                return this.Get(ref _controlValue, "ControlValue");
            }
            set
            {
                this.Set(ref _controlValue, value, "ControlValue");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] ControlValueBlob
        {
            get
            {
                return this.Get(ref _controlValueBlob, "ControlValueBlob");
            }
            set
            {
                this.Set(ref _controlValueBlob, value, "ControlValueBlob");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ContextId
        {
            get
            {
                return this.Get(ref _contextId, "ContextId");
            }
            set
            {
                this.Set(ref _contextId, value, "ContextId");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool NeedsConfirmation
        {
            get
            {
                return this.Get(ref _needsConfirmation, "NeedsConfirmation");
            }
            set
            {
                this.Set(ref _needsConfirmation, value, "NeedsConfirmation");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Guid WpDocumentId
        {
            get
            {
                return this.Get(ref _wpDocumentId, "WpDocumentId");
            }
            set
            {
                this.Set(ref _wpDocumentId, value, "WpDocumentId");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<global::System.Guid> DetailWpDocumentId
        {
            get
            {
                return this.Get(ref _detailWpDocumentId, "DetailWpDocumentId");
            }
            set
            {
                this.Set(ref _detailWpDocumentId, value, "DetailWpDocumentId");
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.DateTime UpdatedOn
        {
            get
            {
                return _updatedOn;
            }
        }

        /// <summary>
        /// Indicates, if the control value is a empty string.
        /// </summary>
        public bool IsDocumentEmpty
        {
            get
            {
                // A null blob counts as empty without being parsed.
                if (this.ControlValueBlob == null)
                {
                    return true;
                }
                var flowDocument = new System.Windows.Documents.FlowDocument();
                var range = new System.Windows.Documents.TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                using (MemoryStream stream = new MemoryStream(ControlValueBlob))
                {
                    // TextRange.Load throws if the bytes are not valid XAML content, so this
                    // property throws instead of returning a value.
                    range.Load(stream, System.Windows.DataFormats.Xaml);
                }
                string value = range.Text;
                // Text that is only whitespace counts as empty, including the line break an empty
                // paragraph yields. The default blob therefore reports true.
                return value.Trim() == "";
            }
        }

        /// <summary>
        /// Indicates, if this wpDocumentValue is new and the 
        /// control value is an empty string.
        /// </summary>
        public bool IsNewAndEmpty
        {
            get
            {
                // True only for an unsaved entity that is already in its document's value
                // collection and has no text. WpDocument must be set before this is read.
                return this.EntityState == global::Mindscape.LightSpeed.EntityState.New
                    && WpDocument.WpDocumentValues.Contains(this)
                    && IsDocumentEmpty;
            }
        }

        /// <summary>
        /// Returns the plain text of the blob with formatting dropped, or "" when the blob is null.
        /// Each paragraph contributes a trailing line break.
        /// </summary>
        public string GetControlValueBlobAsString()
        {
            string value = "";

            if (this.ControlValueBlob != null)
            {
                var flowDocument = new System.Windows.Documents.FlowDocument();
                var range = new System.Windows.Documents.TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                using (MemoryStream stream = new MemoryStream(ControlValueBlob))
                {
                    range.Load(stream, System.Windows.DataFormats.Xaml);
                }
                value = range.Text;
            }
            return value;
        }

        /// <summary>
        /// Replaces the whole blob with a one-paragraph document holding text, so any earlier
        /// formatting is lost. The shape matches EmptyDocumentBlob, so the same load and empty
        /// checks apply.
        /// </summary>
        public void SetTextAsBlob(string text)
        {
            var flowDocument = new System.Windows.Documents.FlowDocument();
            flowDocument.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run("")));
            System.Windows.Documents.TextRange range = new System.Windows.Documents.TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
            range.Text = text;
            TextRange range2 = range;

            using (MemoryStream stream = new MemoryStream())
            {
                range2.Save(stream, System.Windows.DataFormats.Xaml, true);
                this.ControlValueBlob = stream.ToArray();
            }
        }
    }
}
