/*
 * Code-behind for a WPF page of yes/no radio groups that record which experts, service providers
 * and internal audit are engaged for the current Jahresabschluss. InitPage wires every
 * SynRadioCheckBox to RefreshView and loads the fields. When a certain setting exists, it
 * pre-selects each group from the job-relevant flag of its default document, then restores a
 * stored internal audit answer. RefreshView decides what the result area, the review checkbox and
 * the signature show, and CheckCanBeFinished turns unanswered parts into open tasks. SavePage
 * writes the answers back as job-relevant flags and an internal audit setting, but only when that
 * setting is absent, so pre-selection and saving never both run.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Holders;
using MinoTia;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für BeauftragungPage.xaml
    /// </summary>
    public partial class BeauftragungPage : WpBasicPage
    {
        public BeauftragungPage()
        {
            InitializeComponent();

            this.SetNotSvPruefungBeachtenVisibility(Visibility.Visible);
        }

        // The page's XAML holds no element for the "not an expert's audit" note: there is nothing
        // to show or hide.
        private void SetNotSvPruefungBeachtenVisibility(Visibility visibility)
        {
        }

        // The answer of the group for the auditor's experts (SV Abschlussprüfer).
        private bool IsSvAbschlussPruefung()
        {
            return AuditorYesRadio.IsChecked;
        }

        // The group for the auditor's experts is folded.
        private bool IsSvAbschlussprüfungEingeklappt()
        {
            // Used by RefreshView to swap the result panel for its summary and by
            // CheckCanBeFinished to raise an open task.
            return !AuditorGroupBox.IsUnfolded;
        }

        // The answer a default document holds on this statement: whether its document is
        // job-relevant (null when the statement has no such document). SavePage writes it through
        // Jahresabschluss.SetJobRelevant.
        private static bool? IsNutzungTaetigkeit(WpSoftDatabase db, Guid defaultDocumentGuid)
        {
            // The guid is mapped through GetKonzernIdOrDefault before comparing, so the match uses
            // whatever id that returns for the current statement.
            return db.WpDocuments.FirstOrDefault(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                && d.WpDefaultDocumentId == Jahresabschluss.GetKonzernIdOrDefault(defaultDocumentGuid))?.IsJobRelevant;
        }

        // The program keeps no PDF overview of the pages: there is nothing to rebuild.
        private void PdfUebersicht()
        {
        }

        public override void InitPage()
        {
            // Handlers are attached before LoadPage, so radio values set while loading already
            // trigger RefreshView.
            base.InitPage();
            //Alle Beauftragung RadioButtons mit Event ausstatten
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList()
                .ForEach(rb => rb.ValueChanged += BeauftragungRCB_ValueChanged);

            //Felder laden
            LoadPage();

            var settings1 = WpSettingsManager.Instance;

            //Layout der Informationen anpassen
            AnpassungLayoutInformation(settings1);

            // RefreshResult runs RefreshView and then the base refresh, so the result area
            // reflects the loaded and pre-selected answers.
            RefreshResult();

            // This runs after LoadPage and the document-driven layout, so a stored internal audit
            // setting overrides both. The value is written as bool.ToString() on save. Any value
            // other than "True", including a differently cased one, selects No.
            if (settings1.ExistsJapSetting(StringPool.ReadPackedString(168599)))
            {
                var interneRevision = settings1
                    .GetJapSetting(StringPool.ReadPackedString(168599)).Value;

                if (interneRevision == true.ToString())
                {
                    InternalAuditYesRadio.IsChecked = true;
                }
                else
                {
                    InternalAuditNoRadio.IsChecked = true;
                }

                // Setting IsChecked in code alone does not refresh the group box; UpdateState
                // brings its state in line with the new answer.
                InternalAuditGroupBox.UpdateState();
            }
        }

        /// <summary>
        /// Only runs when the setting that also blocks the answers in SavePage exists. Each group
        /// is then filled from its document and its yes/no borders get BorderGoA_PreviewMouseDown,
        /// which swallows clicks and shows a notice instead.
        /// </summary>
        private void AnpassungLayoutInformation(WpSettingsManager manager)
        {
            // One context serves all four queries and is disposed once they finish.
            using (var dbContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                if (manager.ExistsJapSetting(StringPool.ReadPackedString(230722)))
                {
                    var docSvAbschlusspruefer =
                        IsNutzungTaetigkeit(dbContext, WpDefaultDocumentGuid
                            .NutzungTaetigkeitSvAbschlusspruefer);
                    // A null flag, meaning no document, leaves the group as loaded and attaches no
                    // click handler to it.
                    BeauftragungGB_ValueChanged(AuditorGroupBox, docSvAbschlusspruefer,
                        BorderGoA_PreviewMouseDown);
                    var docSvManagement =
                        IsNutzungTaetigkeit(dbContext, WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement);
                    BeauftragungGB_ValueChanged(ManagementGroupBox, docSvManagement,
                        BorderGoA_PreviewMouseDown);
                    var docDienstleister = IsNutzungTaetigkeit(dbContext, WpDefaultDocumentGuid
                        .NutzungTaetigkeitDienstleister);
                    BeauftragungGB_ValueChanged(ServiceProviderGroupBox, docDienstleister,
                        BorderGoA_PreviewMouseDown);
                    var docInterneRevision =
                        IsNutzungTaetigkeit(dbContext, WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision);
                    BeauftragungGB_ValueChanged(InternalAuditGroupBox, docInterneRevision,
                        BorderGoA_PreviewMouseDown);
                }
            }
        }

        public override void RefreshResult()
        {
            RefreshView();

            base.RefreshResult();
        }

        /// <summary>
        /// Open tasks are cleared first so that repeated checks do not pile up old entries.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            DocumentSignature.ClearOpenTasks();

            if (IsSvAbschlussprüfungEingeklappt())
                DocumentSignature.AddOpenTask(WPLocalizer.S("075120"));

            // Example: the result group is visible and neither radio is checked, so task 075070 is
            // added. If No is checked, the block below demands a reason instead.
            if (ResultBorderGroup.Visibility == Visibility.Visible && !ResultYesRadio.IsChecked)
            {
                if (!ResultNoRadio.IsChecked)
                    DocumentSignature.AddOpenTask(WPLocalizer.S("075070"));
            }

            //Prüfung ob die Versagungsbegründung ausgefüllt wurde
            if (ResultBorderGroup.Visibility == Visibility.Visible)
            {
                if (ResultNoRadio.IsChecked)
                {
                    if (ResultReasonTextBox.IsEmpty())
                        DocumentSignature.AddOpenTask(WPLocalizer.S("075080"));
                }
            }

            // Finishing is allowed only when none of the tasks added above remain.
            return OpenTasksCheck.HasNoOpenTasks(this, DocumentSignature, true);
        }

        /// <summary>
        /// Restores the baseline that RefreshView then adjusts, so a state set by an earlier call
        /// never lingers.
        /// </summary>
        private void ResetResultVisibility()
        {
            ResultSummary.Visibility = Visibility.Collapsed;
            ResultBorderGroup.Visibility = Visibility.Visible;
            ReviewRichTextBox.Visibility = Visibility.Collapsed;
        }

        private void BeauftragungRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshView();
        }

        private void RefreshView()
        {
            ResetResultVisibility();

            // A statement without a predecessor counts as the first one, and only then is the
            // review text shown.
            var showReview = WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId == null;
            ReviewRichTextBox.Visibility = showReview ? Visibility.Visible : Visibility.Collapsed;

            if (WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschlussId == null)
            {
                // For a first statement the review is forced on and locked, since there is no
                // prior year to choose against.
                ReviewCheckBox.IsChecked = true;
                ReviewCheckBox.IsEnabled = false;
                ReviewGroupBox.UpdateState();
            }
            else
            {
                // With a predecessor the user's earlier choice is kept and only re-enabled.
                ReviewCheckBox.IsEnabled = true;
            }

            // A folded auditor group hides the result radios and shows the summary instead, so the
            // result cannot be answered there.
            if (IsSvAbschlussprüfungEingeklappt())
            {
                ResultBorderGroup.Visibility = Visibility.Collapsed;
                ResultSummary.Visibility = Visibility.Visible;
            }

            ResultGroupBox.CheckCompleted();
            // The signature can be used only while the auditor group is answered Yes.
            DocumentSignature.IsEnabled = IsSvAbschlussPruefung();
        }

        public override void SavePage()
        {
            // The base save runs first, and the job-relevant flags are written afterwards in their
            // own context.
            base.SavePage();

            using (var wpDb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var settings = WpSettingsManager.Instance;
                if (!settings.ExistsJapSetting(StringPool.ReadPackedString(230722)))
                {
                    // The three groups without a condition always write their Yes state, so an
                    // unanswered group is stored as not relevant.
                    Jahresabschluss.SetJobRelevant(wpDb, WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer,
                        AuditorYesRadio.IsChecked, false);
                    Jahresabschluss.SetJobRelevant(wpDb, WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement,
                        ManagementYesRadio.IsChecked, false);
                    Jahresabschluss.SetJobRelevant(wpDb, WpDefaultDocumentGuid.NutzungTaetigkeitDienstleister,
                        ServiceProviderYesRadio.IsChecked, false);

                    // The internal audit group is saved only while its Yes radio is enabled. With
                    // an answer, the flag and the setting are written. Without one, the flag is
                    // cleared and the setting removed.
                    if (InternalAuditYesRadio.IsEnabled &&
                        (InternalAuditYesRadio.IsChecked || InternalAuditNoRadio.IsChecked))
                    {
                        Jahresabschluss.SetJobRelevant(wpDb, WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision,
                            InternalAuditYesRadio.IsChecked, false);
                        var setting = settings.GetJapSetting(StringPool.ReadPackedString(168599));
                        // bool.ToString gives "True" or "False", the exact text InitPage compares
                        // against when it restores this answer.
                        setting.Value = InternalAuditYesRadio.IsChecked.ToString();
                    }
                    else if (InternalAuditYesRadio.IsEnabled)
                    {
                        Jahresabschluss.SetJobRelevant(wpDb, WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision,
                            false, false);
                        // With the setting gone, the next InitPage skips the restore block and
                        // leaves the internal audit radios as loaded.
                        settings.RemoveSetting(DomainType.Jahresabschluss, StringPool.ReadPackedString(168599),
                            WpSingleton.Instance.CurrentJahresabschluss.Id);
                    }

                    // One SaveChanges commits all SetJobRelevant calls made above on this context.
                    wpDb.SaveChanges();
                }
            }

            PdfUebersicht();
        }

        /// <summary>
        /// Re-checks the result group's completion on each key, so typing a reason for a No answer
        /// updates its state at once.
        /// </summary>
        private void ResultReson_KeyUp(object sender, KeyEventArgs e)
        {
            var bVisible = IsSvAbschlussPruefung();
            ResultGroupBox.CheckCompleted();
        }

        /// <summary>
        /// Marking the preview event handled stops the click from reaching the radios inside the
        /// border, so the notice appears instead of a change.
        /// </summary>
        private void BorderUnabhaengigkeit_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var answer = SynMessageBox.Show(WPLocalizer.S("075140"),
                WPLocalizer.S("075150"),
                MessageBoxButton.OK, SynMessageBoxIcons.Information);
        }

        /// <summary>
        /// Attached by BeauftragungGB_ValueChanged to the yes/no borders of groups filled from
        /// documents.
        /// </summary>
        private void BorderGoA_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var answer = SynMessageBox.Show(WPLocalizer.S("075160"),
                WPLocalizer.S("075170"),
                MessageBoxButton.OK, SynMessageBoxIcons.Information);
        }

        /// <summary>
        /// Scans every Border in the group and looks for a pair of exactly two labelled
        /// SynRadioCheckBox whose content texts match the two pooled strings. true checks the first
        /// of the pair and false checks the second, and null does nothing. The click handler is
        /// attached to every matching border even if no radio changes.
        /// </summary>
        private void BeauftragungGB_ValueChanged(SynGroupBox rcb, bool? isBeforeRangeChange,
            MouseButtonEventHandler previewMouseDown)
        {
            var isChanged = false;
            if (rcb != null && isBeforeRangeChange.HasValue)
            {
                foreach (var border in UIHelper.FindLogicalChildren<Border>(rcb))
                {
                    var radioButtons = UIHelper.FindChildren<SynRadioCheckBox>(border)
                        .Where(x => x.Content != null)
                        .ToList();
                    // Borders with any other number of labelled radios, or whose labels don't
                    // match both strings, are skipped.
                    if (radioButtons.Count == 2)
                    {
                        var one = radioButtons.FirstOrDefault(x =>
                            x.Content.ToString() == StringPool.ReadPackedString(299343));
                        var two = radioButtons.FirstOrDefault(x =>
                            x.Content.ToString() == StringPool.ReadPackedString(299476));
                        if (one != null && two != null)
                        {
                            if (previewMouseDown != null)
                                border.PreviewMouseDown += previewMouseDown;

                            // Example: for a true value with the first radio unchecked, it is
                            // checked and isChanged becomes true. If it was already checked,
                            // nothing changes.
                            if (isBeforeRangeChange.GetValueOrDefault() && !one.IsChecked)
                            {
                                one.IsChecked = true;
                                isChanged = true;
                            }

                            if (isBeforeRangeChange == false && !two.IsChecked)
                            {
                                two.IsChecked = true;
                                isChanged = true;
                            }
                        }
                    }
                }

                // UpdateState runs once per group and only if at least one radio was changed.
                if (isChanged)
                    rcb.UpdateState();
            }
        }
    }
}
