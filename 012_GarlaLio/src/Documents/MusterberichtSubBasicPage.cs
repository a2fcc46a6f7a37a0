/*
 * Base for report subpages that fill rich text boxes with default paragraphs from embedded XAML
 * resources and tie their enabled state to yes/no check boxes. InitPage loads defaults into the
 * rich text boxes inside Absaetze_ stack panels and refreshes the result. It then attaches check
 * box handlers and disables text boxes whose group has no checked ja box. Default text passes
 * through salutation and placeholder substitution before it is parsed as a FlowDocument. Checking
 * nein empties and disables a group's text boxes, and checking ja enables them and refills empty
 * ones. Headings are numbered from KapitelNummer, and CanBePrinted depends on the state of the
 * check boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using MinoTia;
using GarlaLio.Reports.ReportViewModels;

namespace GarlaLio.Documents
{
    public class MusterberichtSubBasicPage : WpBasicPage
    {
        public const string SearchTagAnrede = "{Anrede|";

        public readonly string DefaultTextFilePrefix;
        /// <summary>
        /// Manifest resource names are the assembly name followed by the folder path joined with
        /// dots, so default texts are looked up under Resources.MusterberichtTexte.
        /// </summary>
        public readonly string MusterberichteResourcePath = Assembly.GetExecutingAssembly().GetName().Name + ".Resources.MusterberichtTexte.";

        /// <summary>
        /// Built per page instance from the singleton's annual statement; it supplies the
        /// Rechtsform token, the salutation code and the placeholder values.
        /// </summary>
        internal MusterberichtViewModel ReportViewModel = new MusterberichtViewModel(WpSingleton.Instance.JahresabschlussForAccounting);

        /// <summary>
        /// Leaves DefaultTextFilePrefix null; string concatenation in SetTextRTB then treats it as
        /// empty.
        /// </summary>
        public MusterberichtSubBasicPage()
        {

        }

        /// <summary>
        /// The prefix forms the first part of every default text resource name that SetTextRTB
        /// looks up.
        /// </summary>
        public MusterberichtSubBasicPage(string defaultTextFilePrefix)
        {
            this.DefaultTextFilePrefix = defaultTextFilePrefix;
        }

        public int KapitelNummer { get; set; }

        /// <summary>
        /// Set once InitPage has calculated the page's result; until then the page's tab cannot be entered.
        /// </summary>
        public bool CalculatedOnce { get; private set; }

        public override void InitPage()
        {
            base.InitPage();
            // Only rich text boxes inside StackPanels whose name starts with Absaetze_, in any
            // case, receive default text here.
            var stacks = UIHelper.FindLogicalChildren<StackPanel>(this).Where(sp => sp.Name.StartsWith("Absaetze_", StringComparison.CurrentCultureIgnoreCase)).ToList();
            foreach (var sp in stacks)
            {
                var rTBs = UIHelper.FindLogicalChildren<SynRichTextBox>(sp).ToList();
                foreach (var rTB in rTBs)
                {
                    SetTextRTB(rTB);
                }
            }

            RefreshResult();
            CalculatedOnce = true;

            // Handlers are attached after the defaults are loaded, and InitEnabledRTB then
            // disables the boxes of groups not answered with ja.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(
                cb => { cb.ValueChanged += CheckBoxValueChanged; }
                );

            InitEnabledRTB();
        }

        /// <summary>
        /// Loads a default only for boxes named sRTB_RF_* or sRTB_GL_* that are still empty, so
        /// existing text is kept. With prefix AnalyseVermoegensErtragsFinanzlage and token X,
        /// sRTB_RF_Intro tries AnalyseVermoegensErtragsFinanzlage_X_Intro.xml and then
        /// AnalyseVermoegensErtragsFinanzlage_OTHER_Intro.xml; sRTB_GL_Intro tries
        /// AnalyseVermoegensErtragsFinanzlage_Intro.xml first. If neither resource exists, the box
        /// stays empty.
        /// </summary>
        internal void SetTextRTB(SynRichTextBox sRTB)
        {
            if (string.IsNullOrEmpty(sRTB.Name) || (!sRTB.Name.StartsWith("sRTB_RF_") && !sRTB.Name.StartsWith("sRTB_GL_")))
            {
                return;
            }

            // The part after the last underscore names the paragraph, e.g. Intro from
            // sRTB_RF_Intro.
            var filePostFix = sRTB.Name.Substring(sRTB.Name.LastIndexOf('_') + 1);
            var rfPostFix = "";
            if (sRTB.Name.StartsWith("sRTB_RF_"))
            {
                rfPostFix = "_" + this.ReportViewModel.RechtsformToken;
            }

            if (sRTB.HasNoText)
            {
                var sourcefilePath = this.MusterberichteResourcePath + this.DefaultTextFilePrefix + rfPostFix + "_" + filePostFix + ".xml";
                var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                    sourcefilePath);
                if (resourceStream == null)
                {
                    sourcefilePath = this.MusterberichteResourcePath + this.DefaultTextFilePrefix + "_OTHER_" + filePostFix + ".xml";
                    resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                        sourcefilePath);
                }
                if (resourceStream != null)
                {
                    var reader = new System.IO.StreamReader(resourceStream);

                    var defaultEditContent = reader.ReadToEnd();
                    // Salutation tags are resolved before the placeholders, and the final text
                    // must be valid FlowDocument XAML or Parse throws.
                    defaultEditContent = ErsetzeAnrede(defaultEditContent);
                    defaultEditContent = ErsetzeDocVariables(defaultEditContent);

                    sRTB.Document = (FlowDocument)System.Windows.Markup.XamlReader.Parse(defaultEditContent);
                    MinoTia.SynRichTextBox.UpdateDocumentAsByte(sRTB);
                }
            }
        }

        /// <summary>
        /// Replaces the four fixed placeholders with report values; matching is exact and
        /// case-sensitive.
        /// </summary>
        private string ErsetzeDocVariables(string defaultEditContent)
        {
            var result = defaultEditContent;
            if (string.IsNullOrEmpty(defaultEditContent)) return result;
            result = result.Replace("{Stichtag}", this.ReportViewModel.StichtagLong);
            result = result.Replace("{Jahr}", this.ReportViewModel.Jahr);
            result = result.Replace("{MandantName}", this.ReportViewModel.MandantNameMitRechtsform);
            result = result.Replace("{Ort}", this.ReportViewModel.Ort);
            return result;
        }

        /// <summary>
        /// Resolves every {Anrede|a|b} tag. The text up to the closing brace is split on |, giving
        /// {Anrede, a and b. AnredeCode indexes into these parts, so 1 yields a and 2 yields b.
        /// Without a code the result is a/b, so {Anrede|Herr|Frau} becomes Herr/Frau.
        /// </summary>
        internal string ErsetzeAnrede(string defaultEditContent)
        {
            var result = defaultEditContent;

            while (result.Contains(SearchTagAnrede))
            {
                int start = result.IndexOf(SearchTagAnrede, System.StringComparison.InvariantCultureIgnoreCase);
                int stop = result.IndexOf("}", result.IndexOf(SearchTagAnrede, System.StringComparison.InvariantCultureIgnoreCase), System.StringComparison.InvariantCultureIgnoreCase);
                var preText = result.Remove(start);
                var postText = result.Substring(stop + 1);
                var replacedWord = result.Substring(start, stop - start);
                var splittedText = replacedWord.Split("|".ToCharArray());
                // A tag with any other number of parts makes the method return its unchanged
                // input, which also discards the tags already replaced.
                if (splittedText.Length != 3)
                {
                    return defaultEditContent; // Fehler die Tags sind nicht konsistent
                }

                if (this.ReportViewModel.AnredeCode.HasValue)
                {
                    replacedWord = splittedText[this.ReportViewModel.AnredeCode.Value];
                }
                else
                {
                    replacedWord = splittedText[1] + "/" + splittedText[2];
                }

                result = preText + replacedWord + postText;
            }

            return result;
        }

        /// <summary>
        /// For each group box named grp* that does not end in Doesnt_Clear, disables only the first
        /// rich text box when no checked check box reads ja.
        /// </summary>
        protected void InitEnabledRTB()
        {
            foreach (var sGb in UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(gb => gb.Name.StartsWith("grp") && !gb.Name.EndsWith("Doesnt_Clear")))
            {
                var activeCheckBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(sGb).FirstOrDefault(cb => cb.IsChecked && cb.Text.Equals("ja", StringComparison.CurrentCultureIgnoreCase));
                if (activeCheckBox == null)
                {
                    var sRtb = UIHelper.FindLogicalChildren<SynRichTextBox>(sGb).FirstOrDefault();
                    if (sRtb != null)
                    {
                        sRtb.IsEnabled = false;
                    }
                }

            }
        }

        /// <summary>
        /// The group box is found by matching its Name to the check box's GroupName; check box
        /// texts other than ja or nein leave the boxes unchanged.
        /// </summary>
        protected virtual void CheckBoxValueChanged(object sender, RoutedEventArgs e)
        {
            var currentCheckBox = sender as SynRadioCheckBox;
            if (currentCheckBox == null) return;

            var sGroupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(gb => gb.Name == currentCheckBox.GroupName);
            if (sGroupBox == null) return;

            var rTBs = UIHelper.FindLogicalChildren<SynRichTextBox>(sGroupBox).ToList();
            var activeCheckBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(sGroupBox).FirstOrDefault(cb => cb.IsChecked);

            if (activeCheckBox == null)
            {
                foreach (var rTB in rTBs)
                {
                    rTB.IsEnabled = false;
                }

                return;
            }

            // Choosing nein discards the group's text rather than only disabling it.
            if (currentCheckBox.Text.Equals("nein", StringComparison.CurrentCultureIgnoreCase))
            {
                foreach (var rTB in rTBs)
                {
                    rTB.IsEnabled = false;
                    rTB.Document.Blocks.Clear();
                    MinoTia.SynRichTextBox.UpdateDocumentAsByte(rTB);
                }
            }
            else if (currentCheckBox.Text.Equals("ja", StringComparison.CurrentCultureIgnoreCase))
            {
                foreach (var rTB in rTBs)
                {
                    rTB.IsEnabled = true;
                    if (rTB.HasNoText)
                    {
                        // Only empty boxes are refilled, so text already present is not
                        // overwritten when ja is chosen.
                        SetTextRTB(rTB);
                    }
                }
            }
        }

        /// <summary>
        /// Numbers the visible HeaderUeberschrift2_ TextBlocks consecutively from 1 in logical-tree
        /// order and gives SubPageTitle only the chapter number.
        /// </summary>
        public virtual void SetzeNummerierungUeberschriften(int startWertLevel1)
        {
            int i = 1;
            IEnumerable<TextBlock> tbs = UIHelper.FindLogicalChildren<TextBlock>(this).Where(
                tb => tb.Name.StartsWith("HeaderUeberschrift2_") && tb.Visibility == Visibility.Visible);
            foreach (var tb in tbs)
            {
                SetzeKapitelNummer(startWertLevel1, i, tb);
                i++;
            }
            TextBlock textBox = UIHelper.FindLogicalChildren<TextBlock>(this).FirstOrDefault(
                tb => tb.Name.Equals("SubPageTitle", StringComparison.CurrentCultureIgnoreCase));
            if (textBox != null)
            { 
                SetzeKapitelNummer(startWertLevel1, -1, textBox);
            }
        }

        /// <summary>
        /// Drops everything before the first space as the old number and prefixes the new one. For
        /// example, 3.1. Ertragslage with 7 and 2 becomes 7.2. Ertragslage, and Ertragslage without
        /// a space first gets a leading space. A wertLevel2 of -1 yields 7. Ertragslage.
        /// </summary>
        private static void SetzeKapitelNummer(int startWertLevel1, int wertLevel2, TextBlock textBlock)
        {
            if (textBlock == null) return;
            var selectedString = textBlock.Text;
            if (selectedString.Contains(' '))
            {
                selectedString = selectedString.Substring(selectedString.IndexOf(' '));
            }
            else
            {
                selectedString = " " + selectedString;
            }

            if (wertLevel2 != -1)
            {
                selectedString = startWertLevel1 + "." + wertLevel2 + "." + selectedString;
            }
            else
            {
                selectedString = startWertLevel1 + "." + selectedString;
            }

            textBlock.Text = selectedString;
        }

        public virtual void SetzeNummerierungUeberschriften()
        {
            SetzeNummerierungUeberschriften(this.KapitelNummer);
        }

        /// <summary>
        /// Returns true when any checked check box has a text other than nein; with only nein
        /// answers, or none checked, it returns false.
        /// </summary>
        internal virtual bool CanBePrinted()
        {
            if (
                UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                    .Any(cb => cb.IsChecked && !cb.Text.Equals("nein", StringComparison.CurrentCultureIgnoreCase))
                )
            {
                return true;
            }

            // kein CheckBox ist mit ja gefüllt:
            return false;
        }
    }
}
