/*
 * Drives a WPF document page whose labels, next page, visible signature sections, decision rules
 * and print type all switch on WpSettingsManager.Instance.IsNormeraGroupCompany. InitPage wires
 * the page: it sets the notes and the next page, shows or hides the signature sections, and hooks
 * every SynRadioCheckBox so a change copies element data. It then binds ContentGrid to WpDocument.
 * RefreshResultDefaultPage derives the result display from ReviewConsentCheckBox and the RiskPanel
 * boxes, then stores CheckCanBeFinished in DocumentSignature.CanBeFinished.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using CommonServiceLocator;
using MinoTia;
using GarlaLio;
using GarlaLio.Converters;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.WpSettings;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    ///     Interaction logic for KontrolleImRechnungswesenPage.xaml
    /// </summary>
    public partial class KontrolleImRechungswesenPage : WpGesamtUBasicPage
    {
        public KontrolleImRechungswesenPage()
        {
            InitializeComponent();
            // This runs before InitPage and passes true as the second argument, while
            // RefreshResult calls the same helper without it.
            ApplyCompanyReferenceVisibility(this, true);
        }

        private void SetVisibilityBereichsleiterUnterschrift()
        {
            // Starts hidden, so the sections show only when the company flag is off, the setting
            // exists and its value is true; a missing or null value leaves them hidden.
            var isVisible = false;
            if (!WpSettingsManager.Instance.IsNormeraGroupCompany)
            {
                var settings = WpSettings.WpSettingsManager.Instance;
                if (settings.ExistsJapSetting(WpSettingKeys.KONTROLLEN_IM_ITBEREICH_SHOW_BEREICHSLEITER_UNTERSCHRIFT))
                {
                    var showBereichsleiterUnterschrift = settings.GetJapSetting(WpSettingKeys.KONTROLLEN_IM_ITBEREICH_SHOW_BEREICHSLEITER_UNTERSCHRIFT).GetBoolValue();
                    if (showBereichsleiterUnterschrift.GetValueOrDefault())
                    {
                        isVisible = true;
                    }
                }
            }
            // All three group boxes share one flag and always appear or disappear together.
            ResultGroupBox.Visibility = isVisible.ToVisibility();
            ExaminationGroupBox.Visibility = isVisible.ToVisibility();
            ConfirmationGroupBox.Visibility = isVisible.ToVisibility();
        }

        public override void InitPage()
        {
            if (WpSettingsManager.Instance.IsNormeraGroupCompany)
            {
                PrimaryNoteTextBlock.Text = StringTable.GesamtU_KontrollenImITBereich_FreiegerNrNormera;
                SecondaryNoteTextBlock.Text = StringTable.GesamtU_KontrollenImITBereich_ReferenzNrNormera;
            }

            // If the page has no DefaultPageActionsUserControl in its logical tree, NextPage is
            // left unchanged.
            ApplyDefaultBelegSection();

            SetRichTextBoxDocumentForOtsuservice(this);
            SetVisibilityBereichsleiterUnterschrift();

            // The list holds every SynRadioCheckBox on the page, including the RiskPanel boxes and
            // the decision boxes, and each one gets RiscCheckBox_ValueChanged.
            var allReservationRadioBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();

            allReservationRadioBoxes.ForEach(AddValueChangeToggled);

            ApplyArchivedOrPrintedVis(this);

            // For group companies each checkbox gets Cb_ValueChanged as well, so both handlers run
            // on every change.
            if (WpSettingsManager.Instance.IsNormeraGroupCompany)
            {
                foreach (var checkBox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
                {
                    checkBox.ValueChanged += Cb_ValueChanged;
                }
            }

            // The DataContext is assigned last, after the checkbox handlers are attached.
            ContentGrid.DataContext = WpDocument;
        }

        private void ApplyDefaultBelegSection()
        {
            var defaultPage = UIHelper.FindLogicalChildren<DefaultPageActionsUserControl>(this).FirstOrDefault();
            if (defaultPage != null)
            {
                if (WpSettingsManager.Instance.IsNormeraGroupCompany)
                {
                    defaultPage.NextPage = WpDefaultDocumentKonzernGuid.KontrollenImITBereich;
                }
                else
                {
                    defaultPage.NextPage = WpDefaultDocumentGuid.KontrollenImITBereich;
                }
            }
        }

        public override void RefreshResult()
        {
            // Element data is copied before the result is recomputed, so the recomputation sees
            // the current checkbox state.
            CopyWpElementDataObj(this);
            RefreshResultDefaultPage();
            ApplyCompanyReferenceVisibility(this);
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            CopyWpElementDataObj(this);
        }

        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            RefreshResultDefaultPage();
        }

        private void RefreshResultDefaultPage()
        {
            // Reset first, so clearing either condition drops the inverted state. For example, if
            // ReviewConsentCheckBox is checked but no RiskPanel box is checked, the value stays
            // false.
            SetGenehmigungKannIm(false);
            if (ReviewConsentCheckBox.IsChecked == true)
            {
                SynRadioCheckBox cb = UIHelper
                    .FindLogicalChildren<SynRadioCheckBox>(RiskPanel)
                    .FirstOrDefault(x => x.IsChecked == true);
                if (cb != null)
                {
                    SetGenehmigungKannIm(true);
                }
            }
            DocumentSignature.CanBeFinished = CheckCanBeFinished();
            // Archived or printed documents hide VisibilityGroupBox.
            VisibilityGroupBox.Visibility = IsArchivedOrPrinted ? Visibility.Collapsed : Visibility.Visible;
        }

        private void SetGenehmigungKannIm(bool newValue)
        {
            MTBehandlungswuerdigUnterschrift.SetInvertet(this, newValue, ResultDescriptionTextBlock, ResultTextBlock);
        }


        public override void SavePage()
        {
            // The export handover runs before the base save, with WpDocument_OhneBezeichnung
            // passed along as the fallback text.
            Holders.ExportTextHandover.HandOver(this, StringTable.WpDocument_OhneBezeichnung);
            base.SavePage();
        }



        private void ResultReason_OnKeyUp(object sender, KeyEventArgs e)
        {
            // The return value is dropped here, so typing a reason only updates the signature's
            // open tasks and never updates CanBeFinished.
            CheckCanBeFinished();
        }

        public override bool CheckCanBeFinished()
        {
            // Decision checks run only when IsAusgefuellt passes and the document is editable. The
            // return value reflects every open task on DocumentSignature, not only those added
            // here.
            var canBeFinished = IsAusgefuellt();

            if (canBeFinished)
            {
                if (IsDocumentEditable)
                {
                    // Group companies need Accepted or Rejected checked, and other companies need
                    // Examiner or Review consent. For example, a non-group company with both
                    // consent boxes unchecked gets the EntscheidungFehlt task.
                    if (WpSettingsManager.Instance.IsNormeraGroupCompany && AcceptedRadioCheckBox.IsChecked != true && RejectedRadioCheckBox.IsChecked != true)
                    {
                        DocumentSignature.AddOpenTask(StringTable.WpDocument_EntscheidungFehlt);
                    }
                    else if (!WpSettingsManager.Instance.IsNormeraGroupCompany && ExaminerConsentCheckBox.IsChecked != true && ReviewConsentCheckBox.IsChecked != true)
                    {
                        DocumentSignature.AddOpenTask(StringTable.WpDocument_EntscheidungFehlt);
                    }
                }
            }

            return !DocumentSignature.HasOpenTasks;
        }

        public override void PrePrint()
        {
            if (WpSettingsManager.Instance.IsNormeraGroupCompany)
            {
                WpProperties.SetPrintType(PrintTypeGroupBox, PrintType.KontrolleImRechnungswesenII);
                // Returning here keeps the group print type from being overwritten by the default
                // below.
                return;
            }

            WpProperties.SetPrintType(PrintTypeGroupBox, PrintType.KontrollenImItBereich);
        }

        private void AddValueChangeToggled(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += RiscCheckBox_ValueChanged;
        }
    }
}
