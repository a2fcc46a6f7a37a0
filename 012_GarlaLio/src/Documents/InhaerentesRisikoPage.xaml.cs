/*
 * Evaluates the inherent risk of an audit area on a WPF page. RefreshResult parses ReportData into
 * a total inherent risk, and UpdateRiskEvaluation averages the checked radio boxes of every border
 * flagged as a risk group. That average is compared with the total to pick which result group
 * boxes, hints and variant number to show. InitPage wires each radio box to rerun that evaluation,
 * and CheckCanBeFinished rebuilds the open-task list on DocumentSignature after risk, refresh and
 * motivation edits. The methods share gesamtRisikoInhaerent, the list of filled rich text boxes
 * (rebuilt by RefreshResult) and the Hide/Show flags set during variant checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Holders;
using MinoTia;
using GarlaLio.Controls;
using GarlaLio.Converters;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.InhaerentesRisikoPageSub.View;
using GarlaLio.Documents.Umbuchungsliste;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    public partial class InhaerentesRisikoPage
    {
        /// <summary>
        /// These four flags are copied from the audit strategy item in LoadAuditStrategyItem;
        /// InitProofSection turns each into a status text.
        /// </summary>
        private bool kontrollrisikoBeurteilt;
        private bool iksJa;
        /// <summary>
        /// Only LoadAuditStrategyItem assigns this, and only to true, so once an item has been
        /// found it stays set for the page's life.
        /// </summary>
        private bool auditStrategyItemGefunden;
        private bool fehlerrisikoBeurteilt;
        private bool wesentlichJa;
        /// <summary>
        /// Backing value of RiscVariant; every run of UpdateRiskEvaluation first resets it and then
        /// may overwrite it in the branch it takes.
        /// </summary>
        private int variante;
        /// <summary>
        /// Only UpdateRiskEvaluation sets this, and only to true; nothing resets it, so once set
        /// the caption check in that loop is skipped on all later runs.
        /// </summary>
        private bool firstThreeMediumOrHigher;
        /// <summary>
        /// Starts from an embedded value and is replaced by RefreshResult only when ReportData
        /// parses as a number; the thresholds in CheckCanBeFinished, UpdateRiskEvaluation and
        /// DetermineVariante all compare against it.
        /// </summary>
        private double gesamtRisikoInhaerent = EmbeddedData.ToDoubleValue(61880);
        /// <summary>
        /// Rich text boxes that held text at the last refresh: RefreshResult clears and refills it,
        /// RefreshMotivation adds or removes the motivation box, and
        /// CheckThreeFirstRiscsMediumOrHigher treats a box as filled only if it is in here.
        /// </summary>
        private readonly List<SynRichTextBox> gefuellteRichEditorControls = new List<SynRichTextBox>();


        public InhaerentesRisikoPage()
        {
            InitializeComponent();
            // The attachment export default is taken from this page once, at construction.
            ExportOptions.ShowAttachments = AttachmentExportDefault.ShowAttachments(this);
        }

        /// <summary>
        /// Public setter, but UpdateRiskEvaluation overwrites any value on its next run.
        /// </summary>
        public int RiscVariant
        {
            get { return variante; }
            set { variante = value; }
        }

        public bool FirstThreeMediumOrHigher
        {
            get { return firstThreeMediumOrHigher; }
            private set { firstThreeMediumOrHigher = value; }
        }

        /// <summary>
        /// Walks the logical tree on every read: finds each Border whose attached WpRisc flag marks
        /// it a risk group and counts those with a checked radio box. True only when that count
        /// equals the group count, e.g. 4 of 5 checked gives false; with no risk groups, 0 equals 0
        /// and it returns true.
        /// </summary>
        private bool AllRiscsEvaluated
        {
            get
            {
                var bordersWithRiscCheckBoxes = UIHelper.FindLogicalChildren<Border>(this).Where(WpRisc.GetIsRiscGroup).ToList();
                return bordersWithRiscCheckBoxes.Select(b => UIHelper.FindLogicalChildren<SynRadioCheckBox>(b).FirstOrDefault(v => v.IsChecked == true)).Count(ch => ch != null) == bordersWithRiscCheckBoxes.Count;
            }
        }


        public override void InitPage()
        {
            InitializeComponent();

            // GetSelectedProcessFlowMinVersion returns Undefined, so this branch does not run and
            // the refresh button keeps its visibility.
            if (GetSelectedProcessFlowMinVersion() == Version.Variante3b)
            {
                UIHelper.SetVisibility(RefreshButton, Visibility.Hidden);
            }

            // Subscribes each radio box present in the logical tree at this moment; a second
            // InitPage call would subscribe again and run UpdateRiskEvaluation twice per change.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(rrv => rrv.ValueChanged += RiscCheckBox_ValueChanged);
            DocumentSignature.TabbedParentPage = ParentPage;
            RaiseResultChangedEvent();
            // Comes last because InitProofSection first hides the whole proof section and only
            // re-shows it when an audit item is found.
            InitProofSection();
        }

        /// <summary>
        /// Treats a risk as assessed when its group box holds a filled reasoning box or, for one
        /// named risk box, when the motivation text equals the joined reasons. It returns true when
        /// no risk box with the prefix is left empty and unassessed. It reads
        /// gefuellteRichEditorControls, so its answer depends on the last RefreshResult or
        /// RefreshMotivation.
        /// </summary>
        private bool CheckThreeFirstRiscsMediumOrHigher()
        {
            // Reasoning boxes count only if they are in the filled list and their name contains
            // the pooled fragment; their parent group boxes are the groups checked below.
            var richTextBoxesBegruendung = UIHelper.FindLogicalChildren<SynRichTextBox>(this).Where(rTb => gefuellteRichEditorControls.Contains(rTb) && rTb.Name.Contains(StringPool.GetString2(266942))).ToList();
            var synGroupBoxes = richTextBoxesBegruendung.Select(rtb => UIHelper.TryFindParent<SynGroupBox>(rtb)).ToList();
            // Starting set of unassessed risks: every box whose name starts with the prefix and
            // whose document is empty; the loop removes entries from it.
            var richTextBoxesUnbeurteilterRisiken = UIHelper.FindLogicalChildren<SynRichTextBox>(this).Where(rTb => rTb.Name.StartsWith(StringPool.GetString2(543252)) && rTb.Document.IsEmpty()).ToList();

            foreach (var synGroupBox in synGroupBoxes)
            {
                var synRichTextBoxRisiko = UIHelper.FindLogicalChildren<SynRichTextBox>(synGroupBox).FirstOrDefault(rtb => string.Equals(StringPool.GetString2(543281), rtb.Name));
                if (synRichTextBoxRisiko != null)
                {
                    // If the motivation box is not in the filled list, control falls through to
                    // the general reasoning check below.
                    if (gefuellteRichEditorControls.Contains(MotivationRichTextBox))
                    {
                        var begruendungText = new StringBuilder();
                        // Null reasons skip this group entirely, including the general reasoning
                        // check below, so its risk box stays unassessed.
                        if (Begruendungen == null)
                            continue;
                        // Reasons are concatenated with no separator, e.g. "ab" and "cd" give
                        // "abcd", and compared with the motivation text after trimming its ends.
                        Begruendungen.ForEach(b => begruendungText.Append(b));
                        var textRange = new TextRange(MotivationRichTextBox.Document.ContentStart, MotivationRichTextBox.Document.ContentEnd);
                        if (!begruendungText.ToString().Equals(textRange.Text.Trim()))
                            continue;
                        richTextBoxesUnbeurteilterRisiken.Remove(synRichTextBoxRisiko);
                        continue;
                    }
                }
                if (UIHelper.FindLogicalChildren<SynRichTextBox>(synGroupBox).Any(r => richTextBoxesBegruendung.Contains(r)))
                {
                    // If the group has no empty box with the prefix, FirstOrDefault yields null
                    // and Remove simply returns false.
                    richTextBoxesUnbeurteilterRisiken.Remove(UIHelper.FindLogicalChildren<SynRichTextBox>(synGroupBox).FirstOrDefault(r => r.Name.StartsWith(StringPool.GetString2(543252)) && r.Document.IsEmpty()));
                }

            }

            return richTextBoxesUnbeurteilterRisiken.Any() == false;
        }

        public override void RefreshResult()
        {
            // Cleared first so the list reflects only the three boxes checked below plus whatever
            // RefreshMotivation later adds.
            gefuellteRichEditorControls.Clear();

            // Each of the three boxes is shown and recorded as filled only when its document has
            // content, while its group box is made visible regardless.
            UIHelper.SetVisibility(MotivationRichTextBox, (!MotivationRichTextBox.Document.IsEmpty()) ? Visibility.Visible : Visibility.Collapsed);
            if (!MotivationRichTextBox.Document.IsEmpty())
                gefuellteRichEditorControls.Add(MotivationRichTextBox);
            ShowInhaerentesRisiko(MotivationGroupBox);

            UIHelper.SetVisibility(SecondMotivationRichTextBox, (!SecondMotivationRichTextBox.Document.IsEmpty()) ? Visibility.Visible : Visibility.Collapsed);
            if (!SecondMotivationRichTextBox.Document.IsEmpty())
                gefuellteRichEditorControls.Add(SecondMotivationRichTextBox);
            ShowInhaerentesRisiko(DeviationGroupBox);

            UIHelper.SetVisibility(ThirdRichTextBox, (!ThirdRichTextBox.Document.IsEmpty()) ? Visibility.Visible : Visibility.Collapsed);
            if (!ThirdRichTextBox.Document.IsEmpty())
                gefuellteRichEditorControls.Add(ThirdRichTextBox);
            ShowInhaerentesRisiko(CaptionSectionGroupBox);

            using (WpSoftDatabase synDatabase = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // The connection's Status is set to the same report value the figures below are
                // parsed from.
                synDatabase.Status = ReportData;

                // If ReportData does not parse, the four texts and gesamtRisikoInhaerent keep
                // their previous values.
                if (WpConvert.ToNullableDouble(ReportData).HasValue)
                {
                    // Shown value is an embedded constant minus the parsed report value; the total
                    // divides the report value by two embedded constants in turn, so v with
                    // divisors d1 and d2 gives v / d1 / d2.
                    ValueTextBlock.Text = (EmbeddedData.ToDoubleValue(61344) - WpConvert.ToNullableDouble(ReportData).Value).ToString(StringPool.GetString2(243810));
                    gesamtRisikoInhaerent = WpConvert.ToNullableDouble(ReportData).Value / EmbeddedData.ToDoubleValue(61352) / EmbeddedData.ToDoubleValue(61360);
                    ScoreTextBlock.Text = WpConvert.ToNullableDouble(ReportData).Value.ToString(StringPool.GetString2(243810));
                    TotalTextBlock.Text = gesamtRisikoInhaerent.ToString(StringPool.GetString2(243810));
                    // Label text switches between two pooled strings depending on whether the
                    // report value exceeds an embedded threshold.
                    ThirdLabelTextBlock.Text = WpConvert.ToNullableDouble(ReportData).Value > EmbeddedData.ToDoubleValue(61368) ? StringPool.GetString2(259345) : StringPool.GetString2(259007);
                }
                // Runs even when ReportData did not parse, so the field's initial total then
                // decides; at or below the threshold the three texts are replaced with one fixed
                // pooled string.
                if (gesamtRisikoInhaerent <= EmbeddedData.ToDoubleValue(61376))
                {
                    ValueTextBlock.Text = StringPool.GetString2(259669);
                    ScoreTextBlock.Text = StringPool.GetString2(259669);
                    TotalTextBlock.Text = StringPool.GetString2(259669);
                }

                // Must follow the total's update, because the evaluation compares the risk average
                // against gesamtRisikoInhaerent.
                UpdateRiskEvaluation();

                // The posting summary is built only when the context reports a key among the
                // inherent risk factors; no context in this program reports one (the branch is in
                // InhaerentesRisikoPage.Uncalled.cs), so it is hidden and its DataContext is cleared
                // so stale accounts are not shown.
                UIHelper.SetVisibility(ApDeckblattControl, Visibility.Collapsed);
                ApDeckblattControl.DataContext = null;
            }

            // Raised after all texts and visibilities are set so listeners read the finished
            // result.
            RaiseResultChangedEvent();

        }
        public override bool CheckCanBeFinished()
        {

            // Clearing first makes each call rebuild the open-task list from scratch; the four
            // checks below are independent and each can add one task.
            DocumentSignature.ClearOpenTasks();

            if (AllRiscsEvaluated == false)
                DocumentSignature.AddOpenTask(Res.ErrorNotSelected);
            if (CheckThreeFirstRiscsMediumOrHigher() == false)
                DocumentSignature.AddOpenTask(StringPool.GetString2(259801));
            // Negated greater-than, so a NaN total also adds this task, since every comparison
            // with NaN is false.
            if (!(gesamtRisikoInhaerent > EmbeddedData.ToDoubleValue(61408)))
                DocumentSignature.AddOpenTask(StringPool.GetString2(260267));
            // The alternative reasoning is demanded only when the alternative box is both enabled
            // and checked and its rich text is empty.
            if (AlternativeRadioCheckBox.IsEnabled)
            {
                if (AlternativeRadioCheckBox.IsChecked == true)
                {
                    if (AlternativeRichTextBox.Document.IsEmpty())
                        DocumentSignature.AddOpenTask(StringPool.GetString2(243321));
                }
            }
            return !DocumentSignature.HasOpenTasks;
        }

        private void UpdateRiskEvaluation()
        {
            // All five risk boxes and the average box are collapsed first so only the boxes of the
            // branch taken below end up visible.
            UIHelper.SetVisibility(FirstRiskGroupBox, Visibility.Collapsed);
            UIHelper.SetVisibility(SecondRiskGroupBox, Visibility.Collapsed);
            UIHelper.SetVisibility(ThirdRiskGroupBox, Visibility.Collapsed);
            UIHelper.SetVisibility(FourthRiskGroupBox, Visibility.Collapsed);
            UIHelper.SetVisibility(FifthRiskGroupBox, Visibility.Collapsed);
            UIHelper.SetVisibility(AverageGroupBox, Visibility.Collapsed);
            RiscVariant = EmbeddedData.GetInt(61444);
            // Computed before this run enables or disables the alternative box, so its alternative
            // check sees the state left by the previous run.
            DocumentSignature.CanBeFinished = CheckCanBeFinished();

            // Until every risk group has a checked box, only the first box and a status message
            // appear and no average is computed.
            if (!AllRiscsEvaluated)
            {
                UIHelper.SetVisibility(FirstRiskGroupBox, Visibility.Visible);
                StatusMessageTextBlock.Text = StringPool.GetString2(8140);
                return;
            }

            UIHelper.SetVisibility(SecondRiskGroupBox, Visibility.Visible);
            var riscGroups = UIHelper.FindLogicalChildren<Border>(this).Where(WpRisc.GetIsRiscGroup).ToList();
            // The divisor counts all risk groups, including any skipped below for having no
            // checked box.
            int anzahl = riscGroups.Count;
            double summe = EmbeddedData.ToDoubleValue(61456);

            foreach (var riscGroup in riscGroups)
            {
                var checkBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(riscGroup).FirstOrDefault(cb => cb.IsChecked == true);
                if (checkBox == null)
                    continue;

                // The numeric value is read from the checked box's attached WpRisc property and
                // added to a sum that starts from an embedded value.
                double wert = WpRisc.GetRiscValue(checkBox);
                summe += wert;
                if (!FirstThreeMediumOrHigher)
                {
                    if (wert > EmbeddedData.ToDoubleValue(61464))
                    {
                        // Captions are compared case-insensitively against three pooled captions,
                        // and only values above the embedded threshold qualify.
                        if (string.Equals(StringPool.GetString2(260380), checkBox.Caption, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(StringPool.GetString2(260391), checkBox.Caption, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(StringPool.GetString2(260402), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                        {
                            FirstThreeMediumOrHigher = true;
                        }
                    }
                }
            }

            // Average is sum / count / an embedded divisor: values 2, 3 and 4 with start s0 give
            // (s0 + 9) / 3 / d. With no risk groups the count is 0 and double division yields
            // infinity or NaN rather than throwing.
            double durchschnitt = summe / anzahl / EmbeddedData.ToDoubleValue(61488);
            FirstRiskTextBlock.Text = durchschnitt.ToString(StringPool.GetString2(243810));

            // Only a total above the threshold leads to the variant checks; otherwise a fixed
            // message is shown and the method returns.
            if (gesamtRisikoInhaerent > EmbeddedData.ToDoubleValue(61496))
            {
                // An average above the total shows the average box, sets its own variant number
                // and enables the alternative box, then stops before DetermineVariante.
                if (IsDurchschnittAboveGesamtrisiko(durchschnitt))
                {
                    UIHelper.SetVisibility(AverageGroupBox, Visibility.Visible);
                    ResultMessageTextBlock.Text = string.Format(StringPool.GetString2(260413), gesamtRisikoInhaerent.ToString(StringPool.GetString2(243810)));
                    RiscVariant = EmbeddedData.GetInt(61508);
                    StatusMessageTextBlock.Text = StringPool.GetString2(260466);
                    AlternativeRadioCheckBox.IsEnabled = true;
                    return;
                }
                ResultMessageTextBlock.Text = string.Format(StringPool.GetString2(260469), gesamtRisikoInhaerent.ToString(StringPool.GetString2(243810)));
            }
            else
            {
                ResultMessageTextBlock.Text = StringPool.GetString2(260530);
                return;
            }

            // True means a defined variant or, under the KMU standard, a qualifying checked risk;
            // that shows the fifth box, otherwise the third and fourth.
            if (DetermineVariante(durchschnitt))
            {
                UIHelper.SetVisibility(FifthRiskGroupBox, Visibility.Visible);
                RiscVariant = EmbeddedData.GetInt(61520);
                StatusMessageTextBlock.Text = StringPool.GetString2(260597);
                return;
            }

            UIHelper.SetVisibility(ThirdRiskGroupBox, Visibility.Visible);
            UIHelper.SetVisibility(FourthRiskGroupBox, Visibility.Visible);
            RiscVariant = EmbeddedData.GetInt(61532);
            StatusMessageTextBlock.Text = StringPool.GetString2(13864);
        }

        /// <summary>
        /// Maps the checked captions in a band of risk cases to a Variante2 result, then sets the
        /// hide flags, info displays and alternative box from it. Returns whether an alternative
        /// approach is possible; the KMU standard uses a simpler any-qualifying-box rule.
        /// </summary>
        private bool DetermineVariante(double durchschnitt)
        {
            bool alternativeMoeglich = false;
            bool durchschnittAnzeigen = false;
            // Filters borders by case number alone, keeping n with low < n <= high; the query is
            // deferred and re-runs its tree walk in each foreach.
            var riscGroups = UIHelper.FindLogicalChildren<Border>(this).Where(b => WpRisc.GetRiscCaseNo(b) > EmbeddedData.GetInt(125668) && WpRisc.GetRiscCaseNo(b) > EmbeddedData.GetInt(125672) == false);

            if (!WpSingleton.Instance.CurrentJahresabschluss.IsKmuStandard)
            {
                Variante2 ergebnis = Variante2.Undefined;
                // Outside this condition ergebnis stays Undefined, which hides every risk info
                // display and returns false.
                if (gesamtRisikoInhaerent > EmbeddedData.ToDoubleValue(61552) && durchschnitt <= gesamtRisikoInhaerent)
                {
                    foreach (var riscGroup in riscGroups)
                    {
                        // Only the first checked box in the group whose value exceeds the embedded
                        // threshold counts.
                        var checkBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(riscGroup).FirstOrDefault(cb => cb.IsChecked == true && WpRisc.GetRiscValue(cb) > EmbeddedData.GetInt(125684));
                        if (checkBox == null)
                            continue;

                        // Later groups overwrite ergebnis, so the last matching group in tree
                        // order decides; an unmatched caption leaves the previous result.
                        if (string.Equals(StringPool.GetString2(260600), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                            ergebnis = Variante2.A;
                        else if (string.Equals(StringPool.GetString2(260611), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                            ergebnis = Variante2.B;
                        else if (string.Equals(StringPool.GetString2(260380), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                            ergebnis = Variante2.H1;
                        else if (string.Equals(StringPool.GetString2(260391), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                            ergebnis = Variante2.H2;
                        else if (string.Equals(StringPool.GetString2(260402), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                            ergebnis = Variante2.H3;
                        else if (string.Equals(StringPool.GetString2(260622), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                            ergebnis = Variante2.H4;
                        else if (string.Equals(StringPool.GetString2(238734), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                            ergebnis = Variante2.H9;
                    }
                }

                // Parsed as (ergebnis < H1) == false, because relational operators bind tighter
                // than equality, so this is true for H1 and every later member.
                ShowAlternativeApDeckblatt = ergebnis < Variante2.H1 == false;
                if (ergebnis >= Variante2.H1)
                {
                    HideKontrollrisiko = true;
                    HideFehlerrisiko = true;
                    durchschnittAnzeigen = true;
                }
                else
                {
                    HideKontrollrisiko = false;
                    HideFehlerrisiko = false;
                }

                ShowVarianteHinweis(ergebnis);
                // High info covers everything after B, that is H1 to H9; A and B each get their
                // own display, and Undefined shows none.
                UIHelper.SetVisibility(HighRiskInfoDisplay, ergebnis > Variante2.B ? Visibility.Visible : Visibility.Collapsed);
                UIHelper.SetVisibility(LowRiskInfoDisplay, ergebnis == Variante2.A ? Visibility.Visible : Visibility.Collapsed);
                UIHelper.SetVisibility(MediumRiskInfoDisplay, ergebnis == Variante2.B ? Visibility.Visible : Visibility.Collapsed);

                // Any defined result returns true. H1 to H4 enable the alternative, A, B and H9
                // disable it, and Undefined leaves IsEnabled as it was; e.g. H9 hides both risks,
                // shows high info and disables the alternative.
                alternativeMoeglich = ergebnis > Variante2.Undefined;
                if (alternativeMoeglich)
                {
                    if (ergebnis == Variante2.H1 || ergebnis == Variante2.H2 || ergebnis == Variante2.H3 || ergebnis == Variante2.H4)
                        AlternativeRadioCheckBox.IsEnabled = true;
                    else
                        AlternativeRadioCheckBox.IsEnabled = false;
                }
            }
            else
            {
                // Under the KMU standard the alternative cover sheet is never shown and the hide
                // flags are not touched; the first checked box above the threshold ends the
                // search.
                ShowAlternativeApDeckblatt = false;
                foreach (var riscGroup in riscGroups)
                {
                    var checkBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(riscGroup).FirstOrDefault(cb => cb.IsChecked == true && WpRisc.GetRiscValue(cb) > EmbeddedData.GetInt(125692));
                    if (checkBox != null)
                    {
                        alternativeMoeglich = true;
                        break;
                    }
                }
                // With no qualifying box the alternative box keeps its previous IsEnabled state
                // and false is returned.
                if (alternativeMoeglich)
                    AlternativeRadioCheckBox.IsEnabled = true;
            }

            // The average text appears only in the non-KMU path with a result of H1 or later.
            UIHelper.SetVisibility(AverageTextBlock, durchschnittAnzeigen ? Visibility.Visible : Visibility.Collapsed);
            return alternativeMoeglich;
        }

        private void ShowVarianteHinweis(Variante2 ergebnis)
        {
            // Cleared first so repeated evaluations do not stack hints; for Undefined the text is
            // null and the block stays empty.
            ResultInlineTextBlock.Inlines.Clear();
            string text = GetVarianteText(ergebnis);
            if (string.IsNullOrEmpty(text))
                return;

            ResultInlineTextBlock.Inlines.Add(new Run { Text = text });
            // H1 and later results get two extra lines in embedded font sizes, a blank line and
            // two further lines.
            if (ergebnis >= Variante2.H1)
            {
                ResultInlineTextBlock.Inlines.Add(new LineBreak());
                ResultInlineTextBlock.Inlines.Add(new Run { FontSize = EmbeddedData.ToDoubleValue(61708), Text = StringPool.GetString2(260633) });
                ResultInlineTextBlock.Inlines.Add(new LineBreak());
                ResultInlineTextBlock.Inlines.Add(new Run { FontSize = EmbeddedData.ToDoubleValue(61716), Text = StringPool.GetString2(260672) });
                ResultInlineTextBlock.Inlines.Add(new LineBreak());
                ResultInlineTextBlock.Inlines.Add(new LineBreak());
                ResultInlineTextBlock.Inlines.Add(new Run { Text = StringPool.GetString2(260709) });
                ResultInlineTextBlock.Inlines.Add(new LineBreak());
                ResultInlineTextBlock.Inlines.Add(new Run { Text = StringPool.GetString2(261547) });
            }
        }

        private string GetVarianteText(Variante2 ergebnis)
        {
            // Any value outside the declared members, possible through an int cast, falls to
            // default and gets no text.
            switch (ergebnis)
            {
                case Variante2.Undefined:
                    return null;
                case Variante2.A:
                    return StringPool.GetString2(261919);
                case Variante2.B:
                    return StringPool.GetString2(262703);
                case Variante2.H1:
                    return StringPool.GetString2(263267);
                case Variante2.H2:
                    return StringPool.GetString2(263757);
                case Variante2.H3:
                    return StringPool.GetString2(264341);
                case Variante2.H4:
                    return StringPool.GetString2(264901);
                case Variante2.H9:
                    return StringPool.GetString2(265621);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Under the KMU standard this is a plain comparison that leaves the info displays alone.
        /// Otherwise it hides all four info controls, returns false when the average does not
        /// exceed the total, and then picks variant 3a or not from one risk level. It sets the two
        /// hide flags to match.
        /// </summary>
        private bool IsDurchschnittAboveGesamtrisiko(double durchschnitt)
        {
            if (WpSingleton.Instance.CurrentJahresabschluss.IsKmuStandard)
                return durchschnitt > gesamtRisikoInhaerent;

            UIHelper.SetVisibility(FirstInfoDisplay, Visibility.Collapsed);
            UIHelper.SetVisibility(SecondInfoDisplay, Visibility.Collapsed);
            UIHelper.SetVisibility(FirstInfoTextBlock, Visibility.Collapsed);
            UIHelper.SetVisibility(SecondInfoTextBlock, Visibility.Collapsed);

            if (durchschnitt <= gesamtRisikoInhaerent)
                return false;

            // Same kind of case-number band as in DetermineVariante, but with its own embedded
            // bounds.
            var hoheRiscGroups = UIHelper.FindLogicalChildren<Border>(this).Where(b => WpRisc.GetRiscCaseNo(b) > EmbeddedData.GetInt(125700) && WpRisc.GetRiscCaseNo(b) > EmbeddedData.GetInt(125704) == false);
            bool niedrigeStufe = false;
            foreach (var riscGroup in hoheRiscGroups)
            {
                var checkBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(riscGroup).FirstOrDefault(cb => cb.IsChecked == true);
                if (checkBox == null)
                    continue;

                // The cast truncates toward zero, so a value of 2.7 is compared as 2.
                int stufe = (int)WpRisc.GetRiscValue(checkBox);
                // Only the box matching this pooled caption decides, and a later matching group
                // overwrites an earlier one.
                if (string.Equals(StringPool.GetString2(260600), checkBox.Caption, StringComparison.OrdinalIgnoreCase))
                    niedrigeStufe = stufe < EmbeddedData.GetInt(61748);
            }

            if (niedrigeStufe)
            {
                IsVariante3a = true;
                UIHelper.SetVisibility(FirstInfoDisplay, Visibility.Visible);
                UIHelper.SetVisibility(FirstInfoTextBlock, Visibility.Visible);
            }
            else
            {
                IsVariante3a = false;
                UIHelper.SetVisibility(SecondInfoTextBlock, Visibility.Visible);
                UIHelper.SetVisibility(SecondInfoDisplay, Visibility.Visible);
            }
            // Both hide flags mirror the 3a decision; in the non-KMU path DetermineVariante may
            // overwrite them later in the same run.
            HideKontrollrisiko = IsVariante3a;
            HideFehlerrisiko = IsVariante3a;

            // Past the earlier return the average already exceeds the total, so a non-low level
            // yields true. A low level yields false, which sends UpdateRiskEvaluation on to
            // DetermineVariante.
            if (!niedrigeStufe)
                return durchschnitt > gesamtRisikoInhaerent;
            return false;
        }

        public bool IsVariante3a { get; set; }

        public bool HideKontrollrisiko { get; set; }

        public bool HideFehlerrisiko { get; set; }

        public bool ShowAlternativeApDeckblatt { get; set; }
        
        /// <summary>
        /// Every radio box change reruns the full evaluation, including CheckCanBeFinished.
        /// </summary>
        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateRiskEvaluation();
        }

        private void StackPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Handles only StackPanel senders; other senders are ignored.
            if (!(sender is StackPanel stackPanel))
                return;

            var checkBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(stackPanel).ToList();

            // First() throws InvalidOperationException if the panel contains no radio box; the
            // first caption picks which of two messages is shown.
            var wpRiscMinimum = string.Equals(checkBoxes.First().Caption, StringPool.GetString2(260611)) ? StringPool.GetString2(266535) : StringPool.GetString2(266231);

            // The information message appears only when no radio box in the panel is checked.
            if (checkBoxes.All(cb => cb.IsChecked == false))
            {
                SynMessageBoxResult result = SynMessageBox.Show(
                    wpRiscMinimum, StringPool.GetString2(258747),
                    MessageBoxButton.OK,
                    SynMessageBoxIcons.Information);
            }
        }

        /// <summary>
        /// When the lookup finds no item, the four flags and the proof document keep their previous
        /// values.
        /// </summary>
        private void LoadAuditStrategyItem()
        {
            using (WpSoftDatabase synDatabase = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                synDatabase.Status = ReportData;
                AuditStrategyItem auditStrategyItem = WpDocument.AuditStrategyItem(synDatabase, WpDocument);
                if (auditStrategyItem != null)
                {
                    wesentlichJa = auditStrategyItem.IsWesentlichJa;
                    fehlerrisikoBeurteilt = auditStrategyItem.FehlerrisikoBeurteilt;
                    iksJa = auditStrategyItem.IsIKSJa;
                    kontrollrisikoBeurteilt = auditStrategyItem.KontrollrisikoBeurteilt;
                    auditStrategyItemGefunden = true;
                    SetProofDocument(auditStrategyItem.ProofDocument);
                }
            }
        }

        private void HideProofSection()
        {
            UIHelper.SetVisibility(ProofGroupBox, Visibility.Collapsed);
            UIHelper.SetVisibility(ProofTextBlock, Visibility.Collapsed);
            // The context menu is dropped along with hiding, so the hidden editor offers no menu.
            ProofRichTextBox.ContextMenu = null;
            UIHelper.SetVisibility(ProofRichTextBox, Visibility.Collapsed);
        }

        private void InitProofSection()
        {
            HideProofSection();
            // Without a required audit, or without a found item, the section stays hidden as
            // HideProofSection left it.
            if (!WpSingleton.Instance.IsAuditRequired(WpDocument))
                return;

            LoadAuditStrategyItem();
            if (!auditStrategyItemGefunden)
                return;

            UIHelper.SetVisibility(ProofGroupBox, Visibility.Visible);
            // Reads the item a second time, reassigning the flags and reloading the proof document
            // before the texts are set.
            LoadAuditStrategyItem();
            // Each status text picks one of two pooled strings from a single flag.
            AuditStatusTextBlock.Text = wesentlichJa ? StringPool.GetString2(44547) : StringPool.GetString2(93881);
            ControlStatusTextBlock.Text = fehlerrisikoBeurteilt ? StringPool.GetString2(44547) : StringPool.GetString2(93881);
            ErrorStatusTextBlock.Text = iksJa ? StringPool.GetString2(44547) : StringPool.GetString2(93881);
            ClaimStatusTextBlock.Text = kontrollrisikoBeurteilt ? StringPool.GetString2(44547) : StringPool.GetString2(93881);

            // An empty proof document gets a single placeholder paragraph, and the proof text
            // block stays hidden; otherwise both the block and the editor are shown.
            if (ProofRichTextBox.Document.IsEmpty())
            {
                ProofRichTextBox.Document.Blocks.Clear();
                ProofRichTextBox.Document.Blocks.Add(new Paragraph(new Run(StringPool.GetString2(266915))));
                UIHelper.SetVisibility(ProofTextBlock, Visibility.Collapsed);
                UIHelper.SetVisibility(ProofRichTextBox, Visibility.Visible);
                return;
            }

            UIHelper.SetVisibility(ProofTextBlock, Visibility.Visible);
            UIHelper.SetVisibility(ProofRichTextBox, Visibility.Visible);
        }

        private void SetProofDocument(byte[] document)
        {
            ProofRichTextBox.LoadFromBytes(document);
        }

        /// <summary>
        /// Rebuilds the motivation box from Begruendungen, one paragraph each, when there are more
        /// than an embedded count of reasons. Otherwise, in an interactive session with a
        /// non-numeric ReportData, it warns. It then syncs the box's visibility and its entry in
        /// the filled list.
        /// </summary>
        private void RefreshMotivation()
        {
            if (Begruendungen != null && Begruendungen.Count > EmbeddedData.GetInt(61844))
            {
                // BeginChange and EndChange group the clearing into one change on the box. The new
                // document is set only after the block is closed, as the box refuses it inside one.
                MotivationRichTextBox.BeginChange();
                MotivationRichTextBox.Document.Blocks.Clear();
                var flowDocument = new FlowDocument();
                foreach (var begruendung in Begruendungen)
                {
                    flowDocument.Blocks.Add(new Paragraph(new Run(begruendung)));
                }
                MotivationRichTextBox.EndChange();
                MotivationRichTextBox.Document = flowDocument;
            }
            else if (Environment.UserInteractive && ReportData != null)
            {
                double? bewertung = WpConvert.ToNullableDouble(ReportData);
                if (!bewertung.HasValue)
                {
                    SynMessageBoxResult result = SynMessageBox.Show(
                        StringPool.GetString2(232602), StringPool.GetString2(232954),
                        MessageBoxButton.OK,
                        SynMessageBoxIcons.Warning);
                }
            }

            UIHelper.SetVisibility(MotivationRichTextBox, (!MotivationRichTextBox.Document.IsEmpty()) ? Visibility.Visible : Visibility.Collapsed);
            if (!MotivationRichTextBox.Document.IsEmpty())
            {
                // Checked first so repeated refreshes do not add the box to the list twice.
                if (!gefuellteRichEditorControls.Contains(MotivationRichTextBox))
                    gefuellteRichEditorControls.Add(MotivationRichTextBox);
            }
            else
            {
                gefuellteRichEditorControls.Remove(MotivationRichTextBox);
            }
        }

        private void ZMRefreshButton_OnRefreshClicked(object sender, EventArgs e)
        {
            // The motivation is rebuilt first so the finish check below sees its new content and
            // filled status.
            RefreshMotivation();

            DocumentSignature.CanBeFinished = CheckCanBeFinished();
        }

        private void SRtbMotivation_OnKeyUp(object sender, RoutedEventArgs e)
        {
            // Non-SynRichTextBox senders are ignored; for rich text boxes the finish flag is
            // recomputed on each key release.
            if (!(sender is SynRichTextBox richTextBox))
                return;

            DocumentSignature.CanBeFinished = CheckCanBeFinished();
        }

        private void SRtbMotivationCaption_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is SynRichTextBox richTextBox))
                return;

            var success = CheckCanBeFinished();

            // The partner name is a pooled prefix, this box's name without its last five
            // characters and the reasoning suffix; a name shorter than five characters makes
            // Substring throw ArgumentOutOfRangeException.
            var motivationName = string.Concat(StringPool.GetString2(239689), richTextBox.Name.Substring(0, richTextBox.Name.Length - 5), StringPool.GetString2(266942));

            var synRichTextBoxMotivationFlowDoc = UIHelper.FindLogicalChildren<SynRichTextBox>(this).FirstOrDefault(r => r.Name.Equals(motivationName));

            if (synRichTextBoxMotivationFlowDoc == null)
                return;

            // Only an empty box whose partner reasoning box is disabled turns off the signature's
            // finished check box; nothing here turns it back on.
            if (richTextBox.Document.IsEmpty())
            {
                if (synRichTextBoxMotivationFlowDoc.IsEnabled == false)
                {
                    DocumentSignature.isFinishedCheckBox.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Separate overload taking KeyEventArgs; it does nothing, unlike the RoutedEventArgs
        /// handler of the same name.
        /// </summary>
        private void SRtbMotivation_OnKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Preview handler, so it runs before the clicked control handles the mouse press. It acts
        /// only when the parent is a PrueffeldMainBasicPage whose active page is a
        /// FehlerrisikoRisikoPage, locking that page's editors and allowing its summary risk.
        /// </summary>
        private void cbPruefungserweiterung_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Parent is PrueffeldMainBasicPage prueffeldMainBasicPage)
            {
                if (prueffeldMainBasicPage.GetActivePage() is FehlerrisikoRisikoPage fehlerrisikoRisikoPage)
                {
                    fehlerrisikoRisikoPage.SetEditorsToReadOnly();
                    fehlerrisikoRisikoPage.AllowSummaryRisk();
                }
            }

        }

        // ==================== members the page calls that no file holds (written from the calls) ====================

        /// <summary>
        /// The report value of the audit area the risk figures are computed from; nothing in this
        /// program sets it, so the figures keep their fixed texts.
        /// </summary>
        public string ReportData { get; set; }

        /// <summary>
        /// The reasons the motivation box is rebuilt from; nothing in this program sets them.
        /// </summary>
        public List<string> Begruendungen { get; set; }

        /// <summary>
        /// Fire and explosion hazards of the audit area (read by the risk goals page); nothing in
        /// this program sets them.
        /// </summary>
        public bool HatBrandgefahr { get; set; }

        public bool HatExplosionsUndStaubexplosionsgefahr { get; set; }

        /// <summary>
        /// The EDV risks and additional explanations beside the risks (read by the GuV risk goals
        /// page); nothing in this program fills them.
        /// </summary>
        public PageWithEDVRisiken PageWithEDVRisikenViewModel { get; set; }

        public PageWithAdditionalExplanation PageWithAdditionalExplanationViewModel { get; set; }

        public class PageWithEDVRisiken
        {
            /// <summary>
            /// Created with each instance and exposed without a setter, so callers change its
            /// contents in place.
            /// </summary>
            public List<string> Risiken { get; } = new List<string>();
        }

        public class PageWithAdditionalExplanation
        {
            public List<string> AdditionalExplanations { get; } = new List<string>();
        }

        /// <summary>
        /// Shows the group box unconditionally; RefreshResult calls this for each of its three
        /// group boxes whatever their content.
        /// </summary>
        private void ShowInhaerentesRisiko(SynGroupBox groupBox)
        {
            UIHelper.SetVisibility(groupBox, Visibility.Visible);
        }

        /// <summary>
        /// The process flow chosen for the audit; nothing in this program selects one.
        /// </summary>
        private enum Version
        {
            Undefined,
            Variante3b
        }

        /// <summary>
        /// Always returns Undefined, so InitPage never hides the refresh button.
        /// </summary>
        private Version GetSelectedProcessFlowMinVersion()
        {
            return Version.Undefined;
        }

        /// <summary>
        /// Result of the ISA variant check; DetermineVariante relies on this order.
        /// </summary>
        private enum Variante2
        {
            /// <summary>
            /// Members take the default numbering 0 to 7 in declaration order, which the &gt;= H1,
            /// &gt; B and &gt; Undefined comparisons depend on.
            /// </summary>
            Undefined,
            A,
            B,
            H1,
            H2,
            H3,
            H4,
            H9
        }

        private static class WpConvert
        {
            /// <summary>
            /// The number a text holds, or null when it holds none.
            /// </summary>
            public static double? ToNullableDouble(string value)
            {
                // double.TryParse uses the current culture, and null or unparsable text gives null
                // instead of throwing; RefreshResult reparses ReportData on each call.
                return double.TryParse(value, out double result) ? result : (double?)null;
            }
        }
    }
}
