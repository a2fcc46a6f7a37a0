/*
 * Derives a size class from a text code and uses it to choose which one of eight border panels the
 * page shows. ComputeSize trims the code and updates the shared repeatCount and logBuffer fields.
 * It then picks the class in one of two ways: when App.DummyErgebnis.IsChanged is set it compares
 * the whole text exactly, and otherwise it walks the characters through a small state machine
 * whose last state decides. UpdateVisibility hides every panel, then shows at most one, chosen by
 * the class from CalculateSizeClass, the changed flag and the address list's checkbox states.
 * Finally it stores the class name in currentValue.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für GroessenKlassePage.xaml
    /// </summary>
    public partial class GroessenKlassePage : WpBasicPage
    {
        /// <summary>
        /// Maps a trimmed code to a size class; null, empty or all-space input stays Untergrenze. When
        /// the result is changed, only exact text matters; otherwise the last state of the
        /// character walk decides.
        /// </summary>
        private GroessenKlasse ComputeSize(string input)
        {
            // logBuffer is replaced on every call, so it only ever holds text from the latest
            // input.
            logBuffer = new StringBuilder();
            GroessenKlasse gk = GroessenKlasse.Untergrenze;
            if (!string.IsNullOrEmpty(input))
            {
                // Only plain spaces are trimmed; tabs or other whitespace stay part of the code
                // and take part in the comparisons below.
                char[] charsToTrim = { ' ' };
                input = input.Trim(charsToTrim);

                if (input.Length > 0)
                {
                    // c holds the walk's current state and starts as the first character; a counts
                    // steps that pair an X with a 4, and e counts steps that match neither the
                    // state nor the previous character.
                    char c = input[0];
                    int a = 0;
                    int e = 0;

                    if (input.IndexOf(',') >= 0)
                    {
                        // diff counts the first comma plus everything after it; for example "TOP
                        // 1,25" has length 8 and its comma at index 5, giving 3.
                        int diff = input.Length - input.IndexOf(',');
                        if (diff > 0)
                        {
                            logBuffer.Append("");
                            logBuffer.Append("");
                            logBuffer.Append("").Append(diff).Append("");
                            logBuffer.Append("");
                        }

                        // With a comma, a count of 0 becomes 2 and 1 becomes 3, while 2 or more is
                        // left alone; without a comma the count is reset to 1.
                        if (repeatCount < 2)
                        {
                            repeatCount += 2;
                        }
                    }
                    else
                    {
                        repeatCount = 1;
                    }

                    // In this branch the character walk is skipped entirely, so the class depends
                    // only on the exact trimmed text.
                    if (App.DummyErgebnis.IsChanged)
                    {
                        // The comparisons are exact and case-sensitive, so "top" or "TOP 1.25"
                        // falls through to Mittelgross.
                        if (input.Equals("TOP"))
                        {
                            gk = GroessenKlasse.Gross;
                        }
                        else if (input.Equals("TOP 1,25"))
                        {
                            gk = GroessenKlasse.Kleinst;
                        }
                        else
                        {
                            gk = GroessenKlasse.Mittelgross;
                        }
                    }
                    else
                    {
                        // A single-character input skips the loop, so "4" gives Klein, "X" gives
                        // Kleinst, "0" gives Mittelgross and anything else gives Untergrenze.
                        for (int i = 1; i < input.Length; i++)
                        {
                            // A repeat of the state or of the previous character makes the current
                            // character the new state and clears both counters.
                            if (c == input[i] || input[i] == input[i - 1])
                            {
                                c = input[i];
                                e = 0;
                                a = 0;
                            }
                            else if ((c == 'X' && input[i] == '4') || (c == '4' && input[i] == 'X') || (c == 'x' && input[i] == '4'))
                            {
                                // Only a lowercase x followed by 4 is accepted here; a 4 followed
                                // by a lowercase x falls through to the else branch.
                                a += 1;
                                e = 0;
                            }
                            else
                            {
                                e += 1;
                                a = 0;
                            }

                            // One X/4 pairing is enough to switch the state; for example "X4"
                            // moves the state to '4' and ends as Klein, while a '4' right after a
                            // '0' sets 'X' instead.
                            if (a >= 1)
                            {
                                if (input[i] == '4' && input[i - 1] == '0')
                                {
                                    c = 'X';
                                }
                                else { c = '4'; }

                                e = 0;
                                a = 0;
                            }
                            else if (e >= 2)
                            {
                                // Two unmatched steps in a row switch the state. For example "045"
                                // keeps state '0' with e=1 at '4' and reaches e=2 at '5'; since
                                // '5' is not a 4 after a 0, the state becomes 'X', giving Kleinst.
                                if (input[i] == '4' && input[i - 1] == '0')
                                {
                                    c = '4';
                                }
                                else { c = 'X'; }

                                e = 0;
                                a = 0;
                            }
                        }


                        // A final state other than '0', '4' or 'X' leaves the class at Untergrenze; for
                        // example "AB" ends with state 'A'.
                        if (c != '0')
                        {
                            if (c == '4')
                            {
                                gk = GroessenKlasse.Klein;
                            }
                            else if (c == 'X')
                            {
                                gk = GroessenKlasse.Kleinst;
                            }
                        }
                        else
                        {
                            gk = GroessenKlasse.Mittelgross;
                        }
                    }
                }
            }

            return gk;
        }

        private void UpdateVisibility()
        {
            GroessenKlasse gk = CalculateSizeClass();

            // All eight borders are hidden first, so each call leaves at most one of them showing,
            // whatever the previous call revealed.
            BorderOne.Visibility = Visibility.Hidden;
            BorderTwo.Visibility = Visibility.Hidden;
            BorderThree.Visibility = Visibility.Hidden;
            BorderFour.Visibility = Visibility.Hidden;
            BorderFive.Visibility = Visibility.Hidden;
            BorderSix.Visibility = Visibility.Hidden;
            BorderSeven.Visibility = Visibility.Hidden;
            BorderEight.Visibility = Visibility.Hidden;

            // When this group box is not visible, no border is shown, yet currentValue below is
            // still updated.
            if (FourteenthGroupBox.Visibility == Visibility.Visible)
            {
                // With the changed flag set, only Kleinst differs: it shows BorderSix, and every
                // other class, Untergrenze included, shows BorderSeven.
                if (App.DummyErgebnis.IsChanged)
                {
                    if (gk == GroessenKlasse.Kleinst)
                    {
                        BorderSix.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BorderSeven.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    bool? isArzt = App.DummyErgebnis.AdressenList.Arzt_Checked;
                    if (isArzt.HasValue)
                    {
                        isArzt = App.DummyErgebnis.AdressenList.Arzt_Checked;
                    }

                    // A null checkbox state counts as unchecked here.
                    if (isArzt.HasValue && isArzt.Value)
                    {
                        BorderEight.Visibility = Visibility.Visible;
                        // Mittelgross leaves FirstRun.Text as it was from the last call.
                        if (gk == GroessenKlasse.Untergrenze)
                        {
                            FirstRun.Text = "";
                        }
                        else if (gk == GroessenKlasse.Kleinst)
                        {
                            FirstRun.Text = "";
                        }
                        else if (gk == GroessenKlasse.Klein)
                        {
                            FirstRun.Text = "";
                        }
                    }
                    else
                    {
                        // Kleinst and Klein each choose between two borders by the own-doctor
                        // checkbox, where null or false selects the lower-numbered border of the
                        // pair.
                        switch (gk)
                        {
                            case GroessenKlasse.Untergrenze:
                                DummyResult.Visibility = Visibility.Visible;
                                break;
                            case GroessenKlasse.Kleinst:
                                bool? pos = App.DummyErgebnis.AdressenList.CB_ARZT_Eigen_Checked;
                                if (pos == true)
                                {
                                    BorderTwo.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    BorderOne.Visibility = Visibility.Visible;
                                }
                                break;
                            case GroessenKlasse.Klein:
                                bool? pos2 = App.DummyErgebnis.AdressenList.CB_ARZT_Eigen_Checked;
                                if (pos2 == true)
                                {
                                    BorderFour.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    BorderThree.Visibility = Visibility.Visible;
                                }
                                break;
                            case GroessenKlasse.Mittelgross:
                                BorderFive.Visibility = Visibility.Visible;
                                break;
                        }
                    }
                }
            }
            // The class is stored as its enum name, e.g. "Klein", for every path, including Untergrenze.
            currentValue = gk.ToString();
        }
    }
}
