/*
 * Exposes a WpFormalfeld entity's sign-off data (edited, reviewed and approved names and times,
 * the approved and finished flags, and the folder name) to the UI, reading and writing straight
 * through to that one instance. Only the flag and folder setters raise change notifications; the
 * name and time setters write silently. CanBeFinished is stored in the view model itself, seeded
 * from application settings, and turning it off also clears the approved and finished flags.
 * Changes to the folder name and to the finished flag are also pushed to subscribers through
 * events that carry the new value.
 */
using DocumentFormat.OpenXml.Office2010.Excel;
using System;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.MVVM.Helpers.ViewModel
{
    public partial class SignatureViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised by the FolderName setter on every assignment, with the value just written.
        /// </summary>
        public delegate void FolderNameChangedHandler(object sender, string folderName);
        public event FolderNameChangedHandler FolderNameChanged;

        /// <summary>
        /// Raised only when IsFinished actually changes, with the new value.
        /// </summary>
        public delegate void IsFinishedChangedHandler(object sender, bool isFinished);
        public event IsFinishedChangedHandler IsFinishedChanged;
        
        /// <summary>
        /// The date and name pass-throughs below raise no PropertyChanged, so bindings pick up new
        /// values only when they re-read them.
        /// </summary>
        public DateTime? ApprovedAt
        {
            get
            {
                return formalFeld.ApprovedAt;
            }
            set
            {
                formalFeld.ApprovedAt = value;
            }
        }
        public DateTime? EditedAt
        {
            get
            {
                return formalFeld.EditedAt;
            }
            set
            {
                formalFeld.EditedAt = value;
            }
        }
        public DateTime? ReviewedAt
        {
            get
            {
                return formalFeld.ReviewedAt;
            }
            set
            {
                formalFeld.ReviewedAt = value;
            }
        }
        public string ApprovedBy
        {
            get
            {
                return formalFeld.ApprovedBy;
            }
            set
            {
                formalFeld.ApprovedBy = value;
            }
        }
        public string EditedBy
        {
            get
            {
                return formalFeld.EditedBy;
            }
            set
            {
                formalFeld.EditedBy = value;
            }
        }
        public string ReviewedBy
        {
            get
            {
                return formalFeld.ReviewedBy;
            }
            set
            {
                formalFeld.ReviewedBy = value;
            }
        }
        public bool IsApproved
        {
            get
            {
                return formalFeld.IsApproved;
            }
            set
            {
                // Comparing first means assigning the current value raises nothing.
                if (formalFeld.IsApproved != value)
                {
                    formalFeld.IsApproved = value;
                    RaisePropertyChanged("IsFinishedEnabled");
                }
            }
        }
        public bool IsFinished
        {
            get
            {
                return formalFeld.IsFinished;
            }
            set
            {
                if (formalFeld.IsFinished != value)
                {
                    formalFeld.IsFinished = value;
                    RaisePropertyChanged("IsFinishedEnabled");
                    // Handlers run after the entity already holds the new value.
                    IsFinishedChanged?.Invoke(this, value);
                }
            }
        }

        private bool canBeFinished;
        public bool CanBeFinished
        {
            get
            {
                return canBeFinished;
            }
            set
            {
                if(canBeFinished != value)
                {
                    canBeFinished = value;
                    // Withdrawing permission resets both flags through their setters, so
                    // IsFinishedChanged fires with false if the item had been finished.
                    if(value == false)
                    {
                        IsApproved = false;
                        IsFinished = false;
                    }
                    RaisePropertyChanged("IsFinishedEnabled");
                }
            }
        }


        public string FolderName
        {
            get
            {
                return formalFeld.FolderName;
            }
            set
            {
                // With no equality check, reassigning the same name still notifies and raises
                // FolderNameChanged.
                formalFeld.FolderName = value;
                RaisePropertyChanged(nameof(FolderName));
                FolderNameChanged?.Invoke(this, value);
            }
        }
        private readonly WpFormalfeld formalFeld;
        public SignatureViewModel(WpFormalfeld formalFeld)
        {
            // This runs before formalFeld is assigned. It works because canBeFinished starts
            // false: a false setting changes nothing, and a true setting never reaches the
            // IsApproved or IsFinished setters.
            CanBeFinished = Properties.Settings.Default.canBeFinished;
            this.formalFeld = formalFeld;
        }

        /// <summary>
        /// Returns the same entity these properties write into, so it reflects every edit made
        /// here.
        /// </summary>
        public WpFormalfeld GetInnerFormalFeld()
        {
            return formalFeld;
        }
    }
}
