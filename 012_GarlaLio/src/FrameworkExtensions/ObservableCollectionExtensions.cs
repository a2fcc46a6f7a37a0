/*
 * Removes matching items from an ObservableCollection and appends items to it, raising a change
 * notification per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarlaLio.FrameworkExtensions
{
    public static class ObservableCollectionExtensions
    {
        public static int RemoveAll<T>(this ObservableCollection<T> coll, System.Func<T, bool> condition)
        {
            // Matches are copied to a list first, because removing while enumerating coll would
            // throw. With [1,2,2,3] and an even test, both 2s are removed and 2 is returned.
            List<T> itemsToRemove = coll.Where(condition).ToList();

            int itemsRemoved = 0;
            foreach (T itemToRemove in itemsToRemove)
            {
                if (coll.Remove(itemToRemove))
                {
                    itemsRemoved++;
                }
            }

            return itemsRemoved;
        }

        public static void AddRange<T>(this ObservableCollection<T> coll, IEnumerable<T> itemsToAdd)
        {
            foreach (T item in itemsToAdd)
            {
                coll.Add(item);
            }
        }
    }
}
