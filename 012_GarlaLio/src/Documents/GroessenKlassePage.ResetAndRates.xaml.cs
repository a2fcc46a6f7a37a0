/*
 * Resets and validates this page's input boxes, and looks up rates from paired base and extended
 * tables. After a yes/no confirmation, a reset moves each value one slot toward the front of its
 * group, puts 0 in front slots left empty, steps focus through the boxes and then refreshes
 * section visibility. A Tab press or a loss of focus sends a text box through ValidateTextBox,
 * which picks an integer or decimal format and then also refreshes visibility.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Effects;
using MinoTia;
using GarlaLio.DataAccess;
using System.Data;
using System.Data.Common;
using GarlaLio.Interface;
using System.Data.SqlTypes;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for GroessenKlassePage.xaml
    /// </summary>
    public partial class GroessenKlassePage : WpBasicPage
    {
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var msbRes = SynMessageBox.Show(Application.Current.MainWindow, "Eingaben rücksetzen?", "Rücksetzen", SynMessageBoxButton.JaNein,
              SynMessageBoxIcons.Vorsicht);
            if (msbRes == SynMessageBoxResult.Ja)
            {
                // The first checked width box and the one after it are both set checked. If none
                // is checked, or the first checked box is the last one, the width boxes stay as
                // they are. Example: with boxes 0 to 4 and box 2 checked first, boxes 2 and 3 end
                // up checked.
                var firstChecked = WidthCheckBoxes.FindIndex(x => x.IsChecked == true);
                if (firstChecked >= 0 && firstChecked + 1 < WidthCheckBoxes.Count)
                {
                    WidthCheckBoxes[firstChecked].IsChecked = true;
                    WidthCheckBoxes[firstChecked + 1].IsChecked = true;
                }
                // The height boxes follow the same rule.
                var firstChecked2 = HeightCheckBoxes.FindIndex(x => x.IsChecked == true);
                if (firstChecked2 >= 0 && firstChecked2 + 1 < HeightCheckBoxes.Count)
                {
                    HeightCheckBoxes[firstChecked2].IsChecked = true;
                    HeightCheckBoxes[firstChecked2 + 1].IsChecked = true;
                }

                // This block must run before the main shift below. It copies FirstGroupFirstBox,
                // DepthStartTextBox and DepthMaxTextBox into the extended boxes while those three
                // still hold their old values.
                if (ExtendedSizeCheckBox.IsChecked)
                {
                    FourthGroupFirstBox.Text = FourthGroupSecondBox.Text;
                    FourthGroupSecondBox.Text = FourthGroupThirdBox.Text;
                    FourthGroupThirdBox.Text = FirstGroupFirstBox.Text;
                    EleventhThirdTextBox.Text = EleventhSecondTextBox.Text;
                    EleventhSecondTextBox.Text = EleventhFirstTextBox.Text;
                    EleventhFirstTextBox.Text = DepthStartTextBox.Text;
                    PrimaryDepthMinTextBox.Text = SecondaryDepthMinTextBox.Text;
                    SecondaryDepthMinTextBox.Text = SixthGroupThirdBox.Text;
                    SixthGroupThirdBox.Text = DepthMaxTextBox.Text;
                }
                // Values move one slot toward the front and the last slot is cleared. For example,
                // first-group values 10, 20 and 30 become 20, 30 and empty.
                FirstGroupFirstBox.Text = FirstGroupSecondBox.Text;
                DepthStartTextBox.Text = SecondGroupSecondBox.Text;
                FirstGroupSecondBox.Text = FirstGroupThirdBox.Text;
                FirstGroupThirdBox.Text = "";
                SecondGroupSecondBox.Text = SecondGroupThirdBox.Text;
                SecondGroupThirdBox.Text = "";
                DepthMaxTextBox.Text = DepthMinTextBox.Text;
                DepthMinTextBox.Text = DepthEndTextBox.Text;
                DepthEndTextBox.Text = "";
                // Front slots that the shift left empty get 0.
                if (FirstGroupFirstBox.Text == string.Empty) FirstGroupFirstBox.Text = "0";
                if (DepthStartTextBox.Text == string.Empty) DepthStartTextBox.Text = "0";
                if (DepthMaxTextBox.Text == string.Empty) DepthMaxTextBox.Text = "0";
                // Focus is moved through every box in turn and ends on DepthMaxTextBox. Each move
                // raises focus-change events, so any box wired to TextBox_PreviewLostKeyboardFocus
                // is validated as focus leaves it.
                FirstGroupThirdBox.Focus();
                FirstGroupSecondBox.Focus();
                FirstGroupFirstBox.Focus();
                SecondGroupThirdBox.Focus();
                SecondGroupSecondBox.Focus();
                DepthStartTextBox.Focus();
                DepthEndTextBox.Focus();
                DepthMinTextBox.Focus();
                DepthMaxTextBox.Focus();
                if (ExtendedSizeCheckBox.IsChecked)
                {
                    // Only visible group boxes are handled. Every empty text box inside them gets
                    // 0 whatever its Tag, and each box is then focused so it passes through the
                    // same focus handling.
                    var groupBoxes = UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(g => g.IsVisible).ToList();
                    foreach (var groupBox in groupBoxes)
                    {
                        foreach (var tb in UIHelper.FindLogicalChildren<TextBox>(groupBox))
                        {
                            if (tb.Text == string.Empty)
                            {
                                if (Equals(tb.Tag, "Int")) tb.Text = "0";
                                else tb.Text = "0";
                            }
                            tb.Focus();
                        }
                    }
                }
                UpdateSectionVisibility();
            }
        }

        /// <summary>
        /// Reads ExtendedRates at gk when jenptr is true, otherwise BaseRates.
        /// </summary>
        private double GetRate(GroessenKlasse gk, bool jenptr)
        {
            if (jenptr) return ExtendedRates[gk];
            return BaseRates[gk];
        }
        /// <summary>
        /// Same selection rule as GetRate, using the secondary tables.
        /// </summary>
        private double GetSecondaryRate(GroessenKlasse gk, bool jenptr)
        {
            if (jenptr) return SecondaryExtendedRates[gk];
            return SecondaryBaseRates[gk];
        }
        /// <summary>
        /// Same selection rule as GetRate, using the tertiary tables.
        /// </summary>
        private double GetTertiaryRate(GroessenKlasse gk, bool jenptr)
        {
            if (jenptr) return TertiaryExtendedRates[gk];
            return TertiaryBaseRates[gk];
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Tab triggers validation here. The key is not marked handled, so focus still
            // moves on after the box is checked.
            if (e.Key == Key.Tab)
            {
                if (e.OriginalSource is TextBox tb)
                {
                    ValidateTextBox(tb);
                }
            }
        }


        /// <summary>
        /// Validates the text box that is losing keyboard focus.
        /// </summary>
        private void TextBox_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (sender is TextBox tb)
            {
                ValidateTextBox(tb);
            }
        }

        void ValidateTextBox(TextBox tb)
        {
            // The six depth-range boxes are checked against DecimalStringFormatInt, and every
            // other box against DecimalStringFormatDouble.
            if (ReferenceEquals(tb, DepthMaxTextBox) || ReferenceEquals(tb, PrimaryDepthMinTextBox)
                || ReferenceEquals(tb, DepthMinTextBox) || ReferenceEquals(tb, SecondaryDepthMinTextBox)
                || ReferenceEquals(tb, DepthEndTextBox) || ReferenceEquals(tb, SixthGroupThirdBox))
            {
                ValidateAndApplyInput(tb, DecimalStringFormatInt);
            }
            else
            {
                ValidateAndApplyInput(tb, DecimalStringFormatDouble);
            }

            // Visibility is recomputed after every validation, just as it is at the end of a
            // reset.
            UpdateSectionVisibility();
        }

    }
}
