/*
 * Drives a WPF document page that picks which group boxes show at startup, watches every
 * radio-style checkbox, and keeps the signature control's open-task list and finish state in step
 * with the answers. InitPage calls InitializeInterneRevision to set section visibility and hooks
 * ValueChanged on each SynRadioCheckBox. It ends with ApplySuspendValuesOnValueChange, which
 * recomputes canBeFinished and then CheckCanBeFinished. On save, savePageData writes the answer
 * flags of the current closing's TeilnahmeAufsichtsratssitzung document and a released setting,
 * and only then does the base save run. The mode flags in Helper choose between these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents
{
    public partial class KommunikationAufsichtsorganPage
        : WpBasicPage
    {
        #region C.O.N.S.T.R.U.C.T.O.R

        public KommunikationAufsichtsorganPage()
        {
            // The XAML tree is built first because InitSubPage writes to StatusTextBlock, which
            // exists only after InitializeComponent.
            this.InitializeComponent();
            this.singleView.CreateDocument(true);
            InitSubPage();
        }

        private void InitSubPage()
        {
            // The status text is replaced by numbered text only in offer-version mode; otherwise
            // the XAML value stays.
            if (Helper.isAngebotsversion)
            {
                this.StatusTextBlock.Text = StringConverter.ToString(31761);
            }
        }

        #endregion C.O.N.S.T.R.U.C.T.O.R



        /// <summary>
        /// Reads the setting from the previous year-end closing as a bool. A missing setting or a
        /// value bool.TryParse rejects gives false, and only a parsed true gives true; the parse
        /// ignores case, so "True" counts and "yes" does not.
        /// </summary>
        private bool CheckJahresabschlussInterneRevisionYes()
        {
            WpSetting setting = WpSettingsManager.Instance.GetJapSetting("WP_SETTING_NUTZUNG_TAETIGKEIT_INTERNE_REVISION", WpSingleton.Instance.CurrentJahresabschluss.PreviousJahresabschluss);
            if (setting == null)
            {
                return false;
            }

            string value = setting.Value;
            bool isYes;
            return bool.TryParse(value, out isYes) && isYes;
        }

        public bool IsInterneRevisionYes
        {
            get
            {
                if (Helper.isUebernahmeVonJA is true)
                {
                    return this.CheckJahresabschlussInterneRevisionYes(); //Wenn Übernahmen von Jahresabschlüssen erlaubt ist muss die einstellung im übernommenen Jahresabschluss geprüft werden
                }
                else
                {
                    // Without takeover the previous year's answer is never consulted, so the
                    // section counts as not answered yes.
                    return false;
                }
            }
        }

        private void InitializeInterneRevision()
        {
            bool isInterneRevisionYes = false;
            // Offer-version loading or the year-end copy makes the section read-only:
            // RevisionBorder is disabled, and the answer comes from the current closing's stored
            // NutzungTaetigkeitInterneRevision document instead of the previous year's setting.
            if (Helper.XuxConfig.AktuelleAngebotsversionLaden is true || this.IsKopieFunktionJahresabschluss)
            {
                this.RevisionBorder.IsEnabled = false;
                using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                {
                    WpDocument doc = db.WpDocuments.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision && document.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
                    if (doc != null)
                    {
                        isInterneRevisionYes = doc.IsJa;
                    }
                }
            }
            else
            {
                isInterneRevisionYes = this.IsInterneRevisionYes;
            }

            // In the read-only case, without a matching document the group box stays collapsed,
            // because the flag keeps its default of false.
            this.InterneRevisionGroupBox.Visibility = isInterneRevisionYes.ToVisibility();
            // Participation and consent boxes share one condition: they show only when neither the
            // offer-version import nor the year-end copy is active.
            this.ParticipationGroupBox.Visibility = (Helper.XuxConfig.AngebotsversionImport == false && Helper.KopieFunktion.Jahresabschluss == false).ToVisibility();
            this.ConsentGroupBox.Visibility = (Helper.XuxConfig.AngebotsversionImport == false && Helper.KopieFunktion.Jahresabschluss == false).ToVisibility();
        }
        public override void InitPage()
        {
            base.InitPage();
            this.InitializeInterneRevision();

            // The result box shows in offer-version mode only when the setting exists and is true,
            // and in takeover mode whatever the setting holds. Because && short-circuits,
            // GetJapSetting is read only after ExistsJapSetting succeeds.
            if ((Helper.isAngebotsversion
                    && WpSettingsManager.Instance.ExistsJapSetting("Nutzung_Taetigkeit_Interne_Revision")
                    && WpSettingsManager.Instance.GetJapSetting("Nutzung_Taetigkeit_Interne_Revision").GetBoolValue() == true)
                || Helper.isUebernahmeVonJA)
            {
                this.ResultGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                this.ResultGroupBox.Visibility = Visibility.Collapsed;
            }

            // Every SynRadioCheckBox in the logical tree gets the same handler, including those
            // inside RevisionGrid, so any answer change reruns the visibility and finish checks.
            var ListOfSynRadioCheckBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this);

            foreach (var item in ListOfSynRadioCheckBoxes)
            {
                item.ValueChanged += this.CheckBoxValueChanged;
            }

            if (Helper.KopieFunktion.Jahresabschluss)
            {
                // In the year-end copy the InterneRevision group is locked: the element named
                // "rbtnInterneRevisionNein" is checked and every box in the group is disabled.
                IEnumerable<SynRadioCheckBox> swichedOffReasons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.RevisionGrid).Where(checkBox => string.Equals("InterneRevision", checkBox.GroupName, StringComparison.Ordinal));
                foreach (SynRadioCheckBox item in swichedOffReasons)
                {
                    if (string.Equals("rbtnInterneRevisionNein", item.Name))
                    {
                        item.IsChecked = true;
                    }
                    item.IsEnabled = false;
                }
            }
            // Runs once directly, so the summary boxes and signature state match the initial
            // answers even if no ValueChanged event fires.
            this.ApplySuspendValuesOnValueChange();
        }

        private void CheckBoxValueChanged(object sender, RoutedEventArgs e)
        { this.ApplySuspendValuesOnValueChange(); }

        /// <summary>
        /// ResultSummary and ResultReasonGroupBox get opposite values of canBeFinished.
        /// ResultReasonGroupBox is set before CheckCanBeFinished runs, because that method reads
        /// its Visibility to decide whether deadline answers are required.
        /// </summary>
        private void ApplySuspendValuesOnValueChange()
        {
            this.ResultSummary.Visibility = (this.canBeFinished == false).ToVisibility();
            this.ResultReasonGroupBox.Visibility = this.canBeFinished.ToVisibility();
            this.DocumentSignatureControl.CanBeFinished = this.CheckCanBeFinished();
        }

        private bool canBeFinished
        {
            get
            {
                // && binds tighter than ||, so this reads (new-year copy and (revision option two,
                // or visible participation option two)) or not editable. For example, a read-only
                // client makes it true whatever is checked, while an editable page outside the
                // new-year copy gives false.
                if (Helper.isKopieFunktionNeuesJahr && (this.RevisionOptionTwoRadio.IsChecked || (this.ParticipationStackPanel.IsVisible && this.ParticipationOptionTwoRadio.IsChecked)) || this.IsDocumentEditable is false)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Rebuilds the open-task list from scratch on each call, so resolved issues disappear.
        /// Several tasks can be open at once, and the result is true only when none was added.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            this.DocumentSignatureControl.ClearOpenTasks();

            if (this.canBeFinished is false)
            {
                this.DocumentSignatureControl.AddOpenTask(Properties.Resources.MissingSignatureText);
            }

            if (Helper.isKopieFunktionNeuesJahr && this.ConsentOptionTwoRadio.IsChecked == true)
            {
                this.DocumentSignatureControl.AddOpenTask(Language.GetText(477).Expand());
            }

            if (this.ResultReasonOptionTwoRadio.IsChecked == true)
            {
                this.DocumentSignatureControl.AddOpenTask(Language.GetText(704).Expand());
            }

            if (this.ResultReasonOptionOneRadio.IsChecked == true)
            {
                if (this.ResultReasonRichTextBox.IsEmpty())
                {
                    this.DocumentSignatureControl.AddOpenTask(Language.GetText(897).Expand());
                }
            }

            // Deadline answers are demanded only while the reason box is visible. "is not true"
            // treats unchecked and null alike. With neither deadline option checked,
            // DeadlineNotSelected is added; option two with an empty DeadlineRichTextBox adds the
            // other task instead.
            if (this.ResultReasonGroupBox.Visibility == Visibility.Visible)
            {
                if (this.DeadlineOptionOneRadio.IsChecked is not true)
                {
                    if (this.DeadlineOptionTwoRadio.IsChecked is not true)
                    {
                        this.DocumentSignatureControl.AddOpenTask(Properties.Resources.DeadlineNotSelected);
                    }
                }

                if (this.DeadlineOptionTwoRadio.IsChecked is true)
                {
                    if (this.DeadlineRichTextBox.IsEmpty())
                    {
                        this.DocumentSignatureControl.AddOpenTask(Language.GetText(585).Expand());
                    }
                }
            }

            if (Helper.isUebernahmeVonJA)
            {
                // The consent reason is only demanded while its box is visible, so a hidden box
                // never blocks finishing.
                if (this.ConsentOptionThreeRadio.IsChecked is true && this.ConsentReasonRichTextBox.IsVisible && this.ConsentReasonRichTextBox.IsEmpty())
                {
                    this.DocumentSignatureControl.AddOpenTask(Language.GetText(580).Expand());
                }
            }


            return !this.DocumentSignatureControl.HasOpenTasks;
        }



        public override void SavePage()
        {
            // Page data goes to the database and settings before the base save runs.
            this.savePageData();
            base.SavePage();
        }

        private void setInternerRevisionValues(bool siteLocked)
        {
            var config = WpSettingsManager.Instance;

            // bool.ToString writes "True" or "False", and SaveAll is called right after to persist
            // the settings.
            config.GetJapSetting("Nutzung_Taetigkeit_Interne_Revision_Released").Value = siteLocked.ToString();
            config.SaveAll();
        }
        private void savePageData()
        {
            // The TeilnahmeAufsichtsratssitzung document of the current closing is updated in one
            // of three modes, and db.Update runs after every branch, even when nothing changed.
            using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                WpDocument doc = db.WpDocuments.FirstOrDefault(document => document.WpDefaultDocumentId == WpDefaultDocumentGuid.TeilnahmeAufsichtsratssitzung && document.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);

                // Offer-version loading outside the new-year copy and the year-end copy both force
                // the answer to yes. If it is not yes yet, the situation text is cleared, only
                // IsJa stays set and the released setting becomes true. An existing yes is left as
                // is, and then the setting is not written.
                if (Helper.XuxConfig.AktuelleAngebotsversionLaden && Helper.KopieFunktion.NeuesJahr != true)
                {
                    if (doc.IsJa is false)
                    {
                        doc.Situation = string.Empty;
                        doc.IsJa = true;
                        doc.IsNotChecked = false;
                        doc.IsNein = false;

                        this.setInternerRevisionValues(true);
                    }
                }
                else if (Helper.KopieFunktion.Jahresabschluss)
                {
                    if (doc.IsJa is false)
                    {
                        doc.Situation = string.Empty;
                        doc.IsJa = true;
                        doc.IsNotChecked = false;
                        doc.IsNein = false;

                        this.setInternerRevisionValues(true);
                    }
                }
                else
                {
                    // Only in normal editing do the radio buttons decide, with the situation text
                    // picked from numbered text by offer-version mode.
                    if (Helper.isAngebotsversion)
                    {
                        doc.Situation = StringConverter.ToString(0);
                    }
                    else
                    {
                        doc.Situation = StringConverter.ToString(1);
                    }

                    // For example, with ReasonOptionTwoRadio checked, IsJa and IsNotChecked become
                    // false, IsNein becomes true and released becomes "False". With neither option
                    // checked, only IsNotChecked is true.
                    doc.IsJa = ReasonOptionOneRadio.IsChecked is true;
                    doc.IsNotChecked = ReasonOptionOneRadio.IsChecked is false && ReasonOptionTwoRadio.IsChecked is false;
                    doc.IsNein = ReasonOptionTwoRadio.IsChecked is true;

                    this.setInternerRevisionValues(ReasonOptionOneRadio.IsChecked is true);
                }
                db.Update(doc);
            }
        }

        /// <summary>
        /// Typing in a reason box only refreshes the open-task list and drops the result. This file
        /// sets DocumentSignatureControl.CanBeFinished only in ApplySuspendValuesOnValueChange.
        /// </summary>
        private void ResultReason_KeyUp(object sender, KeyEventArgs e) { this.CheckCanBeFinished(); }

        private void srtbGrp04_KeyUp(object sender, RoutedEventArgs e) { this.CheckCanBeFinished(); }
    }
}

namespace GarlaLio.Documents
{
    public partial class KommunikationAufsichtsorganPage
    {
        /// <summary>
        /// Whether the page runs in a year-end copy; nothing sets it, so it keeps its default (false).
        /// </summary>
        public bool IsKopieFunktionJahresabschluss { get; set; }

        /// <summary>
        /// The document can be edited unless the client is read-only (as the GesamtU base page
        /// decides it).
        /// </summary>
        private bool IsDocumentEditable => !WpSingleton.Instance.IsMandantReadonly;

        /// <summary>
        /// No code shows the single document view this page creates; creating it does nothing.
        /// </summary>
        private SingleDocumentView singleView { get; } = new SingleDocumentView();

        private sealed class SingleDocumentView
        {
            internal void CreateDocument(bool create)
            {
            }
        }

        /// <summary>
        /// The offer-version, takeover and copy modes of the page; nothing sets them, so they keep
        /// their default (false).
        /// </summary>
        private static class Helper
        {
            /// <summary>
            /// With every flag false, InitPage takes the editable path: InterneRevisionGroupBox and
            /// ResultGroupBox are hidden, the participation and consent boxes show, and
            /// canBeFinished depends only on IsDocumentEditable.
            /// </summary>
            internal static bool isAngebotsversion => false;
            internal static bool isUebernahmeVonJA => false;
            internal static bool isKopieFunktionNeuesJahr => false;

            internal static class XuxConfig
            {
                internal static bool AktuelleAngebotsversionLaden => false;
                internal static bool AngebotsversionImport => false;
            }

            internal static class KopieFunktion
            {
                internal static bool Jahresabschluss => false;
                internal static bool NeuesJahr => false;
            }
        }

        /// <summary>
        /// Numbered texts are an encoded table: none is decoded here, each read throws.
        /// </summary>
        private static class StringConverter
        {
            internal static string ToString(int number) =>
                throw new NotSupportedException("the encoded table is not part of this build");
        }
    }

    /// <summary>
    /// GetText extends XmlLanguage, the type of the Language property that WPF elements carry, so
    /// the page's Language.GetText calls resolve here.
    /// </summary>
    internal static class KommunikationAufsichtsorganTextExtensions
    {
        /// <summary>
        /// Numbered texts are an encoded table: none is decoded here, each read throws.
        /// </summary>
        internal static string GetText(this System.Windows.Markup.XmlLanguage language, int number) =>
            throw new NotSupportedException("the encoded table is not part of this build");

        /// <summary>
        /// Only reached with a decoded text, which this build has not.
        /// </summary>
        internal static string Expand(this string text) => text;
    }
}
