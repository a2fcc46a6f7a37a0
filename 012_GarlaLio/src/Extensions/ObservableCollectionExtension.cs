/*
 * Adds items to an ObservableCollection, either at a sorted position or in bulk.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace GarlaLio.Extensions
{
    public static class ObservableCollectionExtension
    {
        public static void AddKeepingSorted<T>(this ObservableCollection<T> collection, T item, System.Func<T, T, int> comparer)
        {
            // Finds the first element the item sorts before, so equal items go after existing
            // ones: inserting 3 into [1,3,5] lands at index 2, giving [1,3,3,5]. With no match, or
            // an empty collection, the item is appended.
            var next = collection.Select((cur, index) => new { cur, index }).FirstOrDefault(x => comparer(item, x.cur) < 0);

            if (next is null)
                collection.Add(item);
            else
                collection.Insert(next.index, item);
        }

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (collection != null)
            {
                if (items != null)
                {
                    foreach(T item in items)
                        collection.Add(item);
                }
            }
        }
    }
}
