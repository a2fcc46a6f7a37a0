using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia.Moveable;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel
{
    /// <summary>
    /// Interaction logic for ErlaeuterungsteilAnlagenPage.xaml
    /// </summary>
    public partial class ErlaeuterungsteilAnlagenPage : WpBasicPage
    {
        private MoveableItemInfoService _MoveableItemInfoService;
        public MoveableItemInfoService MoveableItemInfoService
        {
            // The page's service is created on first access and cached.
            get { return this._MoveableItemInfoService ?? (this._MoveableItemInfoService = new MoveableItemInfoService(this)); }
        }

        public ErlaeuterungsteilAnlagenPage()
        {
            this.InitializeComponent();
            // The service has no initialising phase (it is made for this page), so the MRU list is rebuilt as ready.
            this.ReCreateMRU(true);
            // Keeps colors, heights and status in step whenever moveable item info changes.
            this.MoveableItemInfoService.MoveableItemInfoChanged += this.MoveableItemInfoService_MoveableItemInfoChanged;
        }

        public override void InitPage()
        {
            this.InitVariableControls();
            this.richTextBox.SetSelectionMenuItemRange(Musterbericht.MusterberichtSubBasicPage.VariablesToInsertList);
            this.richTextBox.SelectionMenuItemFunc = this.TbSelectable_SelectionChanged;

            // Sets the sentence blocks from the stored option state before any change handler is
            // attached. Only a checked "Both" box leaves them as they are.
            SetCheckboxes(this.moveableGroupBox);
            foreach (var c in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this.moveableGroupBox))
            {
                c.ValueChanged += this.CheckBoxValueChanged;
            }
        }

        private string TbSelectable_SelectionChanged(RichTextBox s, string strHeaderName)
        {
            return Musterbericht.MusterberichtSubBasicPage.ReplaceVariablesStatic(new GarlaLio.Reports.ReportViewModels.MusterberichtViewModel(WpSingleton.Instance.JahresabschlussForAccounting), s, strHeaderName);
        }

        void CheckBoxValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var cb = sender as SynRadioCheckBox;
            if (cb == null) return;

            // The sender's GroupName must equal the Name of a SynGroupBox on this page, otherwise
            // the change is ignored.
            var grdSentences = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(x => x.Name == cb.GroupName);
            if (grdSentences == null) return;

            var tbsentences = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(grdSentences).ToList();
            var cbasset = UIHelper.FindLogicalChildren<SynRadioCheckBox>(grdSentences).ToList();
            // Only the first checked box in the group is looked at here. Whether it is null
            // decides between clearing all blocks and going by the sender's name.
            var cbboth = cbasset.FirstOrDefault(x => x.IsChecked == true);

            if (cbboth == null)
            {
                foreach (var tb in tbsentences)
                {
                    tb.SetAnyChecked(false);
                }
            }
            else if (cb.Name.Contains("Liabilities", StringComparison.CurrentCultureIgnoreCase))
            {
                foreach (var tb in tbsentences)
                {
                    tb.SetAnyChecked(false);
                }
            }
            else if (cb.Name.Contains("Both", StringComparison.CurrentCultureIgnoreCase))
            {
                foreach (var tb in tbsentences)
                {
                    tb.SetAnyChecked(e.NewValue);
                }
            }
        }

        private static void SetCheckboxes(SynGroupBox grouping)
        {
            // This only ever switches blocks off, never on. With no checked "Both" box every rich
            // text block in the group is cleared.
            var cbboth = UIHelper.FindLogicalChildren<SynRadioCheckBox>(grouping).FirstOrDefault(x => x.IsChecked == true && !string.IsNullOrEmpty(x.Name) && x.Name.Contains("Both", StringComparison.CurrentCultureIgnoreCase));
            if (cbboth == null)
            {
                var tbsentences = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(grouping);
                if (tbsentences != null)
                {
                    foreach (var tb in tbsentences)
                    {
                        tb.SetAnyChecked(false);
                    }
                }
            }
        }
        void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.SetControlColorsAndHeights();
            this.StatusChanged();
        }

        void MoveableItemInfoService_MoveableItemInfoChanged(object sender, EventArgs e)
        {
            this.SetControlColorsAndHeights();
            this.StatusChanged();
        }

        public override void PrePrint()
        {
            // A section with any checked option is marked Printable, every other one Nonprintable.
            foreach (var sgb in UIHelper.FindLogicalChildren<SynGroupBox>(this))
            {
                if (sgb != null)
                {
                    if (UIHelper.FindLogicalChildren<SynRadioCheckBox>(sgb).Any(x => x.IsChecked == true))
                    {
                        WpProperties.SetPrintType(sgb, PrintType.Printable);
                        continue;
                    }
                }

                WpProperties.SetPrintType(sgb, PrintType.Nonprintable);
            }

            // Runs after the loop, so this section's mark depends on radioCheckBox alone and
            // overrides any mark the loop gave it.
            if (this.radioCheckBox.IsChecked == true)
            {
                WpProperties.SetPrintType(this.moveableGroupBox, PrintType.Printable);
            }
            else
            {
                WpProperties.SetPrintType(this.moveableGroupBox, PrintType.Nonprintable);
            }

            // Base printing runs after all print marks are set.
            base.PrePrint();
        }
    }
}

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilAnlagenPage
    {
        /// <summary>
        /// Rebuilds the most-recently-used list of another page framework; this product keeps no
        /// such list for the page, so there is nothing to rebuild.
        /// </summary>
        private void ReCreateMRU(bool ready)
        {
        }

        /// <summary>
        /// The variable controls are the rich text box's variables, which InitPage sets right after
        /// this call (SetSelectionMenuItemRange, SelectionMenuItemFunc); nothing else to set up.
        /// </summary>
        private void InitVariableControls()
        {
        }

        /// <summary>
        /// No colour or height rule is known for this page's boxes (the Erlaeuterungsteil base page's
        /// handler of the same event does nothing either).
        /// </summary>
        private void SetControlColorsAndHeights()
        {
        }

        /// <summary>No status is kept for this page beyond its stored values; nothing to update.</summary>
        private void StatusChanged()
        {
        }
    }

    internal static class ErlaeuterungsteilSentenceBlocks
    {
        /// <summary>
        /// Switches a sentence block on or off with the options of its group, as the
        /// Abkuerzungsverzeichnis page does with the same radio logic (IsEnabled).
        /// </summary>
        internal static void SetAnyChecked(this SynRichTextBoxResetable rtb, bool anyChecked)
        {
            rtb.IsEnabled = anyChecked;
        }
    }
}
