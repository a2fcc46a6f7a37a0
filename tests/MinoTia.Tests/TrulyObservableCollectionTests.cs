using System.Collections.Specialized;
using System.ComponentModel;
using MinoTia.Helpers;
using Xunit;

namespace MinoTia.Tests
{
    /// <summary>
    /// The collection that relays item property changes as Reset notifications.
    /// </summary>
    public class TrulyObservableCollectionTests
    {
        private class Item : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public void Change(string name)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        [Fact]
        public void ClearedItemsNoLongerRaiseResets()
        {
            var kept = new Item();
            var cleared = new Item();
            // The collection initializer goes through Add, so cleared is watched from the start.
            var collection = new TrulyObservableCollection<Item> { cleared };
            int resets = 0;
            collection.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                    resets++;
            };

            cleared.Change("Name");
            // A property change on an item is relayed as a single Reset.
            Assert.Equal(1, resets);

            // Clear raises a Reset of its own and must stop watching the removed items.
            collection.Clear();
            Assert.Equal(2, resets);
            collection.Add(kept);

            // The cleared item no longer counts; the item added after Clear does.
            cleared.Change("Name");
            Assert.Equal(2, resets);
            kept.Change("Name");
            Assert.Equal(3, resets);
        }
    }
}
