/*
 * Answers the consolidation-scope questions of a group year-end and turns them into stored
 * settings and a document switch. InitPage hooks every radio checkbox on the page to a shared
 * change handler and then sets visibility. CheckCanBeFinished adds open tasks to the signature for
 * missing answers and incomplete subsidiaries. SavePage first writes the answers through
 * CreateSignature and only then calls the base save.
 */
#pragma warning disable
#region

using System.Collections.Generic;
using System.Data.Entity;
using LinqToDB;
using GarlaLio.Documents;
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

        /// <summary>Setting keys of the imprint exemption answers (year-end settings).</summary>
        private const string ImprintDismissible = "ImprintDismissible";
        private const string ImprintDismissibleLessThen10 = "ImprintDismissibleLessThen10";

        /// <summary>The group is a subgroup; nothing sets it, so it is false.</summary>
        public bool GroupIsSubgroup { get; set; }

        #region IKonzernPage

        #region Implementation of IKonzernPage

        public override void InitPage()
        {
            UpdateLayout();
            // Layout is updated first so that the logical tree is built and every radio checkbox
            // can be found here.
            foreach (SynRadioCheckBox synRadioCheckBox in this.FindLogicalChildren<SynRadioCheckBox>())
                synRadioCheckBox.ValueChanged += Cb_ValueChanged;

            UpdateVisibility();
        }

        public override bool CheckCanBeFinished()
        {
            bool canBeFinished = base.CheckCanBeFinished();
            if (GroupIsSubgroup)
            {
                // Only a subgroup must answer the 23/24 pair, and only while both options are
                // enabled and neither is checked.
                if (RadioOption23.IsEnabled && !RadioOption23.IsChecked && RadioOption24.IsEnabled &&
                    !RadioOption24.IsChecked)
                    Signature.AddOpenTask(Res.ErrorNotSelected);
            }

            // These queries are lazy, so each Any or foreach below searches the page again.
            IEnumerable<SubsidiaryGenerator> comps = this.FindLogicalChildren<SubsidiaryGenerator>().Where(sg => (sg.IsEnabled));
            IEnumerable<SubsidiarySelector> cbs = this.FindLogicalChildren<SubsidiarySelector>().Where(sg => (sg.IsEnabled));

            // The result area is shown only when an enabled generator or selector exists.
            if (comps.Any() || cbs.Any())
            {
                ResultGroupBox.Visibility = Visibility.Visible;
                ResultPlaceholder.Visibility = Visibility.Visible;
                foreach (var generator in comps)
                    if (!generator.HasSubsidiaries)
                        Signature.AddOpenTask(TranslationStrings.Hint_EmptyCompanies);

                // Any enabled selector adds this hint, whatever its selection.
                if (cbs.Any()) Signature.AddOpenTask(TranslationStrings.Hint_SubsidariesNotAllSet);
            }

            // This is true only when the base check passes and no open task is left, including
            // tasks added by the base check.
            return canBeFinished && !Signature.HasOpenTasks;
        }

        private void CreateSignature()
        {
            WpSettingsManager p = WpSettingsManager.Instance;
            WpSetting wpSetting;
            wpSetting = p.GetJapSetting(ImprintDismissible);
            // bool.ToString stores the text "True" or "False".
            wpSetting.Value = RadioOption07.IsChecked.ToString();
            WpSetting wpSetting1;
            wpSetting1 = p.GetJapSetting(ImprintDismissibleLessThen10);
            wpSetting1.Value = RadioOption17.IsChecked.ToString();
            WpSetting wpSetting2;
            WpSetting wpSetting3;
            wpSetting2 = p.GetJapSetting(PropertyName.JAP.Konzern.HasJointVentures);
            // This is "True" when at least one joint venture is available on this page; the
            // associations line below works the same way.
            wpSetting2.Value = Result.GetAvailableSubsidiariesOnWpBasicPage("KonsolidierungskreisPage", this, WpPersistenceId.JointVentures).Any().ToString();
            wpSetting3 = p.GetJapSetting(PropertyName.JAP.Konzern.HasAssociations);
            wpSetting3.Value = Result.GetAvailableSubsidiariesOnWpBasicPage("KonsolidierungskreisPage", this, WpPersistenceId.Associations).Any().ToString();
            // SaveAll writes all changed settings before the database update below runs.
            p.SaveAll();
            // The equity-method answer goes to the database, not the settings store, and is saved
            // right away: it switches the equity-method document of this year-end on or off.
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                var jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
                // LinqToDB sends one UPDATE for every document of the current year-end with this
                // default id, without loading rows. If no row matches, nothing changes.
                db.WpDocuments.Where(d => d.JahresabschlussId == jahresabschlussId
                        && d.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.KonsolidierungNachEquityMethode)
                    .Set(d => d.IsEnabled, RadioOption18.IsChecked == true)
                    .Update();
            }
        }

        public override void SavePage()
        {
            // The answers are written before the base save, so that save already sees the new
            // settings.
            CreateSignature();

            base.SavePage();
        }

        #endregion

        #endregion
    }
}
