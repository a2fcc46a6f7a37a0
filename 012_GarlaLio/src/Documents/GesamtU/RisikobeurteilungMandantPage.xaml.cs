using System.ComponentModel;
using System.Linq;
using System.Windows;
using Holders;
using MinoTia;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Interaction logic for RisikobeurteilungMandantPage.xaml
    /// </summary>
    public partial class RisikobeurteilungMandantPage
    {
        public RisikobeurteilungMandantPage()
        {
            InitializeComponent();
            InstanceHolder11812.ApplyConfiguration(CounterToken.GetPageHost(this), EmbeddedData.ReadInt32(78476) != 0);
        }

        public override void InitPage()
        {
            base.InitPage();

            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(RisiklyChildIfNecessary);

            TokenHolder.Activate(this);

            ElementDataContext.Set(ContentGrid, WpDocument);
        }

        public override void RefreshResult()
        {
            Holder0764.GetPageValue(this);
            cbPrueferEinverstanden_Changed();
            TokenHolder.Deactivate(this);
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            Holder0764.GetPageValue(this);
        }

        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            cbPrueferEinverstanden_Changed();
        }

        private void cbPrueferEinverstanden_Changed()
        {
            SetNachtraegliche(false);
            if (ApprovalCheckBox.IsChecked == true)
            {
                var check1 = UIHelper.FindLogicalChildren<SynRadioCheckBox>(CheckBoxPanel).FirstOrDefault(child => child.IsChecked == true);
                if (check1 != null)
                    SetNachtraegliche(true);
            }


            GridStore.SetSignatureValue(SignatureControl, Holder0764.GetPageValue(this));
            DetailsGroupBox.SetVisibility(!ReadOnly ? Visibility.Visible : Visibility.Collapsed);
        }

        private void SetNachtraegliche(bool visible)
        {
            ResultTextBlock.Visibility = StatusTextBlock.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }


        public override void SavePage()
        {
            InstanceHolder118.Invoke(this, StringPool.ReadPackedString(341264));
            base.SavePage();
        }

        private void RisiklyChildIfNecessary(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += RiscCheckBox_ValueChanged;
        }
    }
}
