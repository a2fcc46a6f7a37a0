using MinoTia;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for AuftragsbegleitendeQSPage.xaml
    /// </summary>
    public partial class AuftragsbegleitendeQSPage : WpBasicPage
    {
        private WpSettings.WpSettingsManager _settingsManager;

        private WpSettings.WpSettingsManager SettingsManager
        {
            // The settings manager is loaded lazily on first access and then reused for the life
            // of the page.
            get { return _settingsManager ?? (_settingsManager = WpSettings.WpSettingsManager.Instance); }
        }

        public AuftragsbegleitendeQSPage()
        {
            InitializeComponent();

            // Prüfung auf Sample notwendig?
            AttachBackground(IsDemoPage);

            HeaderTextBlock.Text = ResourceHelper.FindResource<string>(Constants.Tools.EVALUATED_EVENTS);
        }

        /// <summary>
        /// Initialisiert die Seite
        /// </summary>
        public override void InitPage()
        {
            InitializeComponent();

            // Every SynRadioCheckBox on the page is hooked, including the two option boxes, so any
            // change re-runs the visibility and signature update.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(cb => cb.ValueChanged += CheckBox_ValueChanged);

            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);

            InitObjectsForApplicableVersion();
        }

        /// <summary>
        /// Checkt, ob Objekte gemäß Einstellung notwendig sind, und blendet diese ein.
        /// </summary>
        private void InitObjectsForApplicableVersion()
        {
            // The extra sections are only considered when applicable. Otherwise they stay
            // collapsed as declared in XAML.
            if (APSelectionHelper.IsApplicable())
            {
                // Prüfung Segmentberichterstattung notwendig
                if (HasEinschraenkungenSegmentberichterstattungBasicAndSecurity())
                {
                    FirstGroupBox.Visibility = Visibility.Visible;
                }

                // Prüfung Konsolidierung notwendig
                if (HasEinschraenkungenConsolidation())
                {
                    SecondGroupBox.Visibility = Visibility.Visible;
                }

                // Prüfung Konzernanwendung notwendig
                if (HasEinschraenkungenKonzernangabenBasicAndSecurity())
                {
                    ThirdGroupBox.Visibility = Visibility.Visible;
                }
            }
        }

        private bool HasEinschraenkungenSegmentberichterstattungBasicAndSecurity()
        {
            var executedFaktor = SettingsManager.GetJapSetting(
                PropertyName.JAP.Konzern.Segmentberichterstattung);

            // A missing setting or an empty value counts as no segment review.
            if (executedFaktor != null && !String.IsNullOrEmpty(executedFaktor.Value))
            {
                var availabilitiesInfo = executedFaktor.Value;
                if (AttributeHelper.ContainsAAPC(availabilitiesInfo, out _))
                    return true;
            }

            return false;
        }

        private bool HasEinschraenkungenConsolidation()
		{
            var ePruefungsbericht = SettingsManager.GetJapSetting(PruefungsberichtBNYesNo).GetBoolValue();

            // An unset value (null) is treated like false.
            return ePruefungsbericht.HasValue && ePruefungsbericht.Value;
        }

        private bool HasEinschraenkungenKonzernangabenBasicAndSecurity()
        {
            return EnumHelper.HasKonzernDataEinzelabschlussFormAndIsWPKAE(this.GetWpDocumentContext());
        }

        /// <summary>
        /// Zeigt ggf. das Ergebnis an
        /// </summary>
        public override void RefreshResult()
        {
            UpdateResultControls();
            // The result controls are updated before the token is deactivated, while the page
            // still holds it.
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        /// <summary>
        /// Blendet die Ergebnis-Controls ein.
        /// </summary>
        private void ShowDummyResult()
        {
            DummyResultView.Visibility = Visibility.Visible;

            ResultGroupBox.Visibility = Visibility.Visible;

            ReasonGroupBox.Visibility = Visibility.Visible;
        }

        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            // ShowDummyResult first makes the reason box visible. UpdateResultControls then
            // collapses it again unless Yes is checked, and hides the dummy view when applicable,
            // so this order decides what stays shown.
            ShowDummyResult();

            UpdateResultControls();
        }

        /// <summary>
        /// Überprüft, ob die WpDocument-Seite abgeschlossen werden kann. 
        /// Wird die Seite speziell mit Informationen gefüllt, muss diese Methode
        /// überschrieben werden.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            // Messages are cleared first so that errors from an earlier check do not pile up
            // across calls.
            Messages.Clear();

            // A page that is not applicable still adds its error but goes on collecting the
            // remaining errors.
            if (!IsApplicable())
            {
                Messages.AddError(Messages.IS_NOT_APPLICABLE);
            }

            // The answer checks only run while the result box is visible. A collapsed result box
            // never blocks finishing.
            if (ResultGroupBox.Visibility == Visibility.Visible)
            {
                if (!YesRadioCheckBox.IsChecked
                    && !NoRadioCheckBox.IsChecked)
                {
                    Messages.AddError(Messages.DIFFERING_ACCOUNTING);
                }
            }

            if (ResultGroupBox.Visibility == Visibility.Visible)
            {
                // A reason is only required for Yes. No needs no reasoning.
                if (YesRadioCheckBox.IsChecked)
                {
                    if (string.IsNullOrEmpty(ResultReasonTextBox.Text))
                    {
                        Messages.AddError(Messages.RESULT_REASON_EMPTY);
                    }
                }
            }

            if (ResultGroupBox.Visibility == Visibility.Visible)
            {
                // Choosing one of the two options is likewise only required for Yes.
                if (YesRadioCheckBox.IsChecked)
                {
                    if (!OptionOneRadioCheckBox.IsChecked
                       && !OptionTwoRadioCheckBox.IsChecked)
                    {
                        Messages.AddError(Messages.SPECIFY_ENGAGEMENT);
                    }
                }
            }

            // The collected messages decide the outcome, so several errors can be reported at
            // once.
            return CheckCanBeFinished(Messages);
        }

        /// <summary>
        /// Blendet die Ergebnis- und Begründungs-Controls passend zur Auswahl ein bzw. aus.
        /// </summary>
        private void UpdateResultControls()
        {
            if (IsApplicable())
            {
                ResultGroupBox.Visibility = Visibility.Visible;
                DummyResultView.Visibility = Visibility.Collapsed;
            }

            // Reason visibility is only touched while the result box is shown. Otherwise it keeps
            // its last state.
            if (ResultGroupBox.Visibility == Visibility.Visible)
            {
                if (YesRadioCheckBox.IsChecked)
                {
                    ReasonGroupBox.Visibility = Visibility.Visible;
                }
                else
                {
                    ReasonGroupBox.Visibility = Visibility.Collapsed;
                }
            }

            // The signature value is recomputed on every update, so it follows the current reason
            // state.
            Holders.SignatureFinishSetter.SetCanBeFinished(DocumentSignatureControl, ValidateResultReason());
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            var result = ValidateResultReason();
            Holders.SignatureFinishSetter.SetCanBeFinished(DocumentSignatureControl, result);
        }
    }
}

