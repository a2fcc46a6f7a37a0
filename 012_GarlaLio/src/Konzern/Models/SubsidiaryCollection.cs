/*
 * Wraps a list of Subsidiary objects as a non-generic ICollection, passing indexing, counting,
 * copying, enumeration and Add straight to that list. The public constructor keeps the caller's
 * list reference instead of copying it, so later changes on either side are seen by both.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GarlaLio.Konzern.Models
{
    public class SubsidiaryCollection : ICollection
    {
        #region backing fields

        private readonly List<Subsidiary> _subsidiaries = new List<Subsidiary>();

        #endregion

        #region === P R O P E R T I E S ===

        public List<Subsidiary> Subsidiaries
        {
            get
            {
                return _subsidiaries;
            }
        }

        #endregion

        #region CTOR

        /// <summary>
        /// Leaves the initializer's empty list in place; this constructor can only be called from
        /// within the class.
        /// </summary>
        private SubsidiaryCollection()
        {
        }

        public SubsidiaryCollection(List<Subsidiary> subsidiaries) 
        {
            // The list is stored without a check, and every member dereferences it, so callers
            // must pass a non-null list.
            this._subsidiaries = subsidiaries;
        }

        #endregion

        public Subsidiary this[int index]
        {
            get
            {
                return _subsidiaries[index];
            }
        }

        public int Count { get { return this._subsidiaries.Count; } }

        /// <summary>
        /// The collection itself serves as the lock object; IsSynchronized reports false, so
        /// callers that need locking use SyncRoot themselves.
        /// </summary>
        public object SyncRoot { get { return this; } }

        public bool IsSynchronized { get { return false; } }

        public void CopyTo(Array array, int index)
        {
            // The cast requires an array that is a Subsidiary[]. Copying 3 items at index 2 needs
            // an array of length at least 5.
            _subsidiaries.CopyTo((Subsidiary[])array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return this._subsidiaries.GetEnumerator();
        }

        public void Add(Subsidiary newSubsidiary)
        {
            _subsidiaries.Add(newSubsidiary);
        }
    }
}
