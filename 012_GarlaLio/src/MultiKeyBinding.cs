/*
 * Lets an InputBinding fire on a key sequence: the gesture must be a MultiKeyGesture, which a
 * string such as "Ctrl+K,C" can produce through the converter.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace GarlaLio
{
    public class MultiKeyBinding : InputBinding
    {
        public MultiKeyBinding()
        {
        }
        #region InputBinding overrides
        /// <summary>
        /// Gesture
        /// </summary>
        [TypeConverter(typeof(MultiKeyGestureConverter))]
        public override InputGesture Gesture
        {
            get { return base.Gesture as MultiKeyGesture; }
            // Any other gesture type throws ArgumentException before it is stored, so the getter's
            // cast only returns null when no gesture is set.
            set
            {
                // If gesture is not a MultiKeyGesture
                if (value as MultiKeyGesture == null)
                {
                    // throw an error
                    throw new System.ArgumentException("Invalid gesture, must be" + typeof(MultiKeyGesture).Name);
                }

                base.Gesture = value;
            }
        } // Gesture...
        #endregion // InputBinding overrides
    }
}
