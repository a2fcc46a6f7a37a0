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
            // The service is taken from MainWindow on first access and cached, so later
            // replacement there is not seen.
            get { return this._MoveableItemInfoService ?? (this._MoveableItemInfoService = MainWindow.MoveableItemInfoService); }
        }

        public ErlaeuterungsteilAnlagenPage()
        {
            this.InitializeComponent();
            // The MRU list is rebuilt as ready only when the service has finished initializing.
            this.ReCreateMRU(this.MoveableItemInfoService.Initializing == false);
            // Keeps colors, heights and status in step whenever moveable item info changes.
            this.MoveableItemInfoService.MoveableItemInfoChanged += this.MoveableItemInfoService_MoveableItemInfoChanged;
        }

        public override void InitPage()
        {
            this.InitVariableControls();
            this.richTextBox.SetSelectionMenuItemRange(ErlaeuterungsteilBasicPage.variablesToInsert);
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
            return Substitute(MainWindow.CurrentDocument,
              s,
              strHeaderName);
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
                    tb.SetAnyChecked(true);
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

        public void ReNumberAttachments()
        {
            // Numbers only sections with a checked option, in the order of the region's children.
            // For example, sections checked, unchecked, checked get 1, empty, 2.
            int intAttachmentNumber = 0;

            foreach (var sgb in this.moveableRegion.Children.OfType<SynMoveableGroupBox>())
            {
                var anyChecked = UIHelper.FindLogicalChildren<SynRadioCheckBox>(sgb).Any(x => x.IsChecked == true);
                if (anyChecked)
                {
                    intAttachmentNumber += 1;
                    sgb?.SetValue(EFLetter.AttachmentNrPropertyKey, intAttachmentNumber);
                }
                else
                {
                    sgb?.SetValue(EFLetter.AttachmentNrPropertyKey, string.Empty);
                }
            }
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
                        PrintHelper.SetPrintType(sgb, PrintType.Printable);
                        continue;
                    }
                }

                PrintHelper.SetPrintType(sgb, PrintType.Nonprintable);
            }

            // Runs after the loop, so this section's mark depends on radioCheckBox alone and
            // overrides any mark the loop gave it.
            if (this.radioCheckBox.IsChecked == true)
            {
                PrintHelper.SetPrintType(this.moveableGroupBox, PrintType.Printable);
            }
            else
            {
                PrintHelper.SetPrintType(this.moveableGroupBox, PrintType.Nonprintable);
            }

            // Base printing runs after all print marks are set.
            base.PrePrint();
        }
    }
}
