/*
 * A page for the foreign-currency translation consolidation step, with no consolidation impacts
 * shown. InitPage hooks every SynRadioCheckBox found in the page to Cb_ValueChanged, then sets the
 * panels by IsInCustodianMode. Before finishing, custodian mode requires one secondary option
 * whenever posting-date conversion is ticked. Saving writes the posting-date check as a document
 * setting, then runs the base save.
 */
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Controls;
using GarlaLio.Models.Entities;
using GarlaLio.Konzern.Models.Constants;
using GarlaLio.WpSettings;


namespace GarlaLio.Konzern.Documents
{
    /// <summary>
    /// Interaction logic for FremdwaehrungsumrechnungPage.xaml
    /// </summary>
    public partial class FremdwaehrungsumrechnungPage : KonzernBasicPage
    {

        public FremdwaehrungsumrechnungPage()
        {
            InitializeComponent();
        }

        /// <summary>Setting key of the decentralised-translation flag (document setting of this page).</summary>
        private const string CONS_S08_P02_DEZERNTRALISIERT_FLAG = "CONS_S08_P02_DEZERNTRALISIERT_FLAG";

        /// <summary>The page runs in custodian mode; nothing sets it, so it is false.</summary>
        public bool IsInCustodianMode { get; set; }

        #region Overrides von Properties

        protected override bool ShowConsolidationImpacts
        {
            get { return false; }
        }


        protected override string RelevantConsolidationStep
        {
            // Concatenating with a string turns the step constant into its text form.
            get { return "" + ConsolidationSteps.FremdwaehrungsUmrechnung; }
        }

        #endregion

        public override void InitPage()
        {
            base.InitPage();
            // Only checkboxes already in the logical tree at this point get the handler.
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(Cb_ValueChanged);
            }
            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            // Hidden, unlike Collapsed, keeps each swapped panel's layout space reserved.
            ExchangeOptionsPanel.Visibility = Visibility.Visible;
            if (IsInCustodianMode)
            {
                SecondaryGroupBox.Visibility = Visibility.Visible;
                DummyResultView.Visibility = Visibility.Hidden;
            }
            else
            {
                SecondaryGroupBox.Visibility = Visibility.Hidden;
                DummyResultView.Visibility = Visibility.Visible;
            }
            SignatureControl.RefreshMembers();
        }

        public override bool CheckCanBeFinished()
        {
            // The base result is not returned; the outcome depends only on open tasks left on the
            // signature control.
            bool result = base.CheckCanBeFinished();  // Keine Fehlermeldungen ausgeben

            if (IsInCustodianMode)
            {
                if (ConvertAtPostingDateCheck.Value) // Wurden "Postenänderungen" angehakt?
                {
                    // Example: custodian mode, posting-date ticked, options A and B both unticked,
                    // so a warning task is added and this returns false.
                    if (!SecondaryOptionACheck.Value && !SecondaryOptionBCheck.Value) // und keiner der Änderungsparameter (Variante I und III)?
                    {
                        SignatureControl.AddOpenTask(StringsKo.WarnPostenaenderung); // So lautet auch die Meldung
                    }
                }
            }

            return !SignatureControl.HasOpenTasks;
        }

        private void SaveHauptquellen()
        {
            var wps = WpSettingsManager.Instance;
            WpSetting s = wps.GetWpDocumentSetting(CONS_S08_P02_DEZERNTRALISIERT_FLAG, WpDocument, false);
            bool isChecked = ConvertAtPostingDateCheck.Value;
            // The flag is stored as the bool's text, "True" or "False", for the current
            // WpDocument.
            s.Value = isChecked.ToString();
            wps.SaveAll();
        }

        public override void SavePage()
        {
            // The setting is written and saved before the base page save runs.
            SaveHauptquellen();
            base.SavePage();
        }
    }
}
