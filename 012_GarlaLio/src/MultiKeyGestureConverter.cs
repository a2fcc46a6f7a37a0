/*
 * Parses a string into a MultiKeyGesture. The first comma-separated part holds the modifiers and
 * the first key, joined by '+'. Each later part is one further key. Example: "Ctrl+Shift+A,B"
 * gives Control|Shift with keys [A, B].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace GarlaLio
{
    public class MultiKeyGestureConverter : TypeConverter
    {
        #region Data
        private readonly KeyConverter _keyConverter;
        private readonly ModifierKeysConverter _modifierKeysConverter;
        #endregion // Data

        #region Constructor
        public MultiKeyGestureConverter()
        {
            _keyConverter = new KeyConverter();
            _modifierKeysConverter = new ModifierKeysConverter();
        }
        #endregion // Constructor

        #region Can Convert From
        // Can convert from string type
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return (sourceType == typeof(string));
        }
        #endregion // Can Convert From

        // Convert from string
        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value)
        {
            string strValue = value as string;
            // Everything after the first comma lists follow-up keys only, so modifiers apply just
            // to the start of the sequence.
            string[] splitGestures = strValue.Split(new char[] { ',' });
            // Split to primary and secondary keys
            string str = splitGestures[0];

            string[] gestures = str.Split(new char[] { '+' });
            // Every '+'-separated token except the last is rejoined and parsed as modifiers; a
            // lone token means ModifierKeys.None.
            ModifierKeys modifiers = gestures.Length > 1 ? (ModifierKeys)_modifierKeysConverter.
                ConvertFrom(string.Join("+", gestures, 0, gestures.Length - 1)) : ModifierKeys.None;
            List<Key> keys = new List<Key>();

            keys.Add((Key)_keyConverter.ConvertFrom(gestures[gestures.Length - 1]));

            // Index 0 was already consumed above, so the loop starts at 1 and keeps the keys in
            // typing order.
            for (int i = 1; i < splitGestures.Length; i += 1)
            {
                keys.Add((Key)_keyConverter.ConvertFrom(splitGestures[i]));
            }

            return new MultiKeyGesture(keys, modifiers); 
        }
    }
}
