/*
 * Extends DatePicker to paint its background red when the date lies outside an optional start and
 * end range. Picking a date and releasing a key both feed ValidateSelectedDate, which sets
 * SelectedDateIsValid and then either restores the background captured in the constructor or
 * applies a red brush.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GarlaLio.Controls
{
    /// <summary>
    /// if set values for ValidationDateStart and/or End the control will turn red if the selected date is outside the such a validation range
    /// </summary>
    public class WpDatePicker : DatePicker
    {
        public DateTime? ValidationDateStart => validationDateStart;
        public DateTime? ValidationDateEnd => validationDateEnd;


        private readonly Brush defaultBackgroundBrush;


        public WpDatePicker()
        {
            // Captured before any date is validated so that a valid date can return to it later.
            defaultBackgroundBrush = Background;
            SelectedDateChanged += WpDatePicker_SelectedDateChanged;

            KeyUp += WpDatePicker_KeyUp;
        }


        private void WpDatePicker_KeyUp(object sender, KeyEventArgs e)
        {
            // If the conversion throws, the exception is swallowed and date stays null, which
            // counts as invalid whenever a bound is set.
            DateTime? date = null;

            try
            {

                date = WpCommon.TryConvertToDateTime(Text);
            }
            catch
            {

            }

            ValidateSelectedDate(date);
        }


        private void WpDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ValidateSelectedDate(SelectedDate);


        }


        private void ValidateSelectedDate(DateTime? dateToValidate)
        {
            if (validationDateStart != null || validationDateEnd != null)
            {
                // Starts from "a date is present" and each bound can only turn it false; with a
                // range of 1 to 31 January, 5 February passes the start test but fails the end
                // test, while a date equal to a bound stays valid.
                SelectedDateIsValid = dateToValidate.HasValue;

                if (validationDateStart != null && dateToValidate.HasValue && DateTime.Compare(dateToValidate.Value, validationDateStart.Value) < 0)
                {
                    SelectedDateIsValid = false;
                }

                if (validationDateEnd != null && dateToValidate.HasValue && DateTime.Compare(dateToValidate.Value, validationDateEnd.Value) > 0)
                {
                    SelectedDateIsValid = false;
                }
            }
            else
            {
                SelectedDateIsValid = true;
            }

            if (SelectedDateIsValid)
            {
                if (defaultBackgroundBrush == null)
                {
                    // Clearing the local value lets styled or inherited backgrounds apply again
                    // instead of pinning null.
                    ClearValue(BackgroundProperty);
                }
                else
                {
                    Background = defaultBackgroundBrush;
                }
            }
            else
            {
                Background = new SolidColorBrush(Colors.Red);
            }

        }




        private DateTime? validationDateStart;
        private DateTime? validationDateEnd;

        private bool selectedDateIsValid;
        public bool SelectedDateIsValid
        {
            get => selectedDateIsValid;
            private set => selectedDateIsValid = value;
        }

    }
}
