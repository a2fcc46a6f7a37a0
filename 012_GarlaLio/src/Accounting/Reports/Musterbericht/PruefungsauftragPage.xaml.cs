using MinoTia;
using MinoTia.Moveable;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaction logic for PruefungsauftragPage.xaml
    /// </summary>
    public partial class PruefungsauftragPage : MusterberichtSubBasicPage, IComponentConnector
    {
        public PruefungsauftragPage()
            : base("Export Pünktlichkeitsbescheinigung", 1)
        {
            // required to initiate before components
            this.DataContext = this;

            InitializeComponent();

            #region default values

            var mandant = WpSingleton.Instance.CurrentMandant;
            // Either flag alone hides the fourth group box; it stays visible only when neither is
            // true.
            if (mandant.Berufsbild_Auftragsbestaetigung == true || mandant.Berufssitz_Auftragsbestaetigung == true)
                FourthGroupBox.Visibility = Visibility.Collapsed;

            #endregion
        }

        public override void InitPage()
		{
            loadLicensedControlVisibility();

            loadPruefungsart(ErlteilGroupBox, "SONDERAUFTRAG_ERTEIL_NEU_TITLE", sonderauftragErlteil_PreviewMouseDown);
            loadPruefungsart(ClickableGroupBox, "PLANRECHNUNG_BEHOERDE_NACHTRAG_TITLE", this.border_PreviewMouseDown);

            checkTextArea2AndText3Sections();
        }

        private void checkTextArea2AndText3Sections()
        {
            // With no document there are no blocks to choose between, so nothing is removed.
            if(this.FirstRichTextBox.Document != null)
            {
                // The fee text is dropped only when the second radio box is checked and the page
                // is the supplement; in every other case the receipt text is dropped.
                bool beh = SecondRadioCheckBox.IsChecked == true && IsPlanrechnungBehoerdeNachtrag;

                var text1Element = this.FirstRichTextBox.Document.Blocks.FirstOrDefault(x => x.GetFieldValue<string>() == BausummenFieldTypes.PRUEFUNGSAUFTRAG_BSE_KREDIT_PROZENT_PRUEFUNGSKOSTEN);
                var text2Element = this.FirstRichTextBox.Document.Blocks.FirstOrDefault(x => x.GetFieldValue<string>() == BausummenFieldTypes.PRUEFUNGSAUFTRAG_BSE_KREDIT_PROZENT_EMPFANGSBESTAETIGUNG);

                if(text1Element != null && text2Element != null)
                {
                    // Only when both texts are present is one removed, so at most one of them ever
                    // stays; once one is gone, later calls change nothing.
                    if (beh)
                        this.FirstRichTextBox.Document.Blocks.Remove(text1Element);
                    else
                        this.FirstRichTextBox.Document.Blocks.Remove(text2Element);
                }
            }
        }

        private void sonderauftragErlteil_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview event handled stops the mouse-down from reaching the group box,
            // so a click only shows the message.
            e.Handled = true;

            SynMessageBox.Show("ANPASSEN_EDITOR", "Anpassung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
        }

        private void border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            SynMessageBox.Show("ANPASSEN_EDITOR", "PLANRECHNUNG_BEHOERDE_TITLE", SynMessageBoxButtons.OK, SynMessageBoxIcons.Information);
        }

        private void FirstRichTextBox_textSaved(object sender, byte[] value)
        {
            // A saved document can bring both texts back, so the choice between them is made again
            // after every save.
            checkTextArea2AndText3Sections();
        }

        public override void LoadPage()
		{
            // Background priority queues the title edit behind pending layout and render work, so
            // it runs after LoadBsEditor has returned.
            Dispatcher.BeginInvoke(new Action(EditTitle), System.Windows.Threading.DispatcherPriority.Background);

            LoadBsEditor();
        }

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// Whether the report is the supplement to a plan calculation for an authority, a report type
        /// of another product; nothing in this product sets it.
        /// </summary>
        private bool IsPlanrechnungBehoerdeNachtrag { get; set; }

        /// <summary>
        /// No code of this product names the controls of this page that a licence module shows, so
        /// this step changes no visibility.
        /// </summary>
        private void loadLicensedControlVisibility()
        {
        }

        /// <summary>
        /// The group box takes the handler that keeps it from being changed, with the text as its
        /// tool tip (MakeMoveableElementResetable).
        /// </summary>
        private void loadPruefungsart(SynMoveableGroupBox groupBox, string text, MouseButtonEventHandler previewMouseDown)
        {
            MakeMoveableElementResetable(groupBox, text, previewMouseDown);
        }

        /// <summary>
        /// The construction sum editor belongs to another product; this page has none.
        /// </summary>
        private void LoadBsEditor()
        {
        }

        #endregion
    }

    /// <summary>
    /// The field marks the construction sum texts carry in their blocks' Tag.
    /// </summary>
    internal static class BausummenFieldTypes
    {
        public const string PRUEFUNGSAUFTRAG_BSE_KREDIT_PROZENT_PRUEFUNGSKOSTEN = "PRUEFUNGSAUFTRAG_BSE_KREDIT_PROZENT_PRUEFUNGSKOSTEN";
        public const string PRUEFUNGSAUFTRAG_BSE_KREDIT_PROZENT_EMPFANGSBESTAETIGUNG = "PRUEFUNGSAUFTRAG_BSE_KREDIT_PROZENT_EMPFANGSBESTAETIGUNG";
    }
}
