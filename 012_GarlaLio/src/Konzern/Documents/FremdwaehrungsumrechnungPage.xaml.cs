using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Controls;
using GarlaLio.Models.Entities;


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
            DoubleBufferedComboBox.Apply(this); // Macht die ComboBoxen mit Scrollen flüssig
        }

        #region Overrides von Properties

        protected override bool ShowConsolidationImpacts
        {
            get { return false; }
        }


        protected override string RelevantConsolidationStep
        {
            get { return "" + CS.Step08FxCurrencyTranslation; }
        }

        #endregion

        public override void InitPage()
        {
            base.InitPage();
            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(Cb_ValueChanged);
            }
            UpdateVisibility();
        }

        protected override void UpdateVisibility()
        {
            ExchangeOptionsPanel.Visibility = Visibility.Visible;
            if (IsInCustodianMode())
            {
                SecondaryGroupBox.Visibility = Visibility.Visible;
                DummyResultView.Visibility = Visibility.Hidden;
            }
            else
            {
                SecondaryGroupBox.Visibility = Visibility.Hidden;
                DummyResultView.Visibility = Visibility.Visible;
            }
            SignatureControl.RefreshSignatures();
        }

        public override bool CheckCanBeFinished()
        {
            bool result = base.CheckCanBeFinished();  // Keine Fehlermeldungen ausgeben

            if (IsInCustodianMode())
            {
                if (ConvertAtPostingDateCheck.Value) // Wurden "Postenänderungen" angehakt?
                {
                    if (!SecondaryOptionACheck.Value && !SecondaryOptionBCheck.Value) // und keiner der Änderungsparameter (Variante I und III)?
                    {
                        SignatureControl.AddInfoMessage(Tools.LF0415_WARN_POSTENAENDERUNG); // So lautet auch die Meldung
                    }
                }
            }

            return CheckCanBeFinished(SignatureControl, SHOW_MESSAGES);
        }

        private void SaveHauptquellen()
        {
            var wps = WpSettingsManager.Create();
            WpSetting s = EntityManagerHelper.CreateWpSetting(wps, WpDocumentAttribute.CONS_S08_P02_DEZERNTRALISIERT_FLAG, Person.CurrentPerson.PersId);
            bool isChecked = ConvertAtPostingDateCheck.Value;
            s.Value = isChecked.ToString();
            wps.SaveWpSettings();
        }

        public override void SavePage()
        {
            SaveHauptquellen();
            base.SavePage();
        }
    }
}
