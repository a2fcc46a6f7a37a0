/*
 * Validates numeric text-box input and keeps three groups of option boxes consistent.
 * ValidateAndApplyInput parses a box's text based on its grid column and a format string. It then
 * rewrites the box with the formatted value or a formatted zero, and uses originalValues, keyed by
 * box, so the same rejected text shows the message only once. CbErleichterung_ValueChanged
 * re-evaluates all three groups on every change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents
{
    public partial class GroessenKlassePage : WpBasicPage
    {
        private bool ValidateAndApplyInput(TextBox txtBox, string forceValue)
        {
            // Defaults to the formatted zero, which is what the box receives whenever parsing
            // throws.
            string str = string.Format(forceValue, 0.0);
            bool flag = false;
            int num;
            double num2;
            try
            {
                // An empty box counts as valid and is returned before the final rewrite, so its
                // text stays empty.
                if ("" == txtBox.Text)
                {
                    return true;
                }

                num = 0;
                num2 = 0.0;
                // Only boxes whose parent sits in a grid column above 0 are parsed; in column 0
                // the raw text is kept and always counts as valid.
                if ((int)txtBox.Parent.GetValue(Grid.ColumnProperty) > 0)
                {
                    // The integer format string selects int parsing; any other format string
                    // parses a double.
                    if (DecimalStringFormatInt == forceValue)
                    {
                        num = int.Parse(txtBox.Text);
                        str = string.Format(forceValue, num);
                    }
                    else
                    {
                        num2 = double.Parse(txtBox.Text);
                        str = string.Format(forceValue, num2);
                    }
                }
                else
                {
                    str = txtBox.Text;
                }

                // Both stay zero unless parsed, so only negative input fails here: "-2.5" in a
                // double column sets str to the formatted zero and throws, which resets the box
                // and returns false.
                if (num < 0 || num2 < 0.0)
                {
                    str = string.Format(forceValue, 0.0);
                    throw new Exception("GroessenKlassePage_NoValidValue_error");
                }

                flag = true;
                eOverwriteTextbox = true;
            }
            catch
            {
                if (txtBox.Text != "")
                {
                    string text = txtBox.Text;
                    // Stores the latest rejected text per box; the message appears only when it
                    // differs from the stored one, so repeating the same bad entry stays silent.
                    originalValues.TryGetValue(txtBox, out var value);
                    originalValues[txtBox] = text;
                    if (text != value)
                    {
                        SynMessageBoxResult synMessageBoxResult = SynMessageBox.Show("MevInput_InvalidInput_message", "MevInput_InvalidInput_caption", MessageBoxButton.OK, SynMessageBoxIcons.Information);
                    }
                }
                else
                {
                    originalValues.Remove(txtBox);
                }
            }

            // Runs on success and failure alike, replacing the box text with the normalized value
            // or the formatted zero.
            txtBox.SetValue(TextBox.TextProperty, str);
            return flag;
        }

        private void CbErleichterung_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // All three groups are recomputed whichever box raised the change.
            if (!(sender is SynRadioCheckBox synRadioCheckBox))
            {
                return;
            }

            // Dependent boxes are cleared before being disabled, so none stays checked while
            // locked; unchecking the controlling box re-enables them but leaves them unchecked.
            if (GroupOneCheckedBox.IsChecked)
            {
                FifthOptionRadioBox.IsChecked = false;
                ReliefMainOptionB.IsChecked = false;
                GroupOneFlagBox.IsChecked = false;
                EighthOptionRadioBox.IsChecked = false;
            }

            FifthOptionRadioBox.IsEnabled = GroupOneCheckedBox.IsChecked == false;
            ReliefMainOptionB.IsEnabled = GroupOneCheckedBox.IsChecked == false;
            GroupOneFlagBox.IsEnabled = GroupOneCheckedBox.IsChecked == false;
            EighthOptionRadioBox.IsEnabled = GroupOneCheckedBox.IsChecked == false;
            // Same clear-then-disable rule for the second group, controlled by
            // EighteenthOptionRadioBox.
            if (EighteenthOptionRadioBox.IsChecked)
            {
                FourteenthOptionRadioBox.IsChecked = false;
                FifteenthOptionRadioBox.IsChecked = false;
                GroupTwoFlagBox.IsChecked = false;
                GroupTwoUrteilBox.IsChecked = false;
            }

            FourteenthOptionRadioBox.IsEnabled = EighteenthOptionRadioBox.IsChecked == false;
            FifteenthOptionRadioBox.IsEnabled = EighteenthOptionRadioBox.IsChecked == false;
            GroupTwoFlagBox.IsEnabled = EighteenthOptionRadioBox.IsChecked == false;
            GroupTwoUrteilBox.IsEnabled = EighteenthOptionRadioBox.IsChecked == false;
            // Third group, controlled by GroupThreeCheckedBox, follows the same pattern.
            if (GroupThreeCheckedBox.IsChecked)
            {
                GroupThreeYesBox.IsChecked = false;
                ReliefGroupThreeOptionB.IsChecked = false;
                GroupThreeFlagBox.IsChecked = false;
                GroupThreeUrteilBox.IsChecked = false;
            }

            GroupThreeYesBox.IsEnabled = GroupThreeCheckedBox.IsChecked == false;
            ReliefGroupThreeOptionB.IsEnabled = GroupThreeCheckedBox.IsChecked == false;
            GroupThreeFlagBox.IsEnabled = GroupThreeCheckedBox.IsChecked == false;
            GroupThreeUrteilBox.IsEnabled = GroupThreeCheckedBox.IsChecked == false;
        }
    }
}
