/*
 * Code-behind for a WPF page that derives a conclusion from per-process inherent-risk ratings read
 * from the parent page's risk page. InitPage hooks every radio box and the "SynRich" text boxes,
 * then runs RefreshResult. RefreshResult chooses which option texts to show, shows or hides each
 * rating group from the stored process keys, pre-selects stored choices, and then recomputes the
 * four summary radios and the finish state. CheckCanBeFinished rebuilds the signature's open-task
 * list from two checks: each visible rating group has a tagged choice, and each visible text box
 * is filled.
 */
using System;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    public partial class InhaerentesRisikoZielePageGuV : WpBasicPage
    {
        public InhaerentesRisikoZielePageGuV()
        {
            InitializeComponent();

            ExportOptions.ShowAttachments = Holders.AttachmentExportDefault.ShowAttachments(this);
        }

        public override void InitPage()
        {
            base.InitPage();

            // Handlers are attached once here, so any radio change, including ones made in code,
            // recomputes the summary radios.
            var radios = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();

            radios.ForEach((Radio) => {
                Radio.ValueChanged += CheckBox_ValueChanged;
            });

            // Refreshes the signature error list and its can-be-finished state while typing.
            UIHelper.FindLogicalChildren<SynRichTextBox>(this).Where(r => r.Name.Contains("SynRich")).ForEach((rtb) => {
                rtb.KeyDown += (_, __) => {
                    Signature.CanBeFinished = CheckCanBeFinished();
                };
            });

            // Runs the full refresh once the handlers are in place, so the initial state is
            // derived from stored values.
            RefreshResult();
        }

        public override void RefreshResult()
        {
            RefreshEndabschlussVisibility();
            // Group visibility must be set before RefreshBestimmungBegruendung, which filters
            // radios and groups by whether they are visible.
            RefreshInhaerentesRisikoVisibility();
            RefreshBestimmungBegruendung();

            base.RefreshResult();
        }

        /// <summary>
        /// Shows result text and option B when the risk page has at least one EDV risk or
        /// additional explanation, otherwise the left label and option A. If the parent or risk
        /// page is missing, the non-protection branch is used.
        /// </summary>
        private void RefreshEndabschlussVisibility()
        {
            var protectionRequired = false;
            var mainPrueffeldPage = ParentPage as PrueffeldMainBasicPage;
            if (mainPrueffeldPage != null)
            {
                var risikenPage = mainPrueffeldPage.InhaerentesRisikoPage as InhaerentesRisikoPage;

                if (risikenPage != null)
                {
                    // If either view model is null, the lifted comparison against 0 is false, so
                    // that view model counts as having no entries.
                    if ((risikenPage.PageWithEDVRisikenViewModel?.Risiken.Count > 0) || 
                        (risikenPage.PageWithAdditionalExplanationViewModel?.AdditionalExplanations.Count > 0))
                    {
                        protectionRequired = true;
                    }
                }
            }

            ResultVisibleText.Visibility = (protectionRequired ? Visibility.Visible : Visibility.Collapsed);
            OptionTextB.Visibility = (protectionRequired ? Visibility.Visible : Visibility.Collapsed);
            LeftOptionLabel.Visibility = ((protectionRequired == false) ? Visibility.Visible : Visibility.Collapsed);
            OptionTextA.Visibility = ((protectionRequired == false) ? Visibility.Visible : Visibility.Collapsed);
        }

        private void RefreshInhaerentesRisikoVisibility()
        {
            var mainPrueffeldPage = ParentPage as PrueffeldMainBasicPage;
  
            if (mainPrueffeldPage != null)
            {
                var risikoPage = mainPrueffeldPage.InhaerentesRisikoPage;

                if (risikoPage != null)
                {
                    var groups = UIHelper.FindLogicalChildren<SynGroupBox>(this);

                    // Only values from the risk page's own context whose persistence id contains
                    // "RiskProcessKey" are used; each names one process.
                    var riskValues = risikoPage.WpDocument.WpDocumentValues
                                            .Where(v => v.PersistenceId.Contains("RiskProcessKey") && v.ContextId == risikoPage.ValueContextId);
                    foreach (var riskValue in riskValues)
                    {
                        // The persistence id doubles as the radio group name and the stored
                        // control value as the tag to pre-select.
                        SetDefaultChoiceValue(riskValue.PersistenceId, riskValue.ControlValue);

                        // For example, a persistence id "RiskProcessKey2" maps to the group box
                        // named "tbBewertungsliste2"; a value with no matching box is skipped.
                        var groupName = riskValue.PersistenceId.Replace("RiskProcessKey", "tbBewertungsliste");
    
                        var groupBoxInhaerentesRisikoProcess = groups.FirstOrDefault(g => g.Name == groupName);
    
                        if (groupBoxInhaerentesRisikoProcess != null)
                        {
                            // A null control value leaves the group's visibility unchanged.
                            if (riskValue.ControlValue != null)
                            {
                                if (!riskValue.ControlValue.Contains("RiskFreeProcessId"))
                                {
                                    groupBoxInhaerentesRisikoProcess.Visibility = Visibility.Visible;
    
                                    CheckAllRisksRated(groupBoxInhaerentesRisikoProcess);
                                }
                                else
                                {
                                    groupBoxInhaerentesRisikoProcess.Visibility = Visibility.Collapsed;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts checked radios in the group; with four or more checked, all of them are
        /// unchecked, while three or fewer are kept as they are.
        /// </summary>
        private void CheckAllRisksRated(SynGroupBox cont)
        {
            var radios = UIHelper.FindLogicalChildren<SynRadioCheckBox>(cont);

            var ads = radios.Where(r => r.Value).ToList();

            if (ads.Count > 3)
            {
                ads.ForEach((ad) => { ad.Value = false; });
            }
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshBestimmungBegruendung();
        }

        private void RefreshBestimmungBegruendung()
        {
            // Radios inside rating groups that are not visible are collected so their checked
            // state is ignored below.
            var hiddenRadios = UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(g => g.Name.Contains("tbBewertungsliste") && g.Visibility != Visibility.Visible)
                                       .SelectMany(g => UIHelper.FindLogicalChildren<SynRadioCheckBox>(g)).ToList();
            var cbs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(cb => cb.Value && cb.Tag?.ToString() != string.Empty && !hiddenRadios.Contains(cb)).ToList();

            // Each summary radio is on only if some counted checked radio that is itself visible
            // carries the matching tag.
            FirstRadio.Value = cbs.Any(cb => cb.Tag?.ToString() == "isPrimaereBestimmung" && cb.Visibility == Visibility.Visible);
            SecondRadio.Value = cbs.Any(cb => cb.Tag?.ToString() == "isPrimaereBeherrschung" && cb.Visibility == Visibility.Visible);
            ThirdRadio.Value = cbs.Any(cb => cb.Tag?.ToString() == "isPrimaereWesentlichkeit" && cb.Visibility == Visibility.Visible);
            FourthRadio.Value = cbs.Any(cb => cb.Tag?.ToString() == "isPrimaereBenutzung" && cb.Visibility == Visibility.Visible);

            Signature.CanBeFinished = CheckCanBeFinished();
            // The conclusion group shows only when every visible rating group has a tagged choice.
            ConclusionGroup.Visibility = GetDefaultBestimmungsMethodValue() ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Only sets matching radios to true and never clears others; a null config name changes
        /// nothing.
        /// </summary>
        private void SetDefaultChoiceValue(string tagValue, string configName)
        {
            var radios = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(r => r.GroupName == tagValue);

            foreach (var cbPrimaere in radios)
            {
                if (configName != null)
                {
                    if (cbPrimaere.Tag?.ToString() == configName)
                    {
                        cbPrimaere.Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false at the first visible rating group without a checked radio carrying one of
        /// the four tags; with no visible groups it returns true.
        /// </summary>
        private bool GetDefaultBestimmungsMethodValue()
        {
            var groups = UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(g => g.Name.Contains("tbBewertungsliste") && g.Visibility == Visibility.Visible);

            foreach (var group in groups)
            {
                var cbs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(group)
                                  .Where(cb => (cb.Tag?.ToString() == "isPrimaereBestimmung"
                                             || cb.Tag?.ToString() == "isPrimaereBeherrschung"
                                             || cb.Tag?.ToString() == "isPrimaereWesentlichkeit"
                                             || cb.Tag?.ToString() == "isPrimaereBenutzung")
                                             && cb.Value)
                                  .ToList();

                if (cbs.Count == 0)
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckInhaerentesBemerkungen()
        {
            // IsVisible also reflects hidden ancestors, so boxes in collapsed groups are not
            // required.
            return !UIHelper.FindLogicalChildren<SynRichTextBox>(this).Any(rtb => rtb.IsVisible && rtb.Name.Contains("SynRich") && string.IsNullOrWhiteSpace(rtb.Text));
        }

        public override bool CheckCanBeFinished()
        {
            // The list is cleared first so it holds only the current problems; this runs on every
            // keystroke and every summary refresh.
            Signature.ClearOpenTasks();

            if (!GetDefaultBestimmungsMethodValue())
            {
                Signature.AddOpenTask("Please make a selection in every section.");
            }

            if (!CheckInhaerentesBemerkungen())
            {
                Signature.AddOpenTask("Please fill in all text fields.");
            }

            return !Signature.HasOpenTasks;
        }
    }
}
