/*
 * Validation rule for WPF bindings: input passes only if it parses as a double in the binding's
 * culture, and otherwise fails with ErrorMessage, which can be set from XAML.
 */
using System.Windows.Controls;

namespace GarlaLio.MVVM.Helpers.Validators
{
    public class DoubleStringValidator : ValidationRule
    {
        public DoubleStringValidator()
        {
            ErrorMessage = "Bitte eine Nummer angeben";
        }

        private string message;
        public string ErrorMessage
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            double number;
            // Non-string values become null and fail; NumberStyles.Any also accepts currency
            // symbols, group separators and exponents, so "1.234,5" passes under de-DE as 1234.5.
            if (double.TryParse(value as string, System.Globalization.NumberStyles.Any, cultureInfo, out number))
                return ValidationResult.ValidResult;

            return new ValidationResult(false, ErrorMessage);
        }
    }
}
