/*
 * Fills a report header template from a view model and reacts to yes/no choices on the page.
 * ReplaceDatePlaceholders swaps each placeholder for view model values and for dates derived from
 * the creation date, including a period start from FormatPeriodLabel. It then turns line-break
 * marks into CRLF. BuildReportText picks the base text, either the stored "Musterbericht" setting
 * or the creation date plus description. CheckBoxValueChangedDependent enables or disables the
 * rich text box in each dependent group box according to the chosen "ja" or "nein".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using Cyterix.Wpf.Controls;
using MinoTia;
using GarlaLio.Accounting.Reports.Excel;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Reports.ReportViewModels;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        private static string ReplaceDatePlaceholders(MusterberichtViewModel musterberichtViewModel, string kopfString)
        {
            // Null or empty templates come back unchanged, so CreateDate is not read for them.
            if (string.IsNullOrEmpty(kopfString))
            {
                return kopfString;
            }

            DateTime stichtag = Convert.ToDateTime(musterberichtViewModel.CreateDate());
            kopfString = kopfString.Replace("<<RECHNUNGSBETRAG>>", musterberichtViewModel.Bruttosumme);
            kopfString = kopfString.Replace("<<RECHNUNGSNUMMER>>", musterberichtViewModel.Rechnungsnummer);
            // <<STICHTAG>> is one year after the creation date, while <<BESCHEIDDATUM>> below is
            // the creation date itself.
            kopfString = kopfString.Replace("<<STICHTAG>>", stichtag.AddYears(1).ToString(ExcelConstants.DateFormat));
            kopfString = kopfString.Replace("<<KUNDEN_NR>>", musterberichtViewModel.Kundennummer);
            kopfString = kopfString.Replace("<<GESCHAEFTSZAHL>>", musterberichtViewModel.Geschäftszahl);
            kopfString = kopfString.Replace("<<BESCHREIBUNG>>", musterberichtViewModel.Beschreibung);
            kopfString = kopfString.Replace("<<PERIODEN_VON>>", stichtag.ToString(ExcelConstants.DateWithoutYearFormat));

            string stichtagText = FormatPeriodLabel(stichtag);
            kopfString = kopfString.Replace("<<STICHTAG_TEXT>>", stichtagText);
            kopfString = kopfString.Replace("<<BESCHEIDDATUM>>", stichtag.ToString(ExcelConstants.DateFormat));
            // <<LEERZEILE>> becomes the <<ZEILENUMBRUCH>> mark first, and Zeilenumbruch later
            // turns that mark into CRLF. The line-break step must therefore stay after this
            // replacement, or the mark would remain in the output.
            kopfString = kopfString.Replace("<<LEERZEILE>>", GetDefaultLabel());
            kopfString = kopfString.Replace("<<STEUER_GESAMT>>", musterberichtViewModel.Steuersumme);
            kopfString = kopfString.Replace("<<NETTO_GESAMT>>", musterberichtViewModel.Nettosumme);

            kopfString = AbsatzErstellen(kopfString);
            kopfString = Zeilenumbruch(kopfString);

            return kopfString;
        }

        private static string FormatPeriodLabel(DateTime stichtag)
        {
            // The date is moved one year back and the day is clamped to the target month. For 29
            // Feb 2024 this gives 28 Feb 2023, so the period starts on 1 Mar 2023.
            int year = stichtag.Year - 1;
            int month = stichtag.Month;
            int day = stichtag.Day;

            DateTime stichtagDezember = new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
            // Without a year-end key date the period starts the day after that date, e.g. 31 Dec 2023 for
            // a creation date of 30 Dec 2024.
            DateTime periodeVon = stichtagDezember.AddDays(1);
            DateTime? nextStichtagJahr;

            // Without a key date of the open year-end the period start computed above is kept.
            if (WpSingleton.Instance.CurrentJahresabschluss?.Stichtag != null)
            {
                nextStichtagJahr = WpSingleton.Instance.CurrentJahresabschluss.Stichtag;
                periodeVon = nextStichtagJahr.Value;
            }

            // The year is shown only when the period starts in another year than the creation
            // date. For 31 Dec 2024 the start is 1 Jan 2024, the same year, so jahrText is empty.
            int periodeJahr = periodeVon.Year;
            string jahrText;
            if (!periodeJahr.Equals(stichtag.Year))
            {
                jahrText = periodeVon.Year.ToString();
            }
            else
            {
                jahrText = string.Empty;
            }

            // When jahrText is empty the result still ends with the separating space.
            return string.Concat(periodeVon.ToString(ExcelConstants.DateWithoutYearFormat), " ", jahrText);
        }

        private static string GetDefaultLabel()
        {
            return "<<ZEILENUMBRUCH>>";
        }

        /// <summary>
        /// No paragraph mark of this product's texts is known, so the text stays as it is.
        /// </summary>
        private static string AbsatzErstellen(string text)
        {
            return text;
        }

        /// <summary>
        /// Turns the line break marks (GetDefaultLabel) into line breaks.
        /// </summary>
        private static string Zeilenumbruch(string text)
        {
            return text.Replace(GetDefaultLabel(), "\r\n");
        }

        private static string BuildReportText(MusterberichtViewModel musterberichtViewModel)
        {
            // A non-empty "Musterbericht" setting replaces the generated text entirely and is
            // returned as stored. An existing setting with an empty value falls through to the
            // generated text.
            if (WpSettingsManager.Instance.ExistsJapSetting("Musterbericht"))
            {
                if (!string.IsNullOrEmpty(WpSettingsManager.Instance.GetJapSetting("Musterbericht").Value))
                {
                    return WpSettingsManager.Instance.GetJapSetting("Musterbericht").Value;
                }
            }

            // Without that setting the text starts with the trimmed creation date.
            StringBuilder sb = new StringBuilder(Convert.ToString(musterberichtViewModel.CreateDate()).Trim());

            if (!string.IsNullOrEmpty(musterberichtViewModel.Beschreibung))
            {
                // A description "Prüfung" yields "<date>\r\nPrüfung.", and without a description
                // only the date is returned.
                sb.Append("\r\n").Append(musterberichtViewModel.Beschreibung).Append(".");
            }

            return sb.ToString();
        }

        /// <summary>
        ///     Hier kann auf die Änderung der CheckBox reagiert werden.
        /// </summary>
        /// <remarks>
        ///     Diese Funktion ist von mehreren Controls benutzt, nicht umbennen.
        /// </remarks>
        protected void CheckBoxValueChangedDependent(object sender, RoutedEventArgs e)
        {
            SynRadioCheckBox srcb = sender as SynRadioCheckBox;
            if (srcb == null)
            {
                return;
            }

            // Only a box that is switched on and dirty drives its dependents, so switching one off
            // changes nothing here.
            if (!srcb.IsOn())
            {
                return;
            }

            if (!srcb.IsDirty)
            {
                return;
            }

            string checkedValue = srcb.Text;
            List<SynRadioCheckBox> dependentRadioCheckBoxes = new List<SynRadioCheckBox>();
            foreach (string tag in srcb.DependsOn)
            {
                // Dependents are matched by a substring of their Tag against each DependsOn entry,
                // so one box can be found through several entries.
                dependentRadioCheckBoxes.AddRange(UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(rcb => rcb.Tag != null && rcb.Tag.ToString().Contains(tag)));
            }

            if (string.IsNullOrEmpty(checkedValue))
            {
                return;
            }

            if (dependentRadioCheckBoxes.Count <= 0)
            {
                return;
            }

            // The comparison ignores case, but the filter below needs a dependent's Text to equal
            // the checked value exactly.
            if (checkedValue.ToLower().Equals("ja") || checkedValue.ToLower().Equals("nein"))
            {
                foreach (SynRadioCheckBox dependent in dependentRadioCheckBoxes.Where(rcb => rcb.Text == checkedValue))
                {
                    string groupName = dependent.GroupName;
                    string dependentValue = dependent.Text;
                    // The group box is the one whose Tag equals the dependent's GroupName. A
                    // dependent without such a group box is skipped and its dirty flag is left as
                    // it was.
                    SynGroupBox synGroupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(sgb => sgb.Tag != null && sgb.Tag.ToString() == groupName);
                    if (synGroupBox == null)
                    {
                        continue;
                    }

                    // At this point srcb.IsOn() is known to be true, so the dependent is always
                    // marked dirty.
                    dependent.IsDirty = srcb.IsOn();
                    if (!string.IsNullOrEmpty(dependentValue))
                    {
                        // Only the first rich text box inside the group box is switched.
                        SynRichTextBoxResetable synRtb = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(synGroupBox).FirstOrDefault();
                        if (synRtb != null)
                        {
                            bool enabled = true;
                            // "nein" disables the text box and "ja" enables it. The property is
                            // written only when the value actually changes.
                            if (dependentValue.ToLower().Equals("nein"))
                            {
                                enabled = false;
                            }
                            else if (dependentValue.ToLower().Equals("ja"))
                            {
                                enabled = true;
                            }

                            if (enabled != synRtb.IsEnabled)
                            {
                                synRtb.IsEnabled = enabled;
                            }
                        }
                    }

                    // The layout is refreshed for each handled group box, also when no text box
                    // was found or changed.
                    synGroupBox.UpdateLayout();
                }
            }
            else
            {
                // Values other than ja/nein are only written to the debug output and change
                // nothing on the page.
                Debug.WriteLine("----------");
                Debug.WriteLine("Unbekannter Wert für abhängige Auswahl.");
                Debug.WriteLine("----------");
            }
        }
    }
}
