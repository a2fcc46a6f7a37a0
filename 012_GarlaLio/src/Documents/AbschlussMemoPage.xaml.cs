/*
 * Builds a WPF memo page whose optional sections appear according to stored yes/no settings and
 * the current technical mandant, and which rechecks whether it can be finished whenever an answer
 * changes. InitPage hooks every SynRadioCheckBox on the page to Build, sets which group boxes are
 * visible, and syncs custom fields. Build runs CheckCanBeFinished, which rebuilds the open-task
 * list on DocumentSignature and stores the result, then raises the result-changed event.
 * RefreshResult runs the same Build before restoring free-text and custom fields. The settings
 * manager is fetched lazily from a shared instance and reused.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Documents.Helpers;
using System.Windows.Input;
using log4net;
using MinoTia;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for AbschlussMemoPage.xaml
    /// </summary>
    public partial class AbschlussMemoPage : WpBasicPage
    {

        /// <summary>
        /// Cached settings manager, empty until SettingsManager is first read.
        /// </summary>
        private WpSettingsManager _settingsmanager;

        private WpSettingsManager SettingsManager
        {
            // The first read stores the shared Instance, cast to WpSettingsManager, in the field,
            // and later reads return that stored reference.
            get { return this._settingsmanager ?? (this._settingsmanager = (WpSettingsManager)WpSettingsManager.Instance); }
        }

        /// <summary>
        /// Not cached: each read asks the settings manager again.
        /// </summary>
        public bool IsAuftragsplanung
        {
            get
            {
                return this._isAuftragsplanung();
            }
        }

        public bool IsErstpruefungBeachtet
        {
            get
            {
                return this._isErstpruefungBeachtet();
            }
        }

        public bool IsVerstaendnisErlangt
        {
            get
            {
                return this._isVerstaendnisErlangt();
            }
        }

        public bool IsArbeitenUeberprueft
        {
            get
            {
                return this._isVerstaendnisErlangt();
            }
        }

        /// <summary>
        /// True if either the joint-venture or the associations setting parses as true.
        /// </summary>
        public bool IsKonsolidierungEquity
        {
            get
            {
                return this._hasJointVentures() || this._hasAssociations();
            }
        }

        /// <summary>
        /// Depends only on the current technical mandant, not on any stored setting.
        /// </summary>
        public bool IsMitunterzeichnerKenntnisse
        {
            get
            {
                return this._isIacasJmdrzDdfAuftrag();
            }
        }

        public bool IsZeitnaherAbschluss
        {
            get
            {
                return this._isZeitnaherAbschluss60TageRegel();
            }
        }

        public AbschlussMemoPage()
        {
            this.InitializeComponent();
            // Evaluated once at construction, so peer review is required only in the full version
            // and only when the page is Ergebnisrelevant.
            this.IsPeerReviewRequired = ApplicationContext.Current.IsFullversion && this.Ergebnisrelevant;
        }

        public override void InitPage()
        {
            base.InitPage();

            // ToList takes a snapshot of the logical tree. Every radio checkbox found gets the
            // handler, so any answer change reruns Build.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .ToList()
                .ForEach(rcb =>
                {
                    rcb.ValueChanged += AbschlussMemoRCB_ValueChanged;
                });

            // Within this class, visibility is set only from InitPage, so a setting changed later
            // takes effect only the next time the page is initialised.
            this.InitDesignContent();
            // Benutzerdefinierte Felder abgleichen
            this.InitCustomFields();
        }

        private void InitDesignContent()
        {
            // For IAC mandants every group box keeps the visibility declared in the XAML.
            if (ApplicationContext.Current.CurrentTechnicalMandant.IsIac())
            {
                return;
            }

            // The checks below only switch boxes to Visible and never hide one, so a false flag
            // leaves a box as declared.
            if (this.IsAuftragsplanung)
            {
                this.AuftragsplanungGroupBox.Visibility = Visibility.Visible;
            }
            if (this.IsErstpruefungBeachtet)
            {
                this.ErstpruefungGroupBox.Visibility = Visibility.Visible;
            }
            if (this.IsVerstaendnisErlangt)
            {
                this.VerstaendnisGroupBox.Visibility = Visibility.Visible;
            }
            if (this.IsArbeitenUeberprueft)
            {
                this.ArbeitenUeberprueftGroupBox.Visibility = Visibility.Visible;
            }
            if (this.IsKonsolidierungEquity)
            {
                this.KonsolidierungGroupBox.Visibility = Visibility.Visible;
            }
            if (this.IsMitunterzeichnerKenntnisse)
            {
                this.KenntnisseGroupBox.Visibility = Visibility.Visible;
            }
            // One setting reveals two boxes, the timely-close box and the signer box.
            if (this.IsZeitnaherAbschluss)
            {
                this.ZeitnaherGroupBox.Visibility = Visibility.Visible;
                this.UnterzeichnerGroupBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A missing setting, a null Value, or text that bool.TryParse rejects all yield false.
        /// For example, "True" or " false " parse, but "1" or "yes" give false.
        /// </summary>
        private bool _isVerstaendnisErlangt()
        {
            WpSetting setting = this.SettingsManager.GetJapSetting(AbschlussmemoIsVerstaedniss);

            if (setting != null && setting.Value != null)
            {
                string svalue = setting.Value;
                bool value = false;
                if (bool.TryParse(svalue, out value))
                {
                    // Comparing with true returns the parsed value itself.
                    return value == true;
                }
            }

            return false;
        }

        private bool _isIacasJmdrzDdfAuftrag()
        {
            return ApplicationContext.Current.CurrentTechnicalMandant.IsIacasJmdrzDdf();
        }

        private bool _isZeitnaherAbschluss60TageRegel()
        {
            // Uses the same parsing rule as _isVerstaendnisErlangt: a missing setting, a null
            // value or unparsable text gives false.
            WpSetting setting = this.SettingsManager.GetJapSetting(PropertyName.JAP.Konzern.ZeitnaherAbschluss60TageRegel);

            if (setting != null && setting.Value != null)
            {
                string svalue = setting.Value;
                bool value = false;
                if (bool.TryParse(svalue, out value))
                {
                    return value == true;
                }
            }
            return false;
        }

        private bool _hasJointVentures()
        {
            // Reads the HasJointVentures group setting, with the same fallback to false.
            WpSetting setting = this.SettingsManager.GetJapSetting(PropertyName.JAP.Konzern.HasJointVentures);

            if (setting != null && setting.Value != null)
            {
                string svalue = setting.Value;
                bool value = false;
                if (bool.TryParse(svalue, out value))
                {
                    return value == true;
                }
            }

            return false;
        }

        private bool _hasAssociations()
        {
            // Reads the HasAssociations group setting, with the same fallback to false.
            WpSetting setting = this.SettingsManager.GetJapSetting(PropertyName.JAP.Konzern.HasAssociations);

            if (setting != null && setting.Value != null)
            {
                string svalue = setting.Value;
                bool value = false;
                if (bool.TryParse(svalue, out value))
                {
                    return value == true;
                }
            }

            return false;
        }

        private bool _isAuftragsplanung()
        {
            // The planning section follows the HasAnleitungDesKonzernpruefungsteams setting.
            WpSetting setting = this.SettingsManager.GetJapSetting(PropertyName.JAP.Konzern.HasAnleitungDesKonzernpruefungsteams);

            if (setting != null && setting.Value != null)
            {
                string svalue = setting.Value;
                bool value = false;
                if (bool.TryParse(svalue, out value))
                {
                    return value == true;
                }
            }

            return false;
        }

        private bool _isErstpruefungBeachtet()
        {
            // The first-audit section follows the HasBesonderheitenErstpruefung setting.
            WpSetting setting = this.SettingsManager.GetJapSetting(PropertyName.JAP.Konzern.HasBesonderheitenErstpruefung);

            if (setting != null && setting.Value != null)
            {
                string svalue = setting.Value;
                bool value = false;
                if (bool.TryParse(svalue, out value))
                {
                    return value == true;
                }
            }

            return false;
        }

        #region Abschlussmemo

        public override void RefreshResult()
        {
            // Build runs first, so the signature and the result event reflect the current answers
            // before the fields are refilled.
            this.Build();

            // Restore Case Specific Freitext RTB
            AbschlussMemoFreifelder ufs = UIHelper.FindLogicalChildren<AbschlussMemoFreifelder>(this).FirstOrDefault();
            // Only the first AbschlussMemoFreifelder in the logical tree is restored, and pages
            // without one skip this step.
            if (ufs != null)
            {
                ufs.SetTemplateData();
            }

            this.RefreshCustomFields();
        }

        private void AbschlussMemoRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.Build();
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // Only checks the syntax and discards the result. The finish status is not rebuilt
            // until the next Build.
            this.HasValidSyntax();
        }
        #endregion

        public override bool CheckCanBeFinished()
        {
            // Clearing first makes each call produce a fresh task list instead of adding to the
            // previous one.
            this.DocumentSignature.ClearOpenTasks();

            #region Case Specific property
            // A format error adds a task but does not stop the checks, so several tasks can be
            // collected in one pass.
            if (this.IsFormatCorrect() == false)
            {
                this.DocumentSignature.AddOpenTask(Properties.Resources.MSG_INVALID_WPNORMATIVE_SYNTAX);
            }
            #endregion

            // An opinion is required only when the optional group box is ticked. Otherwise
            // neither checkbox needs to be ticked.
            if (this.OptionalGroupBox.IsChecked)
            {
                // Example: with the optional box ticked and neither radio chosen, the opinion task
                // is added. With the optional box unticked, neither this task nor the restriction
                // task below is added.
                if (this.FirstRadioCheckBox.IsChecked == false
                    && this.SecondRadioCheckBox.IsChecked == false)
                {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.MSG_INVALID_OPINION_SPECIFIED);
                }
            }

            if (this.OptionalGroupBox.IsChecked
                && this.SecondRadioCheckBox.IsChecked == true)
            {
                // With the optional box and the second radio both ticked, a null or empty result
                // text adds the restriction task.
                if (string.IsNullOrEmpty(this.ResultRichTextBox.Text))
                {
                    this.DocumentSignature.AddOpenTask(Properties.Resources.MSG_INVALID_ABSCHLUSSMEMO_RESTRICTION);
                }
            }

            // True only when none of the checks above added a task.
            return !this.DocumentSignature.HasOpenTasks;
        }

        /// <summary>
        /// Regenerates the page's result from its current answers: the signature shows whether the
        /// page can now be finished, and the result change is announced.
        /// </summary>
        private void Build()
        {
            // CanBeFinished is stored before the event is raised, so listeners see the updated
            // status and open tasks.
            this.DocumentSignature.CanBeFinished = this.CheckCanBeFinished();
            this.RaiseResultChangedEvent();
        }
    }
}
