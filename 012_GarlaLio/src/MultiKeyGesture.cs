using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace GarlaLio
{
    /// <summary>
    /// A set of modifiers plus keys pressed one after another. Each further key must come within
    /// MULTIKEY_DELAY (2 seconds) of the previous one.
    /// </summary>
    [TypeConverter(typeof(MultiKeyGestureConverter))]
    public class MultiKeyGesture : KeyGesture
    {
        #region Data
        // Constants
        private static readonly TimeSpan MULTIKEY_DELAY =
            System.TimeSpan.FromMilliseconds(2000);
        private readonly IList<Key> _keys;
        private readonly ReadOnlyCollection<Key> _roKeys;

        // State
        private int mAllKeyCount = 0;
        // Time at which last key was pressed
        private DateTime mCurrentKeyTimer;
        #endregion // Data

        #region Constructor
        public MultiKeyGesture(IEnumerable<Key> keys,
                                 ModifierKeys modifiers)
            : this(keys, modifiers, string.Empty)
        {
        }
        #endregion // Constructor

        public MultiKeyGesture(IEnumerable<Key> keys,
                                 ModifierKeys modifiers,
                                 string displayString)
            : base(Key.None, modifiers, displayString)
        {
            _keys = new List<Key>(keys);
            _roKeys = new ReadOnlyCollection<Key>(_keys);

            // If number of keys is 0
            if (_keys.Count == 0)
            {
                // Then throw an error
                throw new System.ArgumentException("At least one key is required.", "keys");
            }
        }
        #region Props
        /// <summary>
        /// Get read-only version of keys
        /// </summary>
        public ICollection<Key> Keys
        {
            get { return _roKeys; }
        }
        #endregion // Props

        /// <summary>
        /// The instance holds the progress of the sequence, so one gesture object tracks one
        /// sequence at a time. This returns true only on the final key. Earlier keys return false
        /// but are marked handled.
        /// </summary>
        public override bool Matches(object targetElement,
                                       InputEventArgs inputEventArgs)
        {
            KeyEventArgs keyArgs = inputEventArgs as KeyEventArgs;

            // If event was not created for a defined key
            if (keyArgs == null || !IsDefinedKey(keyArgs.Key))
            {
                return false;
            }

            // If we have a event sequence for keys in progress
            if (mAllKeyCount != 0)
            {
                // If time to press keys exceeds delay
                if (DateTime.UtcNow.Subtract(mCurrentKeyTimer) >
                    MULTIKEY_DELAY)
                {
                    // Reset key count
                    mAllKeyCount = 0;
                    // A late key is dropped, not taken as the start of a new sequence.
                    return false;
                }
            }

            // If no key events pressed yet
            if (mAllKeyCount == 0)
            {
                // If the modifiers of the gesture are not pressed
                if (Modifiers != Keyboard.Modifiers)
                {
                    mAllKeyCount = 0;
                    return false;
                }
            }

            // If it is not the next key of the sequence
            if (_keys[mAllKeyCount] != keyArgs.Key)
            {
                // Reset sequence
                mAllKeyCount = 0;
                return false;
            }

            // Increment key press count
            ++mAllKeyCount;

            // If not all keys have been pressed yet
            if (mAllKeyCount != _keys.Count)
            {
                // Mark current time
                mCurrentKeyTimer = DateTime.UtcNow;

                // Marking the event handled stops it from reaching other handlers while the
                // sequence is still open.
                inputEventArgs.Handled = true;
                return false;
            }

            // Key sequence is complete
            mAllKeyCount = 0;
            return true;
        } // Matches

        private static bool IsDefinedKey(Key key)
        {
            return key >= Key.None && key <= Key.OemClear;
        }
    } // class MultiKeyGesture
}
