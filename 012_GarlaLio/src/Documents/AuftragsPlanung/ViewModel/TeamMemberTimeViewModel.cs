using System;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.AuftragsPlanung.ViewModel
{
    public partial class TeamMemberTimeViewModel : MVVM.ViewModel.ViewModelBase
    {
        public delegate void HoursChangedHandler(object sender, double oldValue, double newValue);
        public event HoursChangedHandler UsedHoursChanged;
        public event HoursChangedHandler EstimatedHoursChanged;

        /// <summary>
        /// Underlying TimeManagementItem, to be changed by this ViewModel
        /// </summary>
        private TimeManagementItem _item;

        /// <summary>
        /// The document that sammelt den Zeitenbedarf ein, to model time marginals
        /// </summary>
        private WpDocument _document;

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="item">The underlying entity to change</param>
        /// <param name="document">The document that sammelt den Zeitenbedarf ein.</param>
        public TeamMemberTimeViewModel(TimeManagementItem item, WpDocument document)
        {
            // Both are required, since every property dereferences them without checks.
            if(item == null)
            {
                throw new ArgumentNullException($"DataLoc_006428");
            }
            if(document == null)
            {
                throw new ArgumentNullException($"DataLoc_006423");
            }

            _item = item;
            _document = document;
        }
        
        /// <summary>
        /// Gibt die verwendeten Einsatzstunden auf dieser Aufgabenanlage für den Mitarbeiter an
        /// </summary>
        public double UsedHours
        {
            get 
            {
                return _item.UsedHours;
            }
            set 
            {
                // Exact comparison: writing the current value raises nothing. NaN never equals
                // itself, so writing NaN always notifies.
                if (_item.UsedHours != value)
                {
                    // Captured before the write so listeners receive both old and new hours.
                    var oldValue = _item.UsedHours;

                    _item.UsedHours = value;
                    RaisePropertyChanged($"DataLoc_006423");
                    UsedHoursChanged?.Invoke(this, oldValue, value);
                }
            }
        }

        /// <summary>        
        /// Gibt die estimatedhours auf dieser Aufgabenanlage für den Mitarbeiter an
        /// </summary>
        public double EstimatedHours
        {
            get 
            {
                return _item.EstimatedHours; 
            }
            set 
            {
                if (_item.EstimatedHours != value)
                {
                    var oldValue = _item.EstimatedHours;

                    _item.EstimatedHours = value;
                    RaisePropertyChanged($"DataLoc_006412");
                    EstimatedHoursChanged?.Invoke(this, oldValue, value);
                }
            }
        }
    }
}
