/*
 * Shows three result values read from the document, lets the user react through radio check boxes,
 * and decides whether the document may be finished. InitPage hooks the radio check boxes so that a
 * change reruns the final check. RefreshResult reloads the values and hint texts, reruns the check
 * and updates which hint fields are shown. CheckCanBeFinished rebuilds the signature's open tasks
 * from the three displayed values, so those values must have been filled by a refresh first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;
using System.Windows.Documents.DocumentStructures;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Interaction logic for InhRisikoErgebnis.xaml
    /// </summary>
    public partial class InhRisikoErgebnisPage : WpGesamtUBasicPage
    {

        public InhRisikoErgebnisPage()
        {
            InitializeComponent();
        }
        protected override bool HasAttachmentBox
        {
            get { return true; }
        }
        public override void InitPage()
        {
            base.InitPage();
            // Only the SynRadioCheckBox controls present in the logical tree at this moment are
            // subscribed; boxes added later are not hooked.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList()
                .ForEach(rb => rb.ValueChanged += RadioCheckBox_ValueChanged);
            InitHideIfModeControls();
        }
        private void RadioCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            FinalCheck(this);
        }
        public override bool CheckCanBeFinished()
        {
            var sigSettings = GetDocumentSignature();
            // Open tasks are cleared first so each check starts from an empty list and tasks from
            // an earlier check do not linger.
            sigSettings.ClearOpenTasks();
            // All three texts must equal the OK key exactly; any mismatch, including an empty
            // text, adds one open task in place of the local signature result.
            if (FirstValueText.Text != DocKeyConstManager.RisikoErgebnisOk
                || SecondValueText.Text != DocKeyConstManager.RisikoErgebnisOk
                || ThirdValueText.Text != DocKeyConstManager.RisikoErgebnisOk)
            {
                sigSettings.AddOpenTask(DocKeyConstManager.RisikoErgebnisNOkText);
            }
            else
            {
                SetLocalSignatureResult(sigSettings);
            }
            return CheckCanBeFinished(sigSettings, true);
        }

        public override void RefreshResult()
        {
            RefreshOverallResult();
            SetHintTexts(DocKeyConstManager.InhRisikoHinweis, WarningText, StatusText);
            // The values are loaded before FinalCheck runs, so the check sees the current texts
            // rather than stale ones.
            FinalCheck(this);
            var hei = getHeight();
            // The result grid is disabled whenever the page is not editable.
            ResultGrid.IsEnabled = IsEditable;
            InitHideIfModeControls();
        }

        private void RefreshOverallResult()
        {
            FirstValueText.Text = GetDocKeyString(DocKeyConstManager.HKGesamt);
            SecondValueText.Text = GetDocKeyString(DocKeyConstManager.HKPruefer);
            ThirdValueText.Text = GetDocKeyString(DocKeyConstManager.HKBemerkung);
        }

        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            double hei = getHeight();
        }

        /// <summary>
        /// Both hint texts are hidden first and become visible only when ConsentDeclinedBox is
        /// checked and some box in OptionsPanel is checked. The height then follows that box's
        /// mapped result; a result matching none of the four keys keeps the small height.
        /// </summary>
        private double getHeight()
        {
            double hei = PreferenceConst.RowHeightKapitalGesellschafterSMALL;
            SetHqPruefer(false);
            if (this.ConsentDeclinedBox.IsChecked)
            {
                var vis = UIHelper.FindLogicalChildren<SynRadioCheckBox>(OptionsPanel)
                    .FirstOrDefault(r => r.IsChecked == true);
                if (vis != null)
                {
                    SetHqPruefer(true);
                    string prue = getPrueferResultForCheckResult(vis);
                    if (prue == DocKeyConstManager.HaftKapitalPruefer_AnmerkungI24007)
                    {
                        hei = PreferenceConst.RowHeightKapitalGesellschafterSMALL;
                    }
                    else if (prue == DocKeyConstManager.HaftKapitalPruefer_KeineAnmerkung)
                    {
                        hei = PreferenceConst.RowHeightKapitalGesellschafterNORMAL;
                    }
                    else if (prue == DocKeyConstManager.HaftKapitalPruefer_AnmerkungI24336)
                    {
                        hei = PreferenceConst.RowHeightKapitalGesellschafterSMALL;
                    }
                    else if (prue == DocKeyConstManager.HaftKapitalPruefer_AnmerkungI24339)
                    {
                        hei = PreferenceConst.RowHeightKapitalGesellschafterBIG;
                    }
                }
                else
                {
                    // TryParse writes 0 on failure, so the small height is assigned again; a
                    // status text of "30" yields 30, while "abc" yields the small height.
                    if (!double.TryParse(StatusText.Text, out hei))
                        hei = PreferenceConst.RowHeightKapitalGesellschafterSMALL;
                }
            }
            else
            {
                if (!double.TryParse(StatusText.Text, out hei))
                    hei = PreferenceConst.RowHeightKapitalGesellschafterSMALL;
            }
            return hei;
        }

        /// <summary>
        /// Collapsed rather than Hidden, so the hidden texts take no layout space.
        /// </summary>
        private void SetHqPruefer(bool visible)
        {
            Visibility vis = visible ? Visibility.Visible : Visibility.Collapsed;
            WarningText.Visibility = vis;
            StatusText.Visibility = vis;

        }
    }
}
