/*
 * Persists a file attachment as a LightSpeed entity and carries the transient UI state for its
 * load progress. Persisted fields and their field-name constants are read and written through the
 * entity's Get/Set helpers. The URI constructor derives FilePath, using NormalizeOfEncodedUrl for
 * absolute URIs, and GetRealFilePath later swaps the RootDir placeholder for the root that
 * ContextParams.GetRootForDav returns. Progress works as a cycle: StartLoadProgress hands out one
 * ProgressReporter, its callback IncreaseCurrentLoadPercentage drives ProgressVisibility,
 * CurrentLoadPercentage and AttachmentTextGridColumnSpan, and a report with IsFinished set frees
 * the slot for the next StartLoadProgress.
 */
using Mindscape.LightSpeed.Linq;
using System;
using System.ComponentModel;
using DateTime = System.DateTime;
using Char = System.Char;
using Object = System.Object;
using Guid = System.Guid;
using Mindscape.LightSpeed;
using MinoTia;
using System.Windows;
using GarlaLio.Commands;
using GarlaLio.Helpers.Progress;
using GarlaLio.Interface;
using GarlaLio.Models.Attachments;
using Unity;
using System.Windows.Input;

namespace GarlaLio.Models {
    [Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LightSpeedModelGenerator", "1.0.0.0")]       
    [global::System.ComponentModel.DataObject()]
    public partial class Attachment : global::Mindscape.LightSpeed.Entity<global::System.Guid>, ISynAttachment
    {

        /// <summary>
        /// Sets the view state that exists before any load: progress hidden, text at its default
        /// column span, and the cancel command bound to CancelLoadProgress.
        /// </summary>
        public Attachment()
        {
            _isVisible = false;
            _progressVisibility = Visibility.Hidden;
            _attachmentTextGridColumnSpan = DefaultAttachmentTextColumnSpan;
            _cancelLoadProgressCommand = new DelegateCommand(CancelLoadProgress);
        }

        /// <summary>
        /// Runs the default constructor first, so every instance built here also has the progress
        /// defaults and cancel command. fileUri must not be null, because a non-absolute value
        /// reaches StartsWith.
        /// </summary>
        public Attachment(string fileUri, string contextId, string contextId2) : this()
        {
            this.Filename = string.Empty;
            this.ContextId = contextId;
            this.ContextId2 = contextId2;

            // An absolute URI is unescaped first and then normalised, so for example "%20" in the
            // input is stored as a space in FilePath.
            if (Uri.IsWellFormedUriString(fileUri, UriKind.Absolute))
            {
                this.FilePath = NormalizeOfEncodedUrl(Uri.UnescapeDataString(fileUri));
                return;
            }

            // A path that is not an absolute URI is kept only when it starts with the RootDir
            // placeholder; any other value leaves FilePath unassigned.
            if (fileUri.StartsWith(RootDir))
            {
                this.FilePath = fileUri;
            }
        }

        #region Associations

        /// <summary>
        /// The holder is paired with the Attachments collection on WpDocument, and the WpDocument
        /// property reads and writes through it.
        /// </summary>
        [global::Mindscape.LightSpeed.ReverseAssociationAttribute("Attachments")]
        private readonly global::Mindscape.LightSpeed.EntityHolder<WpDocument> _wpDocument = new global::Mindscape.LightSpeed.EntityHolder<WpDocument>();

        [global::System.Diagnostics.DebuggerNonUserCode]
        public WpDocument WpDocument
        {
            get { return this.Get(_wpDocument);}
            set { this.Set(_wpDocument, value); }
        }


        #endregion
        #region Fields

        /// <summary>
        /// The length validators allow empty values and cap names at 250 characters and paths and
        /// other texts at 1024.
        /// </summary>
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        private string _filename;
        /// <summary>
        /// The content bytes are fetched only when a query asks for the WithFileContent aggregate,
        /// so ordinary loads leave them unloaded.
        /// </summary>
        [global::Mindscape.LightSpeed.EagerLoadAttribute(AggregateName = "WithFileContent")]
        private byte[] _fileContent;
        private bool _isFilestream;
        /// <summary>
        /// Transient fields are kept in memory only and are not stored with the entity.
        /// </summary>
        [global::Mindscape.LightSpeed.TransientAttribute]
        private bool _isOpened;
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 1024)]
        [global::Mindscape.LightSpeed.TransientAttribute]
        private string _tempFilename;
        [global::Mindscape.LightSpeed.TransientAttribute]
        private DateTime? _fileTimeStamp;
        [global::Mindscape.LightSpeed.TransientAttribute]
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 1024)]
        private string _fileInfo;
        [global::Mindscape.LightSpeed.TransientAttribute]
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 1024)]
        private string _fileMD5Hash;
        private bool _isReadOnly;
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 1024)]
        private string _filePath;
        /// <summary>
        /// ContextId is indexed, so lookups by context can use an index.
        /// </summary>
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        [global::Mindscape.LightSpeed.IndexedAttribute]
        private string _contextId;
        [global::Mindscape.LightSpeed.Validation.ValidateLengthAttribute(0, 250)]
        private string _contextId2;
        /// <summary>
        /// The foreign key to WpDocument is dependent, but a missing value does not fail
        /// validation.
        /// </summary>
        [global::Mindscape.LightSpeed.DependentAttribute(ValidatePresence = false)]
        private Guid _wpDocumentId;
        private readonly DateTime _createdOn;
        private readonly DateTime _updatedOn;

        /// <summary>
        /// Marks a path stored relative to a root directory; GetRealFilePath replaces it when the
        /// path is resolved.
        /// </summary>
        public const string RootDir = "?ROOTDIR?";


        #region Complete Filename

        public const string FilenameField = "Filename";

        #endregion


        #region Filecontent

        public const string FileContentField = "FileContent";

        #endregion
        #region Indicators

        public const string IsOpenedField = "IsOpened";

        public const string TempFilenameField = "TempFilename";

        public const string FileTimeStampField = "FileTimeStamp";
        #endregion

        #region Additional Infos

        public const string FileInfoField = "FileInfo";
        #endregion

        #region FileMD5Hash

        public const string FileMD5HashField = "FileMD5Hash";
        #endregion



        #region IsReadOnly
        public const string IsReadOnlyField = "IsReadOnly";

        #endregion


        #region File Path

        public const string FilePathField = "FilePath";

        #endregion

        #region Is Filestream

        public const string IsFilestreamField = "IsFilestream";

        #endregion

        public const string ContextIdField = "ContextId";

        public const string ContextId2Field = "ContextId2";

        public const string WpDocumentIdField = "WpDocumentId";

        #region CreatedOn
        public const string CreatedOnField = "CreatedOn";
        #endregion
        
        #region UpdatedOn
        public const string UpdatedOnField = "UpdatedOn";

        #endregion

        #region Complete Filename

        /// <summary>
        /// Each persisted property goes through the entity's Get/Set with its field name, which
        /// lets LightSpeed track the change under that name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string Filename
        {
            get { return this.Get(ref _filename, "Filename"); }
            set { this.Set(ref _filename, value, "Filename"); }
        }


        #endregion


        #region Filecontent

        [global::System.Diagnostics.DebuggerNonUserCode]
        public byte[] FileContent
        {
            get { return this.Get(ref _fileContent, "FileContent"); }
            set { this.Set(ref _fileContent, value, "FileContent"); }
        }


        #endregion
        #region Indicators

        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsFilestream
        {
            get { return this.Get(ref _isFilestream, "IsFilestream"); }
            set { this.Set(ref _isFilestream, value, "IsFilestream"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsOpened
        {
            get { return this.Get(ref _isOpened, "IsOpened"); }
            set { this.Set(ref _isOpened, value, "IsOpened"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string TempFilename
        {
            get { return this.Get(ref _tempFilename, "TempFilename"); }
            set { this.Set(ref _tempFilename, value, "TempFilename"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public DateTime? FileTimeStamp
        {
            get { return this.Get(ref _fileTimeStamp, "FileTimeStamp"); }
            set { this.Set(ref _fileTimeStamp, value, "FileTimeStamp"); }
        }
        #endregion

        #region Additional Infos
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string FileInfo
        {
            get { return this.Get(ref _fileInfo, "FileInfo"); }
            set { this.Set(ref _fileInfo, value, "FileInfo"); }
        }
        #endregion


        #region FileMD5Hash
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string FileMD5Hash
        {
            get { return this.Get(ref _fileMD5Hash, "FileMD5Hash"); }
            set { this.Set(ref _fileMD5Hash, value, "FileMD5Hash"); }
        }
        #endregion


		#region Is Read Only
		[global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsReadOnly
        {
            get { return this.Get(ref _isReadOnly, "IsReadOnly"); }
            set { this.Set(ref _isReadOnly, value, "IsReadOnly"); }
        }
        #endregion


        #region File Path
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string FilePath
        {
            get { return this.Get(ref _filePath, "FilePath"); }
            set { this.Set(ref _filePath, value, "FilePath"); }
        }
        #endregion
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string ContextId
        {
            get { return this.Get(ref _contextId, "ContextId"); }
            set { this.Set(ref _contextId, value, "ContextId"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public string ContextId2
        {
            get { return this.Get(ref _contextId2, "ContextId2"); }
            set { this.Set(ref _contextId2, value, "ContextId2"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public Guid WpDocumentId
        {
            get { return this.Get(ref _wpDocumentId, "WpDocumentId"); }
            set { this.Set(ref _wpDocumentId, value, "WpDocumentId"); }
        }
        [global::System.Diagnostics.DebuggerNonUserCode]
        public DateTime CreatedOn
        {
            get { return this._createdOn; }
        }
        #region UpdatedOn
        [global::System.Diagnostics.DebuggerNonUserCode]
        public DateTime UpdatedOn
        {
            get { return this._updatedOn; }
        }
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Ersetzt den Teil der Uri ab dem Schema-Präfix (":///") für bekannte Sonderfälle
        /// </summary>
        private static string NormalizeOfEncodedUrl(string relativeUri)
        {
            // Null and empty inputs are returned unchanged.
            if (string.IsNullOrEmpty(relativeUri))
                return relativeUri;

            string strUri = relativeUri;

            const string HttpDavUrlScemaPrefixFormat = ":///";

            // Only the first ":///" counts; the rest of the string is treated as the stem even if
            // it holds another.
            int posOfHttpDavUrlScemaPrefix = strUri.IndexOf(
                HttpDavUrlScemaPrefixFormat, StringComparison.CurrentCultureIgnoreCase);//"cdav:///G12345678_20090809_O.zip"

            if (posOfHttpDavUrlScemaPrefix == -1)//enthält kein ":///"
            {
                return strUri;
            }

            posOfHttpDavUrlScemaPrefix += HttpDavUrlScemaPrefixFormat.Length;
            string uriTarget = strUri.Substring(0, posOfHttpDavUrlScemaPrefix);
            string strUriStem = strUri.Substring(posOfHttpDavUrlScemaPrefix,
                strUri.Length - posOfHttpDavUrlScemaPrefix);

            //Sonderregel für tatsächlich vorkommende Dateinamen
            switch (strUriStem)
            {
                // Exactly two stems are rewritten to fixed replacements; any other stem falls
                // through unchanged.
                case "G50000000_20100608_59277e3d.ug.bcm.ignition.zip":
                    strUriStem = "G50000000_20091231_1127a31c.ug.bcm.ignition";
                    break;
                case "G50000000_20100622_f0b9acf9.ug.bcm.ignition.zip":
                    strUriStem = "G50000000_20091231_9d98ecde.ug.bcm.ignition";
                    break;
            }

            // The prefix is reattached unchanged, so only the part after ":///" can differ from
            // the input.
            return uriTarget + strUriStem;
        }
		#endregion

        #region Load Indicators
        /// <summary>
        /// The load-indicator state below is transient and exists only for the view.
        /// </summary>
        [global::Mindscape.LightSpeed.TransientAttribute]
        private bool _isVisible;
        [global::Mindscape.LightSpeed.TransientAttribute]
        private Visibility _progressVisibility;
        [global::Mindscape.LightSpeed.TransientAttribute]
        private double _currentLoadPercentage;
        [global::Mindscape.LightSpeed.TransientAttribute]
        private ProgressReporter<AttachmentLoadProgressInfo> _currentProgressReporter;
        [global::Mindscape.LightSpeed.TransientAttribute]
        private readonly ICommand _cancelLoadProgressCommand;
        [global::Mindscape.LightSpeed.TransientAttribute]
        private int _attachmentTextGridColumnSpan;

        public bool IsVisible
        {
            // An attachment with no WpDocument always reports visible, whatever was last set.
            get => this.WpDocument == null ? true : _isVisible;
            set
            {
                _isVisible = value;
                // The change notice is raised on every set, even when the value is unchanged.
                this.RaisePropertyChanged("IsVisible");
            }
        }

        public Guid AttachmentId => this.Id;

        public Visibility ProgressVisibility
        {
            get { return _progressVisibility; }
            // Private setters mean only the progress callback changes these values.
            private set { this.Set(ref _progressVisibility, value); }
        }


        public double CurrentLoadPercentage
        {
            get { return _currentLoadPercentage; }
            private set { this.Set(ref _currentLoadPercentage, value); }
        }

        // Ist das Progress Indikator sichtbar, soll der Text der Attachment nicht neben (AttachmentTextColumnSpan = 0) da überlapt.
        // Stattdessen nach unten ( = 1)
        public int AttachmentTextGridColumnSpan
        {
            get { return _attachmentTextGridColumnSpan; }
            private set { this.Set(ref _attachmentTextGridColumnSpan, value); }
        }

        /// <summary>
        /// Only one reporter may be active at a time; a second call before the first reporter
        /// reports IsFinished throws InvalidSynOperationException.
        /// </summary>
        public ProgressReporter<AttachmentLoadProgressInfo> StartLoadProgress()
        {
            if (_currentProgressReporter != null)
            {
                throw new InvalidSynOperationException("Already in use");
            }

            // The reporter is stored before it is returned, so its callback can check that it is
            // still the active one.
            return _currentProgressReporter = new ProgressReporter<AttachmentLoadProgressInfo>(IncreaseCurrentLoadPercentage);
        }

        private void IncreaseCurrentLoadPercentage(AttachmentLoadProgressInfo progressInfo)
        {
            // Reports that arrive after a finish, once the field has been cleared, are ignored.
            if (_currentProgressReporter == null)
                return;

            // A finish report disposes and clears the reporter, then resets the view: progress
            // hidden, percentage 0 and column span back to 5.
            if (progressInfo.IsFinished)
            {
                _currentProgressReporter.Dispose();
                _currentProgressReporter = null;
                this.ProgressVisibility = Visibility.Hidden;
                this.CurrentLoadPercentage = 0;
                this.AttachmentTextGridColumnSpan = DefaultAttachmentTextColumnSpan;
                return;
            }

            // Any other report shows the bar, takes its CurrentProgress as the percentage and
            // narrows the text span from 5 to 1.
            this.ProgressVisibility = Visibility.Visible;
            this.CurrentLoadPercentage = progressInfo.CurrentProgress;
            this.AttachmentTextGridColumnSpan = AttachmentTextColumnSpanDuringProgress;
        }

        public ICommand CancelLoadProgressCommand => _cancelLoadProgressCommand;

        /// <summary>
        /// Cancelling only signals the reporter; the field stays set until a report with IsFinished
        /// arrives.
        /// </summary>
        private void CancelLoadProgress()
        {
            // The field is copied to a local first, so a finish report that clears it between the
            // check and the call cannot cause a null dereference.
            var reporter = _currentProgressReporter;
            if (reporter == null)
                return;

            reporter.Cancel();
        }

        /// <summary>
        /// Text span used when no load is shown; AttachmentTextColumnSpanDuringProgress replaces it
        /// while progress is visible.
        /// </summary>
        private const int DefaultAttachmentTextColumnSpan = 5;
        private const int AttachmentTextColumnSpanDuringProgress = 1;
        #endregion
        /// <summary>
        /// Returns SynConstants.EMPTY when FilePath fails WpHelper.IsNotNullOrStringEmpty,
        /// otherwise FilePath with the placeholder resolved.
        /// </summary>
        public string GetRealFilePath()
        {
            string filePath = SynConstants.EMPTY;

            //Ermittle den Filepath
            if (WpHelper.IsNotNullOrStringEmpty(FilePath))
            {
                // Replace swaps every occurrence of RootDir, not only the leading one:
                // "?ROOTDIR?\a\b.pdf" with a root of "R:" becomes "R:\a\b.pdf".
                filePath = FilePath;

                //Ersetze RootDir wenn nötig
                if (filePath.StartsWith(RootDir))
                {
                    //RootDir im Programm eingelesen
                    filePath = filePath.Replace(RootDir, ContextParams.GetRootForDav());
                }
            }

            return filePath;
        }
    }

}
