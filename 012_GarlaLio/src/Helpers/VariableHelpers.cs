/*
 * Fills placeholders in report template text with values from the current annual accounts, its
 * client, the settings and the audit team. Most tags look like "#{Name|option|option}#", and a
 * handler picks one option by a single flag or setting. ReplaceInternal holds the shared loop:
 * find the tag, cut out its options, ask a selector delegate for one, and splice the result back.
 * Anrede, Kmu and Rechtsform have their own loops, and there the split keeps the tag head as
 * element 0. Many members read WpSingleton.Instance.CurrentJahresabschluss, so it must be set
 * before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarlaLio.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;


namespace GarlaLio.Helpers
{
    public static partial class VariableHelpers
    {
        /// <summary>
        /// .NET format string: day without a leading zero, two-digit month, four-digit year.
        /// ReplaceRumpfgeschaeftsjahrDatum uses it for the closing date.
        /// </summary>
        public const string OrdinaryDatePattern = "d.MM.yyyy";
        public const string Siegel = "S I E G E L";

        /// <summary>
        /// Search tags carry the "#{" start and, where options follow, the "|" that ends the tag
        /// name. The KanzleiOrt, ForcedPageBreak and signer tags have no "|", so they match the
        /// bare opening text.
        /// </summary>
        public const string SearchTagAnrede = "#{Anrede|";
        public const string SearchTagGroessenKlasse = "#{Größenklasse|";
        public const string SearchTagRechtsform = "#{Rechtsform|";
        public const string SearchTagAnlageNummer = "#{AnlageNummer|";
        public const string SearchTagKanzleiOrt = "#{KanzleiOrt";
        public const string SearchTagForcedPageBreak = "#{ForcedPageBreak";
        public const string SearchTagKmu = "#{Kmu|";
        public const string SearchTagKmu2024 = "#{Kmu2024|";
        /// <summary>
        /// The start and end markers around every placeholder. The parsers use their lengths to
        /// find where the name and the options begin and end.
        /// </summary>
        public const string SearchTagStart = "#{";
        public const string SearchTagEnd = "}#";

        /// <summary>
        /// Bare tag names, without "#{". ReplaceInternal adds SearchTagStart in front to build the
        /// text it searches for.
        /// </summary>
        public const string TagMandantName = "MandantName";
        public const string TagOrt = "Ort";
        public const string Delimiter = "|";
        public const string TagPruefungsstandard = "Pruefungsstandard";
        public const string TagRumpfgeschaeftsjahrText = "RumpfgeschaeftsjahrText";
        public const string TagRumpfgeschaeftsjahrDatum = "RumpfgeschaeftsjahrDatum";
        public const string TagLagebericht = "Lagebericht";
        public const string TagFreiwillig = "Freiwillig";
        public const string TagGremium = "Gremium";
        public const string TagMicroBilG = "MicroBilG";
        public const string TagAuditReportType = "AuditReportType";
        public const string TagJapVoluntary = "JapVoluntary";
        public const string SearchTagUnterzeichnerName = "#{UnterzeichnerName";
        public const string SearchTagMitUnterzeichnerName = "#{MitUnterzeichnerName";

        /// <summary>
        /// Caches for the signer names. They are filled only when a non-empty name is found, so a
        /// null here means the next read queries again.
        /// </summary>
        private static string unterzeichner = null;
        private static string mitUnterzeichner = null;
        public const string ForcedPageBreakContent = "...............Seitenumbruch..............";

        /// <summary>
        /// Matches a whole "#{AnlageNummer|...}#" tag whose inner text has no '#', '{' or '}'. The
        /// tag therefore cannot run past its own closing "}#".
        /// </summary>
        private static Regex regex = new Regex(
            Regex.Escape(SearchTagAnlageNummer) + @"[^\#{}]*}\#",
            RegexOptions.Compiled);

        public static string Unterzeichner
        {
            get
            {
                // Once a name is cached, the getter returns it without looking at
                // CurrentJahresabschluss again.
                if (unterzeichner == null)
                {
                    using (var wpSoftDb = CreateWpSoftDb())
                    {
                        // Takes the first team member of the current annual accounts flagged as
                        // the responsible auditor. A missing member or an empty name leaves the
                        // cache null.
                        var pruefungsTeamMitglied = wpSoftDb.PruefungsTeamMitglieder
                            .FirstOrDefault(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                            && x.IsVerantwortlicherWp);

                        if (pruefungsTeamMitglied != null)
                        {
                            if (!string.IsNullOrEmpty(pruefungsTeamMitglied.UnterzeichnerName))
                            {
                                unterzeichner = pruefungsTeamMitglied.UnterzeichnerName;
                            }
                        }
                    }
                }

                return unterzeichner;
            }
        }

        public static string MitUnterzeichner
        {
            get
            {
                if (mitUnterzeichner == null)
                {
                    // The name comes from the member that GetVerantwortlicher returns for the
                    // current annual accounts. It is cached only when non-empty.
                    var verantwortlicher = PruefungsTeamMitglied
                        .GetVerantwortlicher(WpSingleton.Instance.CurrentJahresabschluss);

                    if (verantwortlicher != null)
                    {
                        if (!string.IsNullOrEmpty(verantwortlicher.UnterzeichnerName))
                        {
                            mitUnterzeichner = verantwortlicher.UnterzeichnerName;
                        }
                    }
                }

                return mitUnterzeichner;
            }
        }

        /// <summary>
        /// Generic handler for "#{variable|opt1|opt2...}#" tags. Each pass replaces the first
        /// remaining tag with the string that selectedIndexFunction returns for its options.
        /// maxAmountValues, when given, is the exact option count the tag must have. For example,
        /// "A #{Lagebericht|x|y}# B" yields options ["x","y"], and the selector's choice replaces
        /// the whole tag.
        /// </summary>
        private static string ReplaceInternal(
            string text,
            string variable,
            Func<string, string[], string> selectedIndexFunction,
            int? maxAmountValues = null)
        {
            var result = text;
            var searchTag = SearchTagStart + variable;
            // Each pass searches again from the start of the partly rewritten string, so tags are
            // replaced left to right until none is left. Every opening tag needs a later "}#",
            // because the substring lengths below depend on finding it.
            while (result.Contains(searchTag))
            {
                int indexOfSearchTag = result.IndexOf(searchTag, StringComparison.Ordinal);
                int indexOfClosingTagStart = result.IndexOf(SearchTagEnd, result.IndexOf(searchTag, StringComparison.Ordinal), StringComparison.Ordinal);
                string textBeforeReplace = result.Substring(0, indexOfSearchTag);
                // Skips "#{", the variable name and the "|" after it, so only the option text is
                // kept. For example, "x|y" from "#{Lagebericht|x|y}#".
                string textToReplace = result.Substring(indexOfSearchTag + searchTag.Length + Delimiter.Length, indexOfClosingTagStart - (indexOfSearchTag + searchTag.Length + Delimiter.Length));
                string textAfterReplace = result.Substring(indexOfClosingTagStart + SearchTagEnd.Length);
                var values = textToReplace.Split(Delimiter.ToCharArray());
                // On a wrong option count, the original input comes back unchanged, and any tags
                // replaced in earlier passes are dropped as well.
                if (maxAmountValues != null && values.Length != maxAmountValues)
                {
                    return text;
                }

                // The variable name goes in as the first argument, and the selectors shown choose
                // only by flags and settings.
                var selectedValue = selectedIndexFunction(variable, values);
                result = textBeforeReplace + selectedValue + textAfterReplace;
            }

            return result;
        }

        /// <summary>
        /// Lagebericht selector: the first option if the Lagebericht setting is true, otherwise the
        /// second.
        /// </summary>
        private static string GetSelectedIndex(string currentSelectedValue, string[] possibleValues)
        {
            var settingsManager = GetSettingsManager();
            var hasLagebericht = settingsManager.GetBooleanSetting(TagLagebericht);
            if (hasLagebericht)
            {
                return possibleValues[0];
            }
            else
            {
                return possibleValues[1];
            }
        }

        public static string ReplaceLagebericht(string text)
        {
            // Tags must have exactly two options, or the text is returned untouched.
            return ReplaceInternal(text, TagLagebericht, GetSelectedIndex, 2);
        }

        public static string ReplaceFreiwillig(string text)
        {
            return ReplaceInternal(text, TagFreiwillig, GetSelectedByFreiwillig, 2);
        }

        /// <summary>
        /// Gremium selector: parses the ReportLanguage_English setting value as an integer and uses
        /// it directly as the option index. For example, a value of "1" on options "a|b|c" gives
        /// "b". A missing setting, an unparseable value or an index past the last option gives an
        /// empty string.
        /// </summary>
        private static string GetSelectedIndex2(string currentSelectedValue, string[] possibleValues)
        {
            var settingsManager = GetSettingsManager();
            var englischerLB = -1;

            if (settingsManager.IsSettingAvailable(SettingKey.ReportLanguage_English))
            {
                if (int.TryParse(settingsManager.GetSetting(
                                     SettingKey.ReportLanguage_English,
                                     WpSingleton.Instance.CurrentJahresabschluss).Value, out englischerLB))
                {
                    if (englischerLB < possibleValues.Length)
                    {
                        return possibleValues[englischerLB];
                    }
                }
            }

            return "";
        }

        public static string ReplaceGremium(string text)
        {
            // The tag must list exactly one option per BoardType member name. Any other count
            // leaves the text unchanged.
            return ReplaceInternal(text, TagGremium, GetSelectedIndex2, Enum.GetNames(typeof(BoardType)).Length);
        }

        /// <summary>
        /// Anrede tags need exactly two options. The split here includes "#{Anrede" as element 0,
        /// so the options sit at indexes 1 and 2, and jab.Anrede is used directly as that index.
        /// </summary>
        public static string ReplaceAnrede(string text, Jahresabschluss jab)
        {
            var result = text;
            while (result.Contains(SearchTagAnrede))
            {
                int indexOfSearchTag = result.IndexOf(SearchTagAnrede, StringComparison.Ordinal);
                int indexOfClosingTagStart = result.IndexOf(SearchTagEnd, result.IndexOf(SearchTagAnrede, StringComparison.Ordinal), StringComparison.Ordinal);
                string textBeforeReplace = result.Substring(0, indexOfSearchTag);
                // Unlike ReplaceInternal, this keeps the tag head in the cut text. That is why
                // three parts are expected for two options.
                string textToReplace = result.Substring(indexOfSearchTag, indexOfClosingTagStart - indexOfSearchTag);
                string textAfterReplace = result.Substring(indexOfClosingTagStart + SearchTagEnd.Length);
                var values = textToReplace.Split(Delimiter.ToCharArray());
                if (values.Length != 3)
                {
                    return text;
                }

                if (jab.Anrede.HasValue)
                {
                    textToReplace = values[jab.Anrede.Value];
                }
                else
                {
                    textToReplace = values[1] + "/" + values[2];
                }

                result = textBeforeReplace + textToReplace + textAfterReplace;
            }

            return result;
        }

        /// <summary>
        /// Picks text by jab.IsKmu2023. With two options, the first is used for KMU and the second
        /// otherwise. With one option, it is kept for KMU and removed otherwise, so "#{Kmu|T}#"
        /// becomes "T" or "". Tags starting "#{Kmu2024|" are not matched, because the search text
        /// requires "|" right after "Kmu".
        /// </summary>
        public static string ReplaceKmu(string text, Jahresabschluss jab)
        {
            var result = text;
            while (result.Contains(SearchTagKmu))
            {
                int indexOfSearchTag = result.IndexOf(SearchTagKmu, StringComparison.Ordinal);
                int indexOfClosingTagStart = result.IndexOf(SearchTagEnd, indexOfSearchTag, StringComparison.Ordinal);
                string textBeforeReplace = result.Substring(0, indexOfSearchTag);
                string textToReplace = result.Substring(indexOfSearchTag, indexOfClosingTagStart - indexOfSearchTag);
                string textAfterReplace = result.Substring(indexOfClosingTagStart + SearchTagEnd.Length);
                var values = textToReplace.Split(Delimiter.ToCharArray());
                if (values.Length == 3)
                {
                    if (jab.IsKmu2023)
                    {
                        textToReplace = values[1];
                    }
                    else
                    {
                        textToReplace = values[2];
                    }
                }
                else if (values.Length == 2)
                {
                    if (jab.IsKmu2023)
                    {
                        textToReplace = values[1];
                    }
                    else
                    {
                        textToReplace = "";
                    }
                }
                else
                {
                    // Any other option count returns the original input, discarding replacements
                    // made in earlier passes.
                    return text;
                }

                result = textBeforeReplace + textToReplace + textAfterReplace;
            }

            return result;
        }

        /// <summary>
        /// MicroBilG selector: the second option only when the UseNewLetterTemplate setting exists
        /// and its BoolValue is true. Otherwise, including when the setting is absent, the first
        /// option.
        /// </summary>
        private static string GetSelectedIndex3(string currentSelectedValue, string[] possibleValues)
        {
            if (GetSettingsManager().IsSettingAvailable(SettingKey.UseNewLetterTemplate))
            {
                var useMicroBilG = GetSettingsManager().GetSetting(SettingKey.UseNewLetterTemplate).BoolValue;
                if (useMicroBilG == true)
                {
                    return possibleValues[1];
                }
            }

            return possibleValues[0];
        }

        public static string ReplaceMicroBilG(string text)
        {
            return ReplaceInternal(text, TagMicroBilG, GetSelectedIndex3, 2);
        }

        /// <summary>
        /// Shared by the Freiwillig and JapVoluntary tags. It reads HasFreiwillig from the current
        /// client, not from a settings entry.
        /// </summary>
        private static string GetSelectedByFreiwillig(string currentSelectedValue, string[] possibleValues)
        {
            var hasFreiwillig = WpSingleton.Instance.CurrentMandant.HasFreiwillig;
            if (hasFreiwillig == true)
            {
                return possibleValues[0]; // Freiwillig
            }
            else
            {
                return possibleValues[1]; // Pflicht
            }
        }

        public static string ReplaceJapVoluntary(string text)
        {
            return ReplaceInternal(text, TagJapVoluntary, GetSelectedByFreiwillig, 2);
        }

        /// <summary>
        /// Rechtsform tags need four options after the head, in the order OHG, GmbH, AG, other. The
        /// first client flag that is true wins in that order. For example, a GmbH client gets the
        /// second option.
        /// </summary>
        public static string ReplaceRechtsform(string text, Jahresabschluss jab)
        {
            var result = text;
            while (result.Contains(SearchTagRechtsform))
            {
                int indexOfSearchTag = result.IndexOf(SearchTagRechtsform, StringComparison.Ordinal);
                int indexOfClosingTagStart = result.IndexOf(SearchTagEnd, result.IndexOf(SearchTagRechtsform, StringComparison.Ordinal), StringComparison.Ordinal);
                string textBeforeReplace = result.Substring(0, indexOfSearchTag);
                string textToReplace = result.Substring(indexOfSearchTag, indexOfClosingTagStart - indexOfSearchTag);
                string textAfterReplace = result.Substring(indexOfClosingTagStart + SearchTagEnd.Length);
                // RemoveEmptyEntries drops empty options before counting, so a tag with an empty
                // option fails the five-part check and the text is returned unchanged.
                var values = textToReplace.Split(new[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length != 5)
                {
                    return text;
                }

                if (jab.Mandant.IsOhg == true)
                {
                    textToReplace = values[1];
                }
                else if (jab.Mandant.IsGmbH == true)
                {
                    textToReplace = values[2];
                }
                else if (jab.Mandant.IsAG == true)
                {
                    textToReplace = values[3];
                }
                else if (jab.Mandant.HasFreiwillig == true)
                {
                    if (string.Equals(values[1], values[4]))
                    {
                        textToReplace = values[1] + Delimiter + values[4];
                    }
                    else
                    {
                        textToReplace = values[4] + Delimiter + values[4];

                        if (!string.IsNullOrWhiteSpace(values[1]))
                        {
                            if (!textToReplace.ToLower().Contains(values[1].ToLower()))
                            {
                                textToReplace = textToReplace + Delimiter + values[1];
                            }
                        }
                    }
                }
                else
                {
                    textToReplace = values[4];
                }

                result = textBeforeReplace + textToReplace + textAfterReplace;
            }

            return result;
        }

        /// <summary>
        /// Replaces each attachment-number tag with the value of an Appendix setting whose key ends
        /// with the tag's first option. The default number is used when the option is empty, no
        /// setting matches or the setting value is empty.
        /// </summary>
        public static string ReplaceAnlageNummer(string text)
        {
            var result = text;
            // Null or empty input is returned as is, without reading settings.
            if (!string.IsNullOrEmpty(result))
            {
                // Only settings whose key starts with SettingKey.Appendix are candidates. They are
                // loaded once for all tags in the text.
                var settings = GetSettingsManager().Settings
                    .Where(x => x.Key.StartsWith(SettingKey.Appendix))
                    .ToList();
                var doneSetting = new List<string>();
                // The regex captures whole attachment-number tags including "#{" and "}#".
                // ParsePlaceholder strips SearchTagStart.Length characters from the front and
                // SearchTagEnd.Length from the end to get the key and values.
                var matchCollection = regex.Matches(result);
                foreach (Match match in matchCollection)
                {
                    var group = match.Value;
                    // The regex guarantees a "|" right after the tag name, so ParsePlaceholder
                    // always yields a key and at least one value here.
                    var placeholder = ParsePlaceholder(group);
                    // Each tag is handled once. Replace swaps every occurrence of the matched text
                    // in one step, so later matches of the same tag are already gone.
                    if (!doneSetting.Contains(group))
                    {
                        var replaceWith = VariableSearchTags.DefaultAnlageNummer;
                        if (!string.IsNullOrEmpty(placeholder.Value[0]))
                        {
                            // Matches by key suffix: "#{AnlageNummer|X}#" uses the first Appendix
                            // setting whose key ends with "X".
                            var anlageNummerSetting = settings.FirstOrDefault(x => x.Key.EndsWith(placeholder.Value[0]));
                            if (anlageNummerSetting != null)
                            {
                                if (!string.IsNullOrEmpty(anlageNummerSetting.Value))
                                {
                                    replaceWith = anlageNummerSetting.Value;
                                }
                            }
                        }

                        result = result.Replace(group, replaceWith);
                        doneSetting.Add(group);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Replaces every VariableSearchTags.KanzleiOrt occurrence with the practice setting
        /// PraxisAnlageKanzleiOrt. That setting is found ignoring case, and KanzleiOrtPlaceHolder
        /// is used when it is missing or empty.
        /// </summary>
        public static string ReplaceKanzleiOrt(string text)
        {
            var result = text;
            string anlageOrtReplaceWith = VariableSearchTags.KanzleiOrtPlaceHolder;

            var kanzleiOrtSetting = GetSettingsManager().PraxisSettings
                .FirstOrDefault(x => string.Equals(x.Key, SettingKey.PraxisAnlageKanzleiOrt, StringComparison.OrdinalIgnoreCase));
            if (kanzleiOrtSetting != null)
            {
                if (!string.IsNullOrEmpty(kanzleiOrtSetting.Value))
                {
                    anlageOrtReplaceWith = kanzleiOrtSetting.Value;
                }
            }

            result = result.Replace(VariableSearchTags.KanzleiOrt, anlageOrtReplaceWith);

            return result;
        }

        /// <summary>
        /// Swaps each occurrence of the opening text "#{ForcedPageBreak" for the visible page-break
        /// marker line.
        /// </summary>
        public static string ReplaceForcedPageBreak(string text)
        {
            return text.Replace(SearchTagForcedPageBreak, ForcedPageBreakContent);
        }

        /// <summary>
        /// An empty or null replacement leaves the text untouched, so the placeholder stays visible
        /// instead of being erased.
        /// </summary>
        public static string ReplaceMitUnterzeichnerName(
            string text,
            string variable,
            string replaceWith)
        {
            var result = text;
            if (!string.IsNullOrEmpty(replaceWith))
            {
                result = result.Replace(variable, replaceWith);
            }

            return result;
        }

        /// <summary>
        /// An empty or null replacement leaves the text untouched, so the placeholder stays visible
        /// instead of being erased.
        /// </summary>
        public static string ReplaceUnterzeichnerName(
            string text,
            string variable,
            string replaceWith)
        {
            var result = text;
            if (!string.IsNullOrEmpty(replaceWith))
            {
                result = result.Replace(variable, replaceWith);
            }

            return result;
        }

        /// <summary>
        /// Short-fiscal-year selector: the first option when the current annual accounts has a
        /// Rumpfgeschaeftsjahr, otherwise the second.
        /// </summary>
        private static string GetSelectedIndex1(string currentSelectedValue, string[] possibleValues)
        {
            if (WpSingleton.Instance.CurrentJahresabschluss.HasRumpfgeschaeftsjahr)
            {
                return possibleValues[0];
            }

            return possibleValues[1];
        }

        public static string ReplaceRumpfgeschaeftsjahrText(string text)
        {
            return ReplaceInternal(text, TagRumpfgeschaeftsjahrText, GetSelectedIndex1, 2);
        }

        /// <summary>
        /// For a short fiscal year, the tag becomes the date range from GetRumpfgeschaeftsjahrText.
        /// Otherwise it becomes the closing date in OrdinaryDatePattern, or an empty string when no
        /// closing date is set.
        /// </summary>
        public static string ReplaceRumpfgeschaeftsjahrDatum(string text)
        {
            string replaceWith = WpSingleton.Instance.CurrentJahresabschluss.HasRumpfgeschaeftsjahr
                ? GetRumpfgeschaeftsjahrText()
                : (WpSingleton.Instance.CurrentJahresabschluss.StichtagJahresabschluss != null ? WpSingleton.Instance.CurrentJahresabschluss.StichtagJahresabschluss.Value.ToString(OrdinaryDatePattern) : "");
            return ReplaceVariable(text, VariableSearchTags.TagRumpfgeschaeftsjahrDatum, replaceWith);
        }

        /// <summary>
        /// Joins the prior-year closing date and the current closing date with " – ". Both dates
        /// must have values, because .Value is read directly.
        /// </summary>
        private static string GetRumpfgeschaeftsjahrText()
        {
            const string hyphen = " – ";
            var stichtag =
                WpSingleton.Instance.CurrentJahresabschluss.StichtagVorjahr.Value;
            var dateString = stichtag.ToString(WpSingleton.ReportLongDatePattern, WpSingleton.CultureInfoGermanGermany);
            stichtag = WpSingleton.Instance.CurrentJahresabschluss.StichtagJahresabschluss.Value;
            return string.Join(hyphen, dateString, stichtag.ToString(WpSingleton.ReportLongDatePattern));
        }

        /// <summary>
        /// Works on one tag's text, not on a whole document. It strips a trailing "}#" and splits
        /// on "|". If part 1 parses as an AuditReportType that equals currentValue, it returns part
        /// 0. If it parses to another value, it returns part 1 itself. If it does not parse, it
        /// returns the text without its trailing "}#".
        /// </summary>
        public static string ReplaceAuditReportType(string text, AuditReportType currentValue)
        {
            string variable = TagAuditReportType;
            if (text.Contains(variable))
            {
                if (text.Length > SearchTagEnd.Length)
                {
                    if (text.EndsWith(SearchTagEnd))
                    {
                        text = text.Substring(0, text.Length - SearchTagEnd.Length);
                    }
                }

                var values = text.Split(Delimiter.ToCharArray());
                if (values.Length >= 2)
                {
                    // Enum.TryParse also accepts numeric strings, so a number in part 1 is
                    // compared as the matching enum value.
                    if (Enum.TryParse<AuditReportType>(values[1], out AuditReportType type))
                    {
                        var result = currentValue != type;
                        if (result == false)
                        {
                            return values[0];
                        }

                        return values[1];
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// Audit-standard selector: the first option when international standards are in use,
        /// otherwise the second.
        /// </summary>
        private static string GetSelectedIndex4(string currentSelectedValue, string[] possibleValues)
        {
            if (WpSingleton.Instance.UseInternationalStandards)
            {
                return possibleValues[0];
            }

            return possibleValues[1];
        }

        public static string ReplacePruefungsstandard(string text)
        {
            return ReplaceInternal(text, TagPruefungsstandard, GetSelectedIndex4, 2);
        }

        /// <summary>
        /// Splits "#{Key|v1|v2}#" into Key and its values. posDelimiter must lie beyond "#{", so
        /// the key is non-empty. Without a "|" after the key, or with null or empty input, the
        /// default pair with null key and values is returned.
        /// </summary>
        private static KeyValuePair<string, string[]> ParsePlaceholder(string searchText)
        {
            var placeholder = default(KeyValuePair<string, string[]>);
            if (!string.IsNullOrEmpty(searchText))
            {
                var posDelimiter = searchText.IndexOf(Delimiter[0]);
                if (posDelimiter > SearchTagStart.Length)
                {
                    var key = searchText.Substring(SearchTagStart.Length, posDelimiter - SearchTagStart.Length);
                    // Drops the "|" and the two-character end marker. For "#{AnlageNummer|A|B}#"
                    // (length 20, "|" at 14), this takes 20-14-2-1 = 3 characters from index 15,
                    // giving "A|B".
                    var valuesText = searchText.Substring(posDelimiter + Delimiter.Length,
                        searchText.Length - posDelimiter - SearchTagEnd.Length - Delimiter.Length);

                    if (!string.IsNullOrEmpty(key))
                    {
                        var values = valuesText.Split(new[] { Delimiter[0] });
                        if (values != null)
                        {
                            for (int i = 0; i < values.Length; i++)
                            {
                                // Escaped "\;" and "\:" in option text become the common format
                                // and currency separator strings.
                                values[i] = values[i]
                                    .Replace(@"\;", CommonConstants.DefaultSeparatorFormatFrom)
                                    .Replace(@"\:", CommonConstants.DefaultSeparatorCurrencyFrom);
                            }
                        }

                        placeholder = new KeyValuePair<string, string[]>(key, values);
                    }
                }
            }

            return placeholder;
        }

        /// <summary>
        /// Returns DateTime.MinValue when the annual accounts or its closing date is missing, so
        /// callers get a value rather than null.
        /// </summary>
        public static DateTime GetStichtag(Jahresabschluss jahresabschluss)
        {
            if (jahresabschluss != null)
            {
                if (jahresabschluss.StichtagJahresabschluss != null)
                {
                    return jahresabschluss.StichtagJahresabschluss.Value;
                }
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Builds the year label from the given annual accounts' closing date and a begin date
        /// taken from CurrentJahresabschluss: its fiscal-year begin when isCurrent, otherwise its
        /// prior-year begin. It returns an empty string without a closing date.
        /// </summary>
        public static string GetGeschaeftsjahr(Jahresabschluss jahresabschluss, bool isCurrent)
        {
            if (jahresabschluss != null)
            {
                if (jahresabschluss.StichtagJahresabschluss != null)
                {
                    if (isCurrent)
                    {
                        return GetGeschaeftsjahr(jahresabschluss.StichtagJahresabschluss.Value, WpSingleton.Instance.CurrentJahresabschluss.BeginnGeschaeftsjahr);
                    }
                    else
                    {
                        return GetGeschaeftsjahr(jahresabschluss.StichtagJahresabschluss.Value, WpSingleton.Instance.CurrentJahresabschluss.BeginnVorjahr);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Shows one year when start and closing fall in the same calendar year. When they span two
        /// years, it shows "startYear/closingYear", such as "2022/2023".
        /// </summary>
        public static string GetGeschaeftsjahr(DateTime stichtag, DateTime startDate)
        {
            if (stichtag.Year != startDate.Year)
            {
                return startDate.Year + "/" + stichtag.Year;
            }
            else
            {
                return stichtag.Year.ToString();
            }
        }

        /// <summary>
        /// Replaces every occurrence of oldValue, comparing ordinally. text must not be null, and
        /// oldValue must be non-empty.
        /// </summary>
        public static string ReplaceVariable(string text, string oldValue, string newValue)
        {
            var result = text.Replace(oldValue, newValue);
            return result;
        }
    }
}
