using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;

namespace GarlaLio.Documents.Lagebericht
{
    /// <summary>
    /// Interaction logic for GesamtPruefungLageberichtPage.xaml
    /// </summary>
    public partial class GesamtPruefungLageberichtPage : WpBasicPage
    {
        public GesamtPruefungLageberichtPage()
        {
            InitializeComponent();

            Holders.InstanceHolder11812.ApplyConfiguration(Holders.CounterToken.GetPageHost(this), Holders.InstanceHolder1353.Create(this));
        }

        public override void InitPage()
        {
            if (Holders.SingletonHolder493.Check(Holders.Holder0103.GetCurrentContext()))
            {
                Holders.TextBlockText.Set(HeaderTextBlock, Holders.StringPool.ReadPackedString(320904));
                ResultOptionOne.Caption = Holders.StringPool.ReadPackedString(320991);
                ResultOptionThree.Caption = Holders.StringPool.ReadPackedString(321030);
            }
            base.InitPage();
            // Every SynRadioCheckBox on the page re-runs ShowHideControls on change, keeping
            // visibility and the signature value in step with the selection.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach((cb) => Holders.Nave.AddValueChangedHandler(cb, new RoutedPropertyChangedEventHandler<bool>(PruefungLageberichRCB_ValueChanged)));
            Holders.TokenHolder.Activate(this);
        }

        public override void RefreshResult()
        {
            ShowHideControls();
            Holders.TokenHolder.Deactivate(this);
        }

        /// <summary>
        /// Each check below only sets an error on SignatureControl; none returns early, so a later
        /// failing check overwrites the message of an earlier one and the last failing check's text
        /// is what the user sees.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            Holders.InstanceHolder0955.ResetSignature(SignatureControl);
            if (!Holders.NotificationPump.IsDocumentEditable(this))
            {
                Holders.TooltipBinder.SetError(SignatureControl, Holders.AuthTokens.GetMissingSignatureText());
            }
            // The result checks run only while ResultGroupBox is visible, so a page showing
            // DummyResultPanel instead can finish without a chosen result.
            if (Holders.ServiceHolder110.Flag(ResultGroupBox) == Visibility.Visible)
                if (!Holders.StaticHolder0014.IsChecked(ResultOptionOne) &&
                    !Holders.StaticHolder0014.IsChecked(ResultOptionTwo) &&
                    !Holders.StaticHolder0014.IsChecked(ResultOptionThree))
                    Holders.TooltipBinder.SetError(SignatureControl, Holders.StringPool.ReadPackedString(171717));
            // The reason must sit in the field matching the chosen result: option three with text
            // in ReasonTextBoxTwo, or option two with text in ReasonTextBoxOne, counts as a
            // mismatch. Option one is not checked here.
            if (Holders.ServiceHolder110.Flag(ResultGroupBox) == Visibility.Visible)
                if ((Holders.StaticHolder0014.IsChecked(ResultOptionThree) && Holders.InstanceHolder13112.HasText(ReasonTextBoxTwo)) ||
            (Holders.StaticHolder0014.IsChecked(ResultOptionTwo) && Holders.InstanceHolder13112.HasText(ReasonTextBoxOne)))
                    Holders.TooltipBinder.SetError(SignatureControl, Holders.StringPool.ReadPackedString(171093));
            return Holders.InstanceHolder0779.ValidateSignedPage(this, SignatureControl, Holders.EmbeddedData.ReadInt32(73856) != 0);
        }

        private void PruefungLageberichRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            ShowHideControls();
        }

        private void SetDefaultVisibility()
        {
            Holders.PairHolder029.SetVisibility(ResultGroupBox, (Visibility)Holders.EmbeddedData.ReadInt32(73860));
            Holders.PairHolder029.SetVisibility(DummyResultPanel, (Visibility)Holders.EmbeddedData.ReadInt32(73864));
        }

        /// <summary>
        /// Visibility is reset to the defaults first, so an editable page gets the alternate values
        /// and a non-editable one always falls back, whatever was shown before.
        /// </summary>
        private void ShowHideControls()
        {
            SetDefaultVisibility();
            if (Holders.NotificationPump.IsDocumentEditable(this))
            {
                Holders.PairHolder029.SetVisibility(ResultGroupBox, (Visibility)Holders.EmbeddedData.ReadInt32(73868));
                Holders.PairHolder029.SetVisibility(DummyResultPanel, (Visibility)Holders.EmbeddedData.ReadInt32(73872));
            }
            Holders.GridStore.SetSignatureValue(SignatureControl, Holders.Holder0764.GetPageValue(this));
        }

        /// <summary>
        /// Called for its effect on the page value; the return value is discarded.
        /// </summary>
        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            Holders.Holder0764.GetPageValue(this);
        }
    }
}
