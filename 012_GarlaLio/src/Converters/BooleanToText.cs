using System;
using System.Windows.Data;

namespace GarlaLio.Converters
{
    /// <summary>
    /// This class can be used, when one wants to have a visible text on the view which represents the boolean value of a property defined in the dataSource.
    /// 
    /// The general schema implemented in this converter class, is :
    ///  - Textlabel is displayed, and this textlabel has a boolean property. We want to bind the text associated.
    /// </summary>
    public class BooleanToText : IValueConverter
    {
        #region public properties
        /// <summary>
        /// The associated text if the bool data source value is true
        /// </summary>
        private string trueText;

        /// <summary>
        /// The associated text, if the bool data source value is false
        /// </summary>
        private string falseText;

        /// <summary>
        /// Let the getter and setter access the private backing field trueText
        /// </summary>
        public string TrueText
        {
            get { return this.trueText; }
            set { this.trueText = value; }
        }

        /// <summary>
        /// Let the getter and setter access the private backing field falseText
        /// </summary>
        public string FalseText
        {
            get { return this.falseText; }
            set { this.falseText = value; }
        }
        #endregion

        /// <summary>
        /// Sets the default texts. It's a standard constructor an can be used by the datatemplate 
        /// constructing mechanism.
        /// </summary>
        public BooleanToText()
        {
            this.TrueText = "true";
            this.FalseText = "false";
        }

        /// <summary>
        /// Converts the bool value to an text string
        /// </summary>
        /// <param name="value">value of a bool property or similar</param>
        /// <param name="targetType">must be the string type</param>
        /// <param name="parameter">not so important</param>
        /// <param name="culture">not so important</param>
        /// <returns>the associated text string</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Input that is not "True" or "False" in any case, including null, shows an empty
            // string and not FalseText.
            var isVisible = false;
            string result = "";
            if (bool.TryParse(System.Convert.ToString(value), out isVisible))
            {
                result = isVisible ? this.TrueText : this.FalseText;
            }
            return result;
        }

        /// <summary>
        /// Converts the text string back to the boolean representation with the value of the selected text.
        /// </summary>
        /// <param name="value">The text string which is selected in a proper control element.</param>
        /// <param name="targetType">must be the bool type to be convertable</param>
        /// <param name="parameter">not so important</param>
        /// <param name="culture">not so important</param>
        /// <returns>true or false, associated with the selected string.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string val = System.Convert.ToString(value);
            // The match is exact and case-sensitive. If TrueText and FalseText are equal, the text
            // always maps to true.
            if (val.Equals(this.TrueText))
            {
                return true;
            }
            if (val.Equals(this.FalseText))
            {
                return false;
            }
            // Text that matches neither label is passed back unchanged to the binding.
            return value;
        }
    }
}
