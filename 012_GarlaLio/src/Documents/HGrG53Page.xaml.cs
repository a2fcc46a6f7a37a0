using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Converters;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für HGrG53Page.xaml
    /// </summary>
    public partial class HGrG53Page : WpBasicPage
    {
        public HGrG53Page() : base()
        {
            InitializeComponent();
        }

        #region Overrides

        protected override bool HasAttachmentBox => GlobalsXyz.Instance.globalUserRights.TryGetValue("HGRG53_SC_ANHAENGE", out string attach) && attach == "1" ? true : false;

        public override void InitPage()
        {
            TemplateHelper.InitTemplate(this);
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(c =>
            {
                c.ValueChanged += RadioCheckBox_ValueChanged;
            });
            CheckAndSetReadOnly();
        }

        public override void RefreshResult()
        {
            RefreshPage();
            TemplateHelper.RefreshTemplate(this);

        }

        private void RadioCheckBox_ValueChanged(Object sender, RoutedEventArgs e)
        {
            RefreshPage();
        }

        /// <summary>
        /// Rebuilds the signature state from scratch on every call, so messages from an earlier
        /// check never linger. A message is added when the reviewer has not rated the item, or
        /// chose no or other without writing a justification.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            SignatureField.Init();
            if (!TemplateHelper.IsReadOnly(this))
                SignatureField.SetMessage(Helpers.WpDocumentSignature.MessageHelper.GetBasicInfoMessage());

            // The rating and justification checks run only while ApprovalGroup is hidden, which
            // RefreshPage sets only for read-only pages.
            if (ApprovalGroup.IsVisible == false)
            {
                if (OptionYes.IsChecked == false && OptionNo.IsChecked == false && OptionOther.IsChecked == false)
                    SignatureField.SetMessage("!Der Prüfer muss die Arbeitsstelle bewerten.".Translate());
            }


            if (OptionOther.IsChecked == true || OptionNo.IsChecked == true)
            {
                if (ApprovalGroup.IsVisible == false && JustificationEditor.IsReadOnly == false)
                    SignatureField.SetMessage("!Der Prüfer muss eine Begründung schreiben.".Translate());
            }



            return TemplateHelper.FinishTemplate(this, SignatureField, CommentAll.ReadIntValue("NEED_SIGNATURE") == 1);
        }

        private void SetControlVisibilitys()
        {
            OptionsGrid.Visibility = Visibility.Collapsed;
            ResultPanel.Visibility = Visibility.Visible;
            ApprovalGroup.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Order matters: visibilities are reset to the editable layout first, then narrowed for
        /// read-only, and only then is the signature re-initialised from CheckCanBeFinished.
        /// </summary>
        private void RefreshPage()
        {
            SetControlVisibilitys();
            ConfigureRichText();
            if (TemplateHelper.IsReadOnly(this))
            {
                ResultPanel.Visibility = Visibility.Collapsed;
                ApprovalGroup.Visibility = Visibility.Collapsed;
                // In read-only mode the print box is shown only for no or other, the answers that
                // carry a justification.
                if (OptionNo.IsChecked == true || OptionOther.IsChecked == true)
                    OptionsGrid.Visibility = Visibility.Visible;
            }

            SignatureField.Init(CheckCanBeFinished());
        }

        /// <summary>
        /// PrintBox is printed only when the justification editor is read-only.
        /// </summary>
        private void ConfigureRichText()
        {
            if (JustificationEditor.IsReadOnly)
            {
                PrintBox.SetPrintType(PrintType.Print);
            }
            else
            {
                PrintBox.SetPrintType(PrintType.NoPrint);
            }
        }

        /// <summary>
        /// Print settings are reapplied before printing in case the editor's read-only state has
        /// changed since the last refresh.
        /// </summary>
        public override void PrintPage()
        {
            ConfigureRichText();
            PrintPageHelper.PrintPage(this);
        }
        #endregion

        #region Events
        /// <summary>
        /// Re-checks completeness on each key release so the signature messages follow the
        /// justification text as it is typed.
        /// </summary>
        private void srtbBegruendung_KeyUp(object sender, KeyEventArgs e)
        {
            CheckCanBeFinished();
        }
        #endregion
    }
}
