/*
 * Base row view model that keeps a name and number taken from an account or record, and leaves
 * booking values and the source flag to subclasses. Changes to name or number raise notifications
 * and refresh commands; booking changes are announced together through OnSourceTargetChanged.
 */
using System;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public abstract class BaseRow : ViewModelBase
    {
        private string _name;
        private string _fullNumber;

        public BaseRow(Account currentAccount)
        {
            // A null account leaves name and number null, and the record constructor treats null
            // the same way.
            if (currentAccount != null)
            {
                _name = currentAccount.GetDescription();
                _fullNumber = currentAccount.GetFullNumber();
            }         
        }
        
        public BaseRow(AccountingRecord record)
        {
            if (record != null)
            {
                _name = record.GetDescription();
                // A record's position becomes its number, so position 7 gives "7".
                _fullNumber = Convert.ToString(record.GetPosition());
            }
        }

        public virtual string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value; 
                    OnAccountChanged();
                }
            }
        }

        public virtual string FullNumber
        {
            get => _fullNumber;
            set
            {
                if (_fullNumber != value)
                {
                    _fullNumber = value;
                    OnAccountChanged();
                }
            }
        }

        /// <summary>
        /// A null value compares false, so a row without a value is enabled only as a source
        /// account; a value of -5 enables it even when IsSourceAccount is false.
        /// </summary>
        public virtual bool IsSourceEnabled => SourceBookingValue < 0 || IsSourceAccount;

        public virtual bool IsTargetEnabled => TargetBookingValue < 0 || IsSourceAccount == false;
        
        public abstract double? SourceBookingValue { get; set; }

        public abstract double? TargetBookingValue { get; set; }

        /// <summary>
        /// Call this after changing booking values or the source flag, because the enabled states
        /// derive from them and raise no notification themselves.
        /// </summary>
        public virtual void OnSourceTargetChanged()
        {
            OnPropertyChanged(nameof(SourceBookingValue));
            OnPropertyChanged(nameof(TargetBookingValue));
            OnPropertyChanged(nameof(IsSourceEnabled));
            OnPropertyChanged(nameof(IsTargetEnabled));
            OnPropertyChanged(nameof(IsSourceAccount));
        }

        public abstract bool IsSourceAccount { get; set; }

        public virtual void OnAccountChanged()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(FullNumber));
            RefreshCommands();
        }
    }
}
