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
            SingletonHolder1033.Initialize(this);

            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(RisiklyChildIfNecessary);

            TokenHolder.Activate(this);

            SingletonHolder0923.Invoke(ContentGrid, SingletonHolder57.Invoke(this));
        }

        public override void RefreshResult()
        {
            Holder011.Invoke(this);
            cbPrueferEinverstanden_Changed();
            TokenHolder.Deactivate(this);
        }

        private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            Holder011.Invoke(this);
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
            SingletonHolder1236.Invoke(this, visible, ResultTextBlock, StatusTextBlock);
        }


        public override void SavePage()
        {
            InstanceHolder118.Invoke(this, StringPool.ReadPackedString(341264));
            TreeNavigator.Invoke(this);
        }

        private void RisiklyChildIfNecessary(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += RiscCheckBox_ValueChanged;
        }
    }
}
