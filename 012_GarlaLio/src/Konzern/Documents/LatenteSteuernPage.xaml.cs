using MinoTia;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents
{
    public partial class LatenteSteuernPage : KonzernBasicPage
    {
        public LatenteSteuernPage()
        {
            InitializeComponent();

            UIHelper.FindLogicalChildren<Visual>(this)
                .Select(visual => visual as UIElement)
                .Where(element => element != null && UIHelper.HasDynamicTranslation(element))
                .ToList()
                .ForEach(element => UIHelper.SetDynamicTranslationIsActive(element, true));
        }

        protected override bool ShowConsolidationImpacts
        {
            get { return false; }
        }

        protected override string RelevantConsolidationStep
        {
            get { return I18N.GetString("0966xx0314# Latente Steuern"); }
        }

        public override void InitPage()
        {
            base.InitPage();

            foreach (SynRadioCheckBox current in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                current.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(this.Cb_ValueChanged);
            }

            // triggers updating 
            HtmlDocument_TextChanged(null, null);
        }

        protected override void UpdateVisibility()
        {
            OptionsPanel.Show();

            bool detailsHidden = false;

            if (CalculationController.IsDeferredLiabilityConsolidationStep(this))
            {
                if (SecondOptionCheckBox.IsOn() || ThirdOptionCheckBox.IsOn() || FourthOptionCheckBox.IsOn() || FifthOptionCheckBox.IsOn())
                {
                    DetailsGroupBox.Visibility = Visibility.Collapsed;
                    ResultView.Visibility = Visibility.Collapsed;
                    detailsHidden = true;
                }
            }

            if (!detailsHidden)
            {
                DetailsGroupBox.Visibility = Visibility.Visible;
                ResultView.Visibility = Visibility.Visible;
            }

            SignatureControl.IsHidden = HideSignatur;
        }

        public override bool CheckCanBeFinished()
        {
            bool canBeFinished = base.CheckCanBeFinished();

            if (CalculationController.IsDeferredLiabilityConsolidationStep(this))
            {
                if (FirstOptionCheckBox.IsOn())
                {
                    if (!(ThirdOptionCheckBox.IsOn() || FourthOptionCheckBox.IsOn() || FifthOptionCheckBox.IsOn()))
                    {
                        SignatureControl.Information = I18N.GetString("0966xx0317# Bitte Aussage zum latente Steuern treffen.");
                    }
                    else if (!(FifteenthOptionCheckBox.IsOn() || SixteenthOptionCheckBox.IsOn()))
                    {
                        SignatureControl.Information = I18N.IstUngueltig();
                    }
                }       
            }

            return CanBeFinished(SignatureControl, Konzern.HideSignatur == false);
        }


    }
}
