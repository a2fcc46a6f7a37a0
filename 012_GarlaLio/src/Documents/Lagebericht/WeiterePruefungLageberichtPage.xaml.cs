/*
 * Code-behind for a WPF page that shows further checks for a Lagebericht document and decides
 * whether its signature can be given. InitPage subscribes every SynRadioCheckBox on the page so
 * that any change recalculates the result area. RefreshResult re-evaluates control visibility,
 * then shows or collapses the prefixed panels according to the parent LageberichtMainPage's
 * visibleDependencyGroups flags, rebuilding their numbered result texts. UpdateResultValue and the
 * key-up handler keep DocumentSignature.IsEnabled in step with the control values, and
 * CheckCanBeFinished records missing input as open tasks on that signature.
 */
using MinoTia;
using System.Linq;
using System.Windows;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using System.Windows.Documents;
using System.Windows.Input;

namespace GarlaLio.Documents.Lagebericht
{
    public partial class WeiterePruefungLageberichtPage : WpBasicPage
    {
        #region Constructors

        public WeiterePruefungLageberichtPage()
        {
            InitializeComponent();
            this.SetDesignFromResource();
        }

        #endregion Constructors

        #region Init and Refresh

        public override void InitPage()
        {
            // In edit mode the header gets text 30102, which CheckingResultDocument also uses as
            // its heading in that mode.
            if (EditModus)
            {
                HeaderTextBlock.Text = TextR.GetText(30102);
            }

            InitPageHelper.InitLanguage(this);
            // Each radio check box gets the same handler, so a change to any of them recalculates
            // result visibility and the signature state.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(Pruefung_AddObserver);

            ControlVisibleHandler.EvaluateControlVisibilityAndValues(this);
        }

        public override void RefreshResult()
        {
            ControlVisibleHandler.EvaluateControlVisibilityAndValues(this);


            // Control visibility is evaluated first, then the dependent panels are updated, and
            // finally the result area and signature are set from the resulting state.
            UpdatePruefungWithoutMultipleFS();
            UpdateResultValue();
        }

        #endregion Init and Refresh

        #region Private methods

        private void UpdatePruefungWithoutMultipleFS()
        {
            LageberichtMainPage mp = ParentPage as LageberichtMainPage;

            if (mp != null)
            {
                // Only StackPanels whose names start with the prefix are handled, and each panel's
                // name serves as the key into the parent's dependency flags.
                IEnumerable<StackPanel> panels = UIHelper.FindLogicalChildren<StackPanel>(this).Where(x => x.Name.StartsWith(LBSB.prefixPrüfungWithoutMultipleFsData));
                foreach (var panel in panels)
                {
                    var prop = panel.Name;
                    // A panel with an empty name or no entry in the dictionary falls through to
                    // the Collapsed assignment below.
                    if (!string.IsNullOrEmpty(prop) && mp.visibleDependencyGroups.TryGetValue(prop, out bool[] flags))
                    {
                        panel.Visibility = Visibility.Visible;
                        // A flag array of any other length leaves the panel visible but keeps its
                        // existing text unchanged.
                        if (flags.Length != 3)
                        {
                            continue;
                        }
                        // The group box is matched to the panel by name, ignoring case.
                        var dummyGroup = UIHelper.FindLogicalChildren<SynGroupBox>(panel).FirstOrDefault(x => string.Equals(prop, x.Name, StringComparison.OrdinalIgnoreCase));
                        if (dummyGroup is null)
                        {
                            continue;
                        }
                        var doc = UIHelper.FindLogicalChildren<RichTextBox>(dummyGroup).FirstOrDefault();
                        if (doc is null)
                        {
                            continue;
                        }
                        // For example, the flags {true, false, true} produce a list with texts
                        // 30329 and 30332, numbered 1 and 2.
                        doc.Document = CheckingResultDocument(flags[0], flags[1], flags[2]);
                        continue;
                    }
                    panel.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Builds a heading chosen by EditModus, then a decimal list with one item per true flag.
        /// When all flags are false, only the heading and an empty list remain.
        /// </summary>
        private FlowDocument CheckingResultDocument(bool b1, bool b2, bool b3)
        {
            FlowDocument doc = new FlowDocument();
            if (EditModus)
            {
                doc.Blocks.Add(new Paragraph(new Run(TextR.GetText(30102))));
            }
            else
            {
                doc.Blocks.Add(new Paragraph(new Run(TextR.GetText(30324))));
            }
            List numberList = new List();
            numberList.MarkerStyle = TextMarkerStyle.Decimal;
            numberList.Margin = new Thickness(5);
            if (b1)
            {
                numberList.ListItems.Add(new ListItem(new Paragraph(new Run(TextR.GetText(30329)))));
            }
            if (b2)
            {
                numberList.ListItems.Add(new ListItem(new Paragraph(new Run(TextR.GetText(30330)))));
            }
            if (b3)
            {
                numberList.ListItems.Add(new ListItem(new Paragraph(new Run(TextR.GetText(30332)))));
            }
            doc.Blocks.Add(numberList);
            return doc;
        }

        public override bool CheckCanBeFinished()
        {
            // Clearing first stops tasks from earlier calls from piling up.
            DocumentSignature.ClearOpenTasks();

            if (!IsEnabled)
            {
                DocumentSignature.AddOpenTask(Texte.INVALID_INPUT);
            }

            // With LbOption 0, at least one of the three check boxes must be checked.
            if (LbOption == 0)
            {
                if (!FirstRadioCheckBox.IsChecked && !SecondRadioCheckBox.IsChecked)
                {
                    if (!ThirdRadioCheckBox.IsChecked)
                    {
                        DocumentSignature.AddOpenTask(Res.ErrorResultStatement);
                    }
                }
            }

            // Choosing the third option also requires a reason that is not just whitespace.
            if (LbOption == 0 && ThirdRadioCheckBox.IsChecked)
            {
                if (String.IsNullOrWhiteSpace(ResultReasonTextBox.Text))
                {
                    DocumentSignature.AddOpenTask(Res.MsgFehlendeAngaben);
                }
            }
            // The gaps stay as the signature's open tasks; the page can be finished only without
            // any (whether LbOption is 0 or not).
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, DocumentSignature, LbOption != 0);
        }

        #endregion Private methods

        #region EventHandler

        private void PruefungLageberichRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateResultValue();
        }

        private void InitBesonderheitenGeprueft()
        {
            // Hidden keeps the layout space reserved, unlike Collapsed.
            ResultGroupBox.Visibility = Visibility.Hidden;
            DummyResult.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hides both result areas first, so they stay hidden unless the page is enabled on this
        /// pass.
        /// </summary>
        private void UpdateResultValue()
        {
            InitBesonderheitenGeprueft();
            if (IsEnabled)
            {
                ResultGroupBox.Visibility = Visibility.Visible;
                DummyResult.Visibility = Visibility.Visible;
            }

            // The signature can be used only while EvaluateControlValue reports the page's values
            // as complete.
            DocumentSignature.IsEnabled = ControlVisibleHandler.EvaluateControlValue(this);
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-evaluated on every key release, so typing a reason can enable the signature
            // without any check box change.
            DocumentSignature.IsEnabled = ControlVisibleHandler.EvaluateControlValue(this);
        }

        private void Pruefung_AddObserver(SynRadioCheckBox checkBox)
        {
            checkBox.ValueChanged += PruefungLageberichRCB_ValueChanged;
        }

        #endregion EventHandler
    }
}
