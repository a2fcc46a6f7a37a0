/*
 * A binding list that mirrors every insert and removal into the EntityCollection given to the
 * constructor. It starts empty and does not copy items already in that collection.
 */
using Mindscape.LightSpeed;
using System.Collections.Generic;
using System.ComponentModel;

namespace GarlaLio.Models
{
    public class FilteredEntityCollection<T> : BindingList<T> where T : Entity
    {
        private readonly EntityCollection<T> _entityCollection;

        public FilteredEntityCollection(EntityCollection<T> entityCollection)
        {
            _entityCollection = entityCollection;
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
    }
}
