/*
 * Keeps a BindingList, used for data binding, in step with an EntityCollection: each insert,
 * removal, replacement and clear is applied to both lists.
 */
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.ComponentModel;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    public class FilteredEntityCollection<T> : BindingList<T> where T : Entity
    {
        /// <summary>
        /// Defaults to a fresh EntityCollection, so the parameterless and IEnumerable constructors
        /// mirror into a collection of their own.
        /// </summary>
        private readonly EntityCollection<T> _entityCollection = new EntityCollection<T>();

        public FilteredEntityCollection() { }
        /// <summary>
        /// The list starts empty even when entityCollection already has items; only later changes
        /// are mirrored into it.
        /// </summary>
        public FilteredEntityCollection(EntityCollection<T> entityCollection)
        {
            _entityCollection = entityCollection;
        }

        public FilteredEntityCollection(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                // Add goes through InsertItem, so each item also enters the internal
                // EntityCollection.
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _entityCollection.Add(item);
        }

        protected override void RemoveItem(int index)
        {
            // The item is removed from the entity collection first, while this[index] still refers
            // to it.
            _entityCollection.Remove(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                _entityCollection.Remove(item);
            }
            base.ClearItems();
        }

        /// <summary>
        /// Swaps the old item for the new one in both collections, reading the old item before
        /// base.SetItem overwrites it.
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            _entityCollection.Remove(this[index]);
            base.SetItem(index, item);
            _entityCollection.Add(item);
        }
    }
}
