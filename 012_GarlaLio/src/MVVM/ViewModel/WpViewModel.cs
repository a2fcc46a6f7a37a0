using System;
using System.Windows;
using log4net;
using GarlaLio.Commands;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Helpers.ViewModel;

namespace GarlaLio.MVVM.ViewModel
{
    /// <summary>
    /// Base for a document page: finished/approved state is read from the wrapped WpDocument, and
    /// close, print and save are exposed as commands that raise events for the view.
    /// </summary>
    public abstract class WpViewModel : ViewModelBase, IPersistentViewModel
    {
        private string _DisplayName;
        public delegate void IsFinishedChangedHandler(WpViewModel sender, bool isFinished);
        public delegate void IsApprovedChangedHandler(WpViewModel sender, bool isApproved);
        public event IsFinishedChangedHandler IsFinishedChanged;
        public event IsApprovedChangedHandler IsApprovedChanged;
        private bool _IsTab2EnabledSavedToDb, _IsFinishedSavedToDb, _IsApprovedSavedToDb;

        public void NotityIsFinishChanged()
        {
            // Copy the delegate first so a handler removed between the null check and the call
            // cannot cause a NullReferenceException.
            var iEChangedHandler = IsFinishedChanged;
            if (iEChangedHandler == null) return;

            // The value passed is read from the document's form field at call time, so raise this
            // only after its finished flag has been updated.
            iEChangedHandler(this, IsFinished());
        }

        public void NotityIsApprovedChanged()
        {
            var iEChangedHandler = IsApprovedChanged;
            if (iEChangedHandler == null) return;

            // Same as above: the approved flag is read now, not cached, so update the form field
            // before notifying.
            iEChangedHandler(this, IsApproved());
        }

        /// <summary>
        /// With no document a page counts as not finished; otherwise the document's form field
        /// (Signature) holds the state. Overrides may use other state.
        /// </summary>
        public virtual bool IsFinished()
        {
            if (GetInnerWpDocument() != null)
                return Signature.IsFinished;

            return false;
        }

        public virtual bool IsApproved()
        {
            if (GetInnerWpDocument() != null)
                return Signature.IsApproved;

            return false;
        }

        // ReSharper disable once InconsistentNaming
        public WpViewModel(WpDocument document, WpFormalfeld formalFeld)
        {
            _Document = document;
            // A null formal field falls back to the shared unknown signature, so Signature is
            // never null.
            _Signature = formalFeld == null
                ? ProductSearchViewModel.SIGNATURE_VM_FORMEL_FELD_UNKNOWN
                : new SignatureViewModel(formalFeld);

            // Starts the dirty flag from the document so a page opened on unsaved changes shows as
            // changed at once.
            if (GetInnerWpDocument() != null)
                SetIsDirty(GetInnerWpDocument().EntityState == GarlaLio.DataAccess.DataModels.Utils.EntityState.Modified);
        }

        /// <summary>
        /// IsDirty is computed by each page; a document opened with unsaved changes makes the
        /// view read it again at once.
        /// </summary>
        protected void SetIsDirty(bool isDirty)
        {
            if (isDirty)
                OnPropertyChanged(nameof(IsDirty));
        }

        private static readonly ILog _Logger = LogManager.GetLogger(typeof(WpViewModel));

        public string DisplayName
        {
            get { return _DisplayName; }
            set
            {
                _DisplayName = value;
            }
        }

        public bool IsTab2EnabledSavedToDb
        {
            get { return _IsTab2EnabledSavedToDb; }
            set { _IsTab2EnabledSavedToDb = value; }
        }

        public bool IsFinishedSavedToDb
        {
            get { return _IsFinishedSavedToDb; }
            set { _IsFinishedSavedToDb = value; }
        }

        public bool IsApprovedSavedToDb
        {
            get { return _IsApprovedSavedToDb; }
            set { _IsApprovedSavedToDb = value; }
        }

        /// <summary>
        /// Ich brauche diese Funktion hauptsächlich nur für Änderungen in den Nicht Modell
        /// Objekten, z. B ComboBox.
        /// </summary>
        public WpDocument GetInnerWpDocument()
        {
            return _Document;
        }
        public abstract bool IsDirty { get; }

        private readonly SignatureViewModel _Signature;
        public SignatureViewModel Signature
        {
            get { return _Signature; }
        }

        public WpDocument UsedHours
        {
            get { return _Document; }
        }

        public Visibility UsedHoursVisibility
        {
            get
            {
                // Hidden while the page has no form field of its own (the shared unknown one).
                if (Signature.GetInnerFormalFeld().Id == ProductSearchViewModel.FORMALFELD_UNKNOWN_ID)
                    return Visibility.Hidden;
                else
                    return Visibility.Visible;
            }
        }

        private readonly WpDocument _Document;
        private DelegateCommand _Close;

        public DelegateCommand Close
        {
            get
            {
                // The command is created on first use and reused, so bindings always see the same
                // instance.
                if (_Close == null)
                    _Close = new DelegateCommand(OnClose);

                return _Close;
            }
        }

        public event EventHandler RequestWindowClose;
        private void OnClose()
        {
            var onClose = RequestWindowClose;
            if (onClose == null) return;

            onClose(this, EventArgs.Empty);
        }

        private DelegateCommand _Print;

        public DelegateCommand Print
        {
            get
            {
                if (_Print == null)
                    _Print = new DelegateCommand(OnPrint);

                return _Print;
            }
        }

        public event EventHandler RequestPrint;
        private void OnPrint()
        {
            var onPrint = RequestPrint;
            if (onPrint == null) return;

            onPrint(this, EventArgs.Empty);
        }

        private DelegateCommand _Save;

        public DelegateCommand Save
        {
            get
            {
                if (_Save == null)
                    _Save = new DelegateCommand(SavePage);

                return _Save;
            }
        }

        public void SavePage()
        {
            // Die daten aus dem View auf das Document Servie Object übernehmen.
            IsSavingInProgress = true;

            try
            {
                // The page's own OnSave maps the view data to its documents and writes them; the
                // view model passes itself as the sender.
                OnSave(this);
            }
            catch (Exception ex)
            {
                // Save errors are logged and passed on to the caller.
                _Logger.Error("Document save failure in SavePage", ex);
                throw;
            }
            finally
            {
                IsSavingInProgress = false;
            }
        }

        protected virtual void OnSave(WpViewModel sender)
        {
            // Hier bitte die Daten vom UI zu den Dokumenten mappen.
        }

        public virtual void UpdateIsFinishedAndApproved()
        {
        }

        private bool _IsSavingInProgress;
        public bool IsSavingInProgress
        {
            get { return _IsSavingInProgress; }
            set
            {
                // Only raises PropertyChanged on a real change, so setting the same value twice
                // stays silent.
                if (_IsSavingInProgress != value)
                {
                    _IsSavingInProgress = value;
                    RaisePropertyChanged("IsSavingInProgress");
                }
            }
        }
    }
}
