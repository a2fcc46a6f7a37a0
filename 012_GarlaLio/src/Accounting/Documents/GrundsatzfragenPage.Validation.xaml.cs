using System.Windows.Controls;
using MinoTia;
using GarlaLio.Commands;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Events;
using GarlaLio.Interface;
using GarlaLio.Documents.Helpers;
using GarlaLio.Reports;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaction logic for Page
    /// </summary>
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
        #region Validierungen

        /// <summary>
        /// Prüfung, ob die erste Nummer ausgefüllt wurde.
        /// </summary>
        private bool IsFirstNumberValid()
        {
            // Disabled fields are not required, so the page is valid even with the field empty;
            // whitespace alone counts as empty.
            if (FirstNumberTextBox.IsEnabled)
            {
                // Pflichtfeld
                return !string.IsNullOrWhiteSpace(FirstNumberTextBox.Text);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Prüfung, ob die zweite Nummer ausgefüllt wurde.
        /// </summary>
        private bool IsSecondNumberValid()
        {
            if (SecondNumberTextBox.IsEnabled)
            {
                // Pflichtfeld
                return !string.IsNullOrWhiteSpace(SecondNumberTextBox.Text);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Prüfung, ob die dritte Nummer ausgefüllt wurde.
        /// </summary>
        private bool IsThirdNumberValid()
        {
            if (TextInput24.IsEnabled)
            {
                // Pflichtfeld
                return !string.IsNullOrWhiteSpace(TextInput24.Text);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Prüfung, ob der Betrag ausgefüllt wurde.
        /// </summary>
        private bool IsAmountValid()
        {
            // Pflichtfeld
            return !string.IsNullOrWhiteSpace(AmountTextBox.Text);
        }

        /// <summary>
        /// Prüfung, ob ein Startdatum gewählt wurde.
        /// </summary>
        private bool IsStartDateValid()
        {
            // Only a picked date counts; a disabled picker is always accepted.
            if (DatePicker1.IsEnabled)
            {
                // Pflichtfeld
                return DatePicker1.SelectedDate.HasValue;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Prüfung, ob ein Enddatum gewählt wurde.
        /// </summary>
        private bool IsEndDateValid()
        {
            if (DatePicker2.IsEnabled)
            {
                // Pflichtfeld
                return DatePicker2.SelectedDate.HasValue;
            }
            else
            {
                return true;
            }
        }

        #endregion       

        /// <summary>
        /// Eine Checkbox in der Gruppe wurde ausgewählt --> abhängige Auswahl anpassen
        /// </summary>
        private void UpdateRadioSelection(SynRadioCheckBox cb)
        {
            // Only runs once data is loaded and the call carries no source box; with no box
            // ticked, CheckBox11 becomes the default and is then handled as the chosen one.
            if (IsPageInitialized && (cb == null))
            {
                // Ohne Auswahl wird NG gewählt
                if (!CheckBox11.IsChecked && (cb == null))
                {
                    // Setting the box does not end the method: cb is set to CheckBox11 so the
                    // exclusion below also clears the other options.
                    CheckBox11.IsChecked = true;
                    if (cb == null)
                        cb = CheckBox11;
                }
            }

            // Reached with null when data is not loaded yet or CheckBox11 was already ticked;
            // nothing to adjust then.
            if (cb == null)
                return;

            // Choosing CheckBox11 excludes CheckBox16 and every box in GroupBox6, keeping the
            // group mutually exclusive. Other boxes clear nothing here.
            if (cb == CheckBox11)
            {
                CheckBox16.IsChecked = false;
                GroupBox6.UncheckAll();
            }
        }

        /// <summary>
        /// Prüfung der Seitenränder
        /// </summary>
        /// <returns>true, wenn die Auswahl gültig ist</returns>
        private bool IsMarginValid()
        {
            // A disabled editor always counts as valid; an enabled one needs a margin object whose
            // four sides are all strictly positive.
            if (MarginEditor.IsEnabled)
            {
                WpPrintMargin uMargin = MarginEditor.PrintMargin;
                if (uMargin != null)
                {
                    // Zero counts as invalid, so a margin of 10/10/0/10 fails because of the left
                    // side.
                    return (uMargin.Top > 0) && (uMargin.Bottom > 0) && (uMargin.Left > 0)
                           && (uMargin.Right > 0);
                }
                else
                    return false;
            }
            else
            {
                return true;
            }
        }
    }
}
