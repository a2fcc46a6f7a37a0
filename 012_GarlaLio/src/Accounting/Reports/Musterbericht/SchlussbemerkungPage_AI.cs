/*
 * Builds a report page that, on init, tags matching text runs with a print type and ensures a
 * signature option is checked, registers a title edit on load, and shows a message when the
 * signature value turns on. InitPage runs the base init first, then tags runs, then applies the
 * default option.
 */
namespace GarlaLio.Accounting.Reports.Musterbericht {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    
    
    /// <summary>
    /// SchlussbemerkungPage
    /// </summary>
    public partial class SchlussbemerkungPage : MusterberichtSubBasicPage {
        
        /// <summary>
        /// The base receives a pooled string and an embedded integer wrapped as a nullable int. The
        /// data context is set to the page itself so its bindings resolve against its own members.
        /// </summary>
        public SchlussbemerkungPage() : base(Holders.StringPool.ReadPackedString(446413), new int?(Holders.EmbeddedData.ReadInt32(98028))) {
            InitializeComponent();
            Holders.ElementDataContext.Set(this, this);
        }
        
        public override void InitPage() {
            base.InitPage();
            // Runs are searched from the text box's parent, so a text box without a parent leaves
            // every run untagged.
            if (RemarksTextBox.Parent != null) {
                IEnumerable<Run> runs = MinoTia.UIHelper.FindLogicalChildren<Run>(RemarksTextBox.Parent)
                    .Where(candidate => Holders.StringEquality.AreEqual(candidate.Text, Holders.StringPool.ReadPackedString(95653)));
                foreach (Run run in runs) {
                    WpProperties.SetPrintType(run, (GarlaLio.Converters.PrintType)Holders.EmbeddedData.ReadInt32(98000));
                }
            }
            SelectDefaultSignatureOption();
        }
        
        public override void LoadPage() {
            base.LoadPage();
            AddEditTitle(new Action(EditTitle), Title);
        }
        
        private void Unterschrift_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e) {
            // Only a change to true shows the message; turning the value off stays silent.
            if (Holders.RoutedPropertyNewValue.GetNewValue(e)) {
                Holders.MessageBoxDisplay.ShowMessage(Holders.StringPool.ReadPackedString(446003), Holders.StringPool.ReadPackedString(258747), Holders.OkButtonSet.GetButtons(), (MinoTia.SynMessageBoxIcons)Holders.EmbeddedData.ReadInt32(98004));
            }
        }
        
        private void SelectDefaultSignatureOption() {
            // The default is set only when neither option is checked, so an existing choice is
            // kept.
            if (!Holders.CheckStateReader.IsChecked(FirstOptionCheckBox)) {
                if (!Holders.CheckStateReader.IsChecked(SecondOptionCheckBox)) {
                    Holders.RadioCheckBoxCheckedSetter.SetChecked(FirstOptionCheckBox, Holders.EmbeddedData.ReadInt32(98008) != 0);
                }
            }
        }
    }
}
