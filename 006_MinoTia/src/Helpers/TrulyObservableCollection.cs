using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MinoTia.Helpers
{
    /// <summary>
    /// A truly observable collection.  It merely relays any and all PropertyChanged events from items in the collection.
    /// 
    /// This collection is a very notifier heavy.  It emits PropertyChanged messages when any it's items have a PropertyChanged event emitted
    /// and can notify when a property has change on the items in the collection.
    /// </summary>
    public sealed class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Set by a "SelectedChild" change so the next item change, from any item, raises no Reset.
        /// </summary>
        private bool _nextEventSilent = false;
        public TrulyObservableCollection()
        {
            // Subscribes before any item is added, so items passed to the constructor are hooked
            // through the same handler.
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(TrulyObservableCollection_CollectionChanged);
        }
        public TrulyObservableCollection(IEnumerable<T> items) : this()
        {
            foreach (T item in items)
                this.Add(item);
        }
        protected override void ClearItems()
        {
            foreach (T item in this)
                if (item != null)
                    item.PropertyChanged -= Item_PropertyChanged;
            base.ClearItems();
        }
        /// <summary>
        /// Items must be hooked on add and unhooked on remove, or removed items keep raising
        /// Resets. Clear raises Reset with no OldItems, so ClearItems unhooks the items itself.
        /// </summary>
        private void TrulyObservableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (object item in e.NewItems)
                {
                    INotifyPropertyChanged obs = item as INotifyPropertyChanged;
                    if (obs != null)
                        obs.PropertyChanged += Item_PropertyChanged;
                }
            if (e.OldItems != null)
                foreach (object item in e.OldItems)
                {
                    INotifyPropertyChanged obs = item as INotifyPropertyChanged;
                    if (obs != null)
                        obs.PropertyChanged -= Item_PropertyChanged;
                }
        }
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A "SelectedChild" change, in any letter case, is never relayed and also silences the
            // next property change.
            if (string.Equals(e.PropertyName, "SelectedChild", System.StringComparison.OrdinalIgnoreCase))
            {
                this._nextEventSilent = true;
                return;
            }
            if (this._nextEventSilent)
            {
                this._nextEventSilent = false;
                return;
            }
            // Any other item change is reported as a Reset, so listeners must rebuild their whole
            // view; no item or index is given.
            NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            this.OnCollectionChanged(args);
        }
    }

}
