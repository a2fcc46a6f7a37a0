/*
 * Maps one row of the dbo Attachments table and also serves as a bindable item for the attachment
 * list. Mapped properties raise change notifications through SetProperty, while FileTimeStamp,
 * FileSize and IsOpened are plain fields with neither a Column attribute nor notifications.
 * StartLoadProgress hands out one reporter whose reports flow into OnLoadProgressInfoReported,
 * which drives the progress bar, the percentage and the text column span. A finished report clears
 * the reporter so that a new load can be started. GetRealFilePath turns a stored path that begins
 * with the RootDir placeholder back into a server path.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using LinqToDB.Mapping;
using log4net;
using MinoTia;
using GarlaLio.Commands;
using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Progress;
using WpSoft.Properties;

namespace GarlaLio.Models.Entities
{
    [Table("Attachments", Schema = "dbo")]
    public partial class Attachment : Entity, IUpdatedOn, ICreatedOn, ISynAttachment
    {
        private string _filename;
        private byte[] _filecontent;
        private Guid? _wpDocumentId;
        private string _tempFilename;
        private bool _isReadOnly;
        private string _filepath;
        private bool _isFilestream;
        private string _contextId;
        private string _contextId2;
        private int _position;
        private DateTime? _fileTimeStamp;
        private long? _fileSize;
        private ProgressReporter<AttachmentLoadProgressInfo> _progressReporter;
        private bool _isOpened;

        /// <summary>
        /// Initial visibility comes from the filestream setting, and the progress bar starts hidden
        /// at full text width. The empty property name in OnPropertyChanged signals that every
        /// property changed, so bound views refresh all at once.
        /// </summary>
        public Attachment()
        {
            _isVisible = Settings.Default.UseAttachmentFilestream;
            _progressVisibility = Visibility.Hidden;
            _attachmentTextGridColumnSpan = DefaultAttachmentTextColumnSpan;
            this.OnPropertyChanged(string.Empty);
            _cancelLoadProgressCommand = new DelegateCommand(CancelLoadProgress);
        }

        /// <summary>
        /// The string is treated as a file path. FilePath and both context ids are always set. Name
        /// and size are filled only when the file exists on disk, and size is taken from the file's
        /// length in bytes.
        /// </summary>
        public Attachment(string fileUri, string contextId, string contextId2)
            : this()
        {
            FilePath = fileUri;
            ContextId = contextId;
            ContextId2 = contextId2;

            if (File.Exists(fileUri))
            {
                // Only the bare name is kept: for a local path such as C:\docs\report.pdf this
                // gives "report". That name does not contain the server prefix, so the placeholder
                // step returns it unchanged.
                Filename = ReplaceRootDirWithPlaceHolder(Path.GetFileNameWithoutExtension(fileUri));
                FileSize = (new FileInfo(fileUri).Length);
            }
            else if (!fileUri.Equals(Resources.AttachmentsNewDropFile))
            {
                Filename = fileUri;
            }
        }

        /// <summary>
        /// Id passes its name to SetProperty explicitly, while the other setters leave the property
        /// name out.
        /// </summary>
        [NotNull, PrimaryKey]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value, nameof(Id));
        }

        [Column, Nullable]
        public string Filename
        {
            get => _filename;
            set => SetProperty(ref _filename, value);
        }

        [Column, Nullable]
        public byte[] FileContent
        {
            get => _filecontent;
            set => SetProperty(ref _filecontent, value);
        }

        [Column, NotNull]
        public DateTime CreatedOn
        {
            get => _createdOn;
            set => SetProperty(ref _createdOn, value);
        }

        [Column, NotNull]
        public DateTime UpdatedOn
        {
            get => _updatedOn;
            set => SetProperty(ref _updatedOn, value);
        }

        [Column, Nullable]
        public Guid? WpDocumentId
        {
            get => _wpDocumentId;
            set => SetProperty(ref _wpDocumentId, value);
        }

        [Column, NotNull]
        public string TempFilename
        {
            get => _tempFilename;
            set => SetProperty(ref _tempFilename, value);
        }

        [Column, NotNull]
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => SetProperty(ref _isReadOnly, value);
        }

        [Column, Nullable]
        public string FilePath
        {
            get => _filepath;
            set => SetProperty(ref _filepath, value);
        }

        [Column, NotNull]
        public bool IsFilestream
        {
            get => _isFilestream;
            set => SetProperty(ref _isFilestream, value);
        }

        [Column, Nullable]
        public string ContextId
        {
            get => _contextId;
            set => SetProperty(ref _contextId, value);
        }

        [Column, Nullable]
        public string ContextId2
        {
            get => _contextId2;
            set => SetProperty(ref _contextId2, value);
        }

        [Column, NotNull]
        public int Position
        {
            get => _position;
            set => SetProperty(ref _position, value);
        }

        public DateTime? FileTimeStamp { get => _fileTimeStamp; set => _fileTimeStamp = value; }

        public long? FileSize
        {
            get => _fileSize;
            set => _fileSize = value;
        }

        /// <summary>
        /// The new modifier hides an inherited member of the same name. GetRealFilePath looks for
        /// this marker at the start of FilePath.
        /// </summary>
        public new const string RootDir = "?ROOTDIR?";

        private bool _isVisible;

        /// <summary>
        /// Read-only attachments ignore the stored flag and follow the ShowReadOnlyAttachments
        /// setting instead. Setting the value therefore has no visible effect while IsReadOnly is
        /// true.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                if (IsReadOnly)
                {
                    return Settings.Default.ShowReadOnlyAttachments;
                }

                return _isVisible;
            }

            set
            {
                _isVisible = value;
                // A change is raised on every set, even when the value is the same as before.
                this.OnPropertyChanged(nameof(IsVisible));
            }
        }

        public Guid AttachmentId => Id;

        private Visibility _progressVisibility;

        public Visibility ProgressVisibility
        {
            get => _progressVisibility;
            private set => SetProperty(ref _progressVisibility, value);
        }

        private double _currentLoadPercentage;

        public double CurrentLoadPercentage
        {
            get => _currentLoadPercentage;
            private set => SetProperty(ref _currentLoadPercentage, value);
        }

        private int _attachmentTextGridColumnSpan;

        private const int DefaultAttachmentTextColumnSpan = 5;
        private const int AttachmentTextColumnSpanDuringProgress = 1;

        public int AttachmentTextGridColumnSpan
        {
            get => _attachmentTextGridColumnSpan;
            private set => SetProperty(ref _attachmentTextGridColumnSpan, value);
        }

        private readonly ICommand _cancelLoadProgressCommand;

        public ICommand CancelLoadProgressCommand => _cancelLoadProgressCommand;

        /// <summary>
        /// Only one load can be tracked at a time. A second call before a finished report has
        /// arrived throws instead of replacing the active reporter.
        /// </summary>
        public ProgressReporter<AttachmentLoadProgressInfo> StartLoadProgress()
        {
            if (_progressReporter != null)
            {
                throw new InvalidOperationException("Cannot call StartLoadProgress() if already has one or more progress reporters.");
            }

            return _progressReporter = new ProgressReporter<AttachmentLoadProgressInfo>(OnLoadProgressInfoReported);
        }

        private void OnLoadProgressInfoReported(AttachmentLoadProgressInfo loadProgressInfo)
        {
            // Reports that arrive after the finishing one has cleared the reporter are ignored.
            if (_progressReporter == null)
            {
                return;
            }
            if (loadProgressInfo.IsFinished)
            {
                // The reporter is disposed and the field is cleared before the display is reset,
                // which lets StartLoadProgress be called again.
                _progressReporter.Dispose();
                _progressReporter = null;

                ProgressVisibility = Visibility.Hidden;
                CurrentLoadPercentage = 0.0;
                AttachmentTextGridColumnSpan = DefaultAttachmentTextColumnSpan;
            }
            else
            {
                ProgressVisibility = Visibility.Visible;
                CurrentLoadPercentage = loadProgressInfo.CurrentProgress;
                // While a load is running, the text shrinks to one grid column so the bar and the
                // cancel button fit beside it. A finished report restores the default span of 5.
                AttachmentTextGridColumnSpan = AttachmentTextColumnSpanDuringProgress;
            }
        }

        private void CancelLoadProgress()
        {
            // This does nothing when no load is active. A finishing report, if one is sent, still
            // has to arrive through the callback to reset the display.
            _progressReporter?.AbortProgress();
        }

        public bool IsOpened { get => _isOpened; set => _isOpened = value; }

        /// <summary>
        /// The input is split at the first case-insensitive match of the server share prefix. The
        /// tail starting there is compared exactly against the listed codes and replaced by the
        /// matching documents folder when one matches. Without a match the path is rebuilt from its
        /// two parts unchanged. Null, empty and prefix-free paths are returned as they are.
        /// </summary>
        private static string ReplaceRootDirWithPlaceHolder(string path)
        {
            const string rootDir = @"\\pcserver\";

            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            var pos = path.IndexOf(rootDir, StringComparison.OrdinalIgnoreCase);
            if (pos == -1)
            {
                return path;
            }

            var tmp = path.Substring(0, pos);
            var suffix = path.Substring(pos, (path.Length - pos));

            switch (suffix)
            {
                case ".ARC":
                    suffix = @"\PDE\Documents\ARC";
                    break;
                case ".BE":
                    suffix = @"\PDE\Documents\BE";
                    break;
                case ".BA":
                    suffix = @"\PDE\Documents\BA";
                    break;
                case ".QU":
                    suffix = @"\PDE\Documents\QU";
                    break;
                case ".PP":
                    suffix = @"\PDE\Documents\PP";
                    break;
                case ".DR":
                    suffix = @"\PDE\Documents\DR";
                    break;
                case ".CO":
                    suffix = @"\PDE\Documents\CO";
                    break;
                case ".BG":
                    suffix = @"\PDE\Documents\BG";
                    break;
            }

            path = tmp + suffix;
            return path;
        }

        /// <summary>
        /// The result is an empty string when FilePath is null or empty. Every occurrence of the
        /// placeholder is replaced, but only when the path starts with it, so "?ROOTDIR?x\y.pdf"
        /// becomes the share prefix followed by "x\y.pdf".
        /// </summary>
        public string GetRealFilePath()
        {
            var rc = string.Empty;
            if (!string.IsNullOrEmpty(FilePath))
            {
                rc = FilePath;
                if (rc.StartsWith(RootDir))
                {
                    rc = rc.Replace(RootDir, @"\\pcserver\");
                }
            }

            return rc;
        }
    }
}