namespace GarlaLio.Documents
{
    public partial class AuftragsbegleitendeQSPage
    {
        private static NotSupportedException NotInThisBuild(string name) =>
            new NotSupportedException(name + " is not part of this build");

        /// <summary>
        /// The page's document; the settings and rules below are asked about it.
        /// </summary>
        private GarlaLio.Models.Entities.WpDocument GetWpDocumentContext() => WpDocument;

        /// <summary>
        /// A page that is not applicable is a redundant page.
        /// </summary>
        private bool IsApplicable() => !IsPageRedundant;

        /// <summary>
        /// The reason is only required for Yes (the rule CheckCanBeFinished gives).
        /// </summary>
        private bool ValidateResultReason() => !YesRadioCheckBox.IsChecked || !string.IsNullOrEmpty(ResultReasonTextBox.Text);

        /// <summary>
        /// The page's messages are the open tasks of its signature; it can be finished when none is
        /// open (as the other pages return it).
        /// </summary>
        private bool CheckCanBeFinished(PageMessages messages) => !DocumentSignatureControl.HasOpenTasks;

        private PageMessages Messages => new PageMessages(DocumentSignatureControl);

        // The settings key of the audit report's Yes/No question exists nowhere in the code.
        private static string PruefungsberichtBNYesNo => throw NotInThisBuild("The settings key of the audit report's Yes/No question");

        private sealed class PageMessages
        {
            private readonly Helpers.WpDocumentSignature.WpDocumentSignature _signature;

            internal PageMessages(Helpers.WpDocumentSignature.WpDocumentSignature signature) { _signature = signature; }

            internal void Clear() => _signature.ClearOpenTasks();

            internal void AddError(string message) => _signature.AddOpenTask(message);

            // The message texts exist nowhere in the code; none is invented here, each read throws.
            internal string IS_NOT_APPLICABLE => throw NotInThisBuild("The message text IS_NOT_APPLICABLE");
            internal string DIFFERING_ACCOUNTING => throw NotInThisBuild("The message text DIFFERING_ACCOUNTING");
            internal string RESULT_REASON_EMPTY => throw NotInThisBuild("The message text RESULT_REASON_EMPTY");
            internal string SPECIFY_ENGAGEMENT => throw NotInThisBuild("The message text SPECIFY_ENGAGEMENT");
        }

        /// <summary>
        /// No code gives the rule of the applicable version; it stays false, so the extra sections
        /// stay collapsed as the XAML declares them.
        /// </summary>
        private static class APSelectionHelper
        {
            internal static bool IsApplicable() => false;
        }

        private static class AttributeHelper
        {
            internal static bool ContainsAAPC(string availabilitiesInfo, out string match) =>
                throw NotInThisBuild("The rule ContainsAAPC");
        }

        private static class EnumHelper
        {
            internal static bool HasKonzernDataEinzelabschlussFormAndIsWPKAE(GarlaLio.Models.Entities.WpDocument document) =>
                throw NotInThisBuild("The rule HasKonzernDataEinzelabschlussFormAndIsWPKAE");
        }

        private static class ResourceHelper
        {
            internal static T FindResource<T>(string key) => (T)System.Windows.Application.Current.FindResource(key);
        }

        private static class Constants
        {
            internal static class Tools
            {
                // The resource key of the page header exists nowhere in the code.
                internal static string EVALUATED_EVENTS => throw NotInThisBuild("The resource key EVALUATED_EVENTS");
            }
        }
    }
}
