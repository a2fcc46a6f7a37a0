#pragma warning disable
#region

using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Interface.Constants;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

#endregion

namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    ///     Interaction logic for KonsolidierungskreisPage.xaml
    /// </summary>
    public partial class KonsolidierungskreisPage : KonzernBasicPage
    {
        #region Constructor

        public KonsolidierungskreisPage()
        {
            InitializeComponent();
        }

        #endregion

        #region IKonzernPage

        #region Implementation of IKonzernPage

        public override void InitPage()
        {
            // The layout is updated first so the logical tree holds the checkboxes before handlers
            // are attached.
            UpdateLayout();
            foreach (SynRadioCheckBox synRadioCheckBox in this.FindLogicalChildren<SynRadioCheckBox>())
                synRadioCheckBox.ValueChanged += Cb_ValueChanged;

            // Visibility is computed once here so the page matches the loaded answers before any
            // value changes.
            RecalculateVisibilityBasedOnSelection();
        }

        public override bool CheckCanBeFinished()
        {
            bool canBeFinished = base.CheckCanBeFinished();
            if (GroupIsSubgroup)
            {
                // When both result options are enabled and neither is checked, the state comes
                // from RadioOption24's own validation.
                if (RadioOption23.IsEnabled && !RadioOption23.IsChecked && RadioOption24.IsEnabled &&
                    !RadioOption24.IsChecked)
                    SetDocumentState(Signature, RadioOption24.StateIsValid());
            }

            // Only generators and selectors whose Grp4 is enabled count; disabled ones add no
            // result hint and do not make the result box visible.
            IEnumerable<SubsidiaryGenerator> comps = this.FindLogicalChildren<SubsidiaryGenerator>().Where(sg => (sg.Grp4.IsEnabled));
            IEnumerable<SubsidiarySelector> cbs = this.FindLogicalChildren<SubsidiarySelector>().Where(sg => (sg.Grp4.IsEnabled));

            if (comps.Any() || cbs.Any())
            {
                ResultGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Visible;
                foreach (var generator in comps)
                    switch (generator.CopiedState)
                    {
                        case ResultState.Empty:
                            SetDocumentState(Signature, TranslationStrings.Hint_EmptyCompanies);
                            break;
                        case ResultState.Partial:
                            SetDocumentState(Signature, TranslationStrings.Hint_NotAllCompaniesArePresent);
                            break;
                    }

                // One hint covers every enabled selector, so it is set once rather than per
                // selector.
                if (cbs.Any()) SetDocumentState(Signature, TranslationStrings.Hint_SubsidariesNotAllSet);
            }

            // The base result is passed on, so a page the base class rejects stays unfinishable
            // whatever the checks above found.
            return ValidateDocument(Signature, canBeFinished);
        }

        private void CreateSignature()
        {
            WpSettingsManager p = App.WpConfig.DefaultSettingFor(DocumentID);
            WpSetting wpSetting;
            wpSetting = p.GetValue(PropertyName.JAP.ImprintDismissible, DefaultSettings.Get<WpSetting>("ImprintDismissible"));
            wpSetting.SetValue(RadioOption07.IsChecked.ToString());
            WpSetting wpSetting1;
            wpSetting1 = p.GetValue(PropertyName.JAP.ImprintDismissibleLessThen10, DefaultSettings.Get<WpSetting>("ImprintDismissibleLessThen10"));
            wpSetting1.SetValue(RadioOption17.IsChecked.ToString());
            WpSetting wpSetting2;
            WpSetting wpSetting3;
            wpSetting2 = p.GetValue(PropertyName.JAP.Konzern.HasJointVentures, DefaultSettings.Get<WpSetting>("HasJointVentures"));
            // Stored as the text of a bool, true when at least one joint venture is listed.
            wpSetting2.SetValue(Konzern.Car.JointVentures.Any().ToString());
            wpSetting3 = p.GetValue(PropertyName.JAP.Konzern.HasAssociations, DefaultSettings.Get<WpSetting>("HasAssociations"));
            wpSetting3.SetValue(Konzern.Car.Associations.Any().ToString());
            App.WpConfig.SaveSetting(p);
            // The equity-method flag goes to the database, not the settings store, and is saved
            // right away.
            using (var db = App.DB)
            {
                db.SetValue(
                    WpDefaultDocumentKonzernGuid.KonsolidierungNachEquityMethode,
                    RadioOption18.IsChecked == true);
                db.SaveChanges();
            }
        }

        public override void SavePage()
        {
            // The signature settings are written before the base save runs.
            CreateSignature();

            base.SavePage();
        }

        #endregion

        #endregion
    }
}
