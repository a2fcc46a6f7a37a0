/*
 * Base for record view models built from either an AccountingRecord or an Account. Both
 * constructors take position, description and a finished flag from the source, and each instance
 * exposes an initially empty observable row collection.
 */
using System.Collections.ObjectModel;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public abstract class BaseRecord<TRow> : ViewModelBase where TRow : BaseRow
    {
        protected int _position;
        protected string _description;
        protected readonly bool _isFinished;
        
        private readonly ObservableCollection<TRow> _rows = new ObservableCollection<TRow>();

        public BaseRecord(AccountingRecord accountingRecord)
        {
            _position = accountingRecord.GetPosition();
            _description = accountingRecord.GetDescription();
            _isFinished = accountingRecord.IsRecordFinished();
        }

        public BaseRecord(Account account)
        {
            _rows = new ObservableCollection<TRow>();
            
            _position = account.GetPosition();
            _description = account.GetDescription();
            // Any nonzero code marks the account as finished: 0 gives false and 2 gives true. The
            // flag cannot change after construction.
            _isFinished = account.GetFinalizationCode() != 0;
        }

        public virtual int Position
        {
            get => _position; 
            set
            {
                // Notification fires only on a real change, so assigning the same position again
                // raises nothing.
                if (_position != value)
                {
                    _position = value;
                    OnPropertyChanged(nameof(Position));
                }
            }
        }

        public virtual string Description
        {
            get => _description; 
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }

        public virtual bool IsFinished => _isFinished;

        /// <summary>
        /// The same collection instance is returned every time, so bindings see additions and
        /// removals through its change events.
        /// </summary>
        public ObservableCollection<TRow> Rows => _rows;
    }
}
