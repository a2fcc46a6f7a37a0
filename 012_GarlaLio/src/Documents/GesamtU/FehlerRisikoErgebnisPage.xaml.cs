/*
 * Shows a combined error-risk value, lets an exception option replace it with a fixed value, and
 * stores the resulting risk-class text on CurrentJahresabschluss. InitPage wires every radio
 * checkbox to page-state refreshes and then runs RefreshResult. RefreshResult fills the block
 * texts, recalculates the display, and sets which result elements are enabled. CheckCanBeFinished
 * uses the block texts to decide between an open task and a usage note. SavePage reads the
 * previous risk class before overwriting it, so the old and new categories can be compared
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;

namespace GarlaLio.Documents.GesamtU
{
    public partial class FehlerRisikoErgebnisPage : WpGesamtUBasicPage
    {
        public FehlerRisikoErgebnisPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This page shows no attachment box.
        /// </summary>
        protected override bool HasAttachmentBox => false;

        public override void InitPage()
        {
            base.InitPage();

            // Subscribes once to every SynRadioCheckBox in the logical tree, so each option change
            // refreshes the page state.
            var alleRadioCheckBoxes = UIHelper.FindLogicalChildren<MinoTia.SynRadioCheckBox>(this).ToList();
            alleRadioCheckBoxes.ForEach(rcb => rcb.ValueChanged += RadioCheckBox_ValueChanged);

            this.RefreshResult();
        }


        private void RadioCheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.RefreshPageState(this);
        }


        private void RefreshFehlerrisikoAnzeige()
        {
            string sentenceStart = "Das Fehlerrisiko beträgt (3.4.13.9) ";
            // Uses an exact string match, so a TextBlock whose text differs even by whitespace is
            // not counted.
            var seltFehlerLodNumTextBlocks = UIHelper.FindLogicalChildren<TextBlock>(this)
                .Where(textBlock => string.Equals(textBlock.Text, sentenceStart));


            double fehlerrisiko = 0;

            int seltFehlerLodNumTextBlocksCount = 0;
            if (seltFehlerLodNumTextBlocks != null)
            {
                seltFehlerLodNumTextBlocksCount = seltFehlerLodNumTextBlocks.Count();
            }

            // The product is formed only when exactly two matching blocks exist, first times
            // second (0.5 and 0.2 give 0.1). Any other count leaves the risk at 0.
            if (seltFehlerLodNumTextBlocksCount == 2)
            {
                var fehlerMaterial = seltFehlerLodNumTextBlocks.ToArray()[0].Text.GetTextBoxDoubleValue();
                var fehlerPersonal = seltFehlerLodNumTextBlocks.ToArray()[1].Text.GetTextBoxDoubleValue();

                fehlerrisiko = fehlerMaterial * fehlerPersonal;
            }


            // A zero risk shows the negligible-risk wording instead of a number. The label is
            // still decoded from 0.
            if (fehlerrisiko == 0)
            {
                RiskValueTextBlock.Text = "vernachlässigbares Fehlerrisiko";
                ResultLabelTextBlock.Text = this.DecodeZahlRischAnteil(fehlerrisiko);
                return;
            }

            // "N2" uses the current culture, so 1234.5 shows as 1,234.50 under en-US.
            RiskValueTextBlock.Text = fehlerrisiko.ToString("N2");
            ResultLabelTextBlock.Text = this.DecodeZahlRischAnteil(fehlerrisiko);
        }


        public override void RefreshResult()
        {
            RefreshBlockInformation();
            RefreshFehlerrisikoAnzeige();
            this.RefreshPageState(this);
            // The return value is discarded here. The call runs only to enable or disable the
            // result text blocks before ResultGrid is gated.
            DeterminTrueRiskValues();
            ResultGrid.IsEnabled = this.NeedRischikohohEinschaetzung();

            this.FillUsedZeitBox();
        }


        public override bool CheckCanBeFinished()
        {
            var wpDocumentSignature = GetDocumentSignature();
            System.Diagnostics.Debug.Assert(wpDocumentSignature != null);
            // Any text in either block list means open blocks remain, so the document gets an open
            // task instead of the usage note.
            if (FirstValueTextBlock.Text != "" || SecondValueTextBlock.Text != "")
            {
                wpDocumentSignature.AddOpenTask("Das Fehlerrisiko ist so nicht akzeptiert und muss neu bestimmt werden");
            }
            else
            {

                SetGebrauchsVermerk(wpDocumentSignature);
            }


            return base.CheckCanBeFinished(wpDocumentSignature, false);
        }




        public override void SavePage()
        {
            string fehlerrisikoText;
            // The previous class text and quota are read before the save overwrites
            // FehlerRisikoKlasseGesamtU. The later category comparison needs the old value.
            string attributText = WpSingleton.Instance.CurrentJahresabschluss.FehlerRisikoKlasseGesamtU;
            double? failQuote = WpSingleton.Instance.CurrentJahresabschluss.FehlerRisikoGesamtU;

            WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                SaveKontrollDatum(db, WpSingleton.Instance.CurrentJahresabschluss);


                if (string.IsNullOrEmpty(attributText))
                {
                    attributText = string.Empty;
                }

                var doppelWertL = this.DeterminTrueRiskValues();
                fehlerrisikoText = this.DecodeZahlRischAnteil(doppelWertL);

                // The decoder's no-blocks error text is stored as an empty string rather than as a
                // class.
                if (string.Equals(fehlerrisikoText, "<Fehler: Keine FehlerRisikoBloecke gefunden>"))
                {
                    fehlerrisikoText = string.Empty;
                }

                WpSingleton.Instance.CurrentJahresabschluss.FehlerRisikoKlasseGesamtU = fehlerrisikoText;

                db.SaveChanges();
            }
            finally
            {
                // The finally block disposes the database context even when saving throws.
                if (db != null)
                {
                    db.Dispose();
                }
            }

            base.SavePage();
            RaiseResultChangedEvent();


            // string.Equals also returns true when both categories are null. For example, two
            // texts with neither marker still lead to the question when a quota exists.
            if (string.Equals(GetFehlerrisikoKategorie(attributText), GetFehlerrisikoKategorie(fehlerrisikoText)))
            {
                if (failQuote.HasValue)
                {
                    var message = "Wollen Sie den \"Attestierter Fehlerrisikoanteil\"-Wert übernehmen?";
                    char separator = '\n';

                    SynMessageBox.Show(message + separator + "Auswählen mit Ja für den Vorschlag, mit Nein für den errechneten Wert", "Information", MessageBoxButton.YesNo, MinoTia.SynMessageBoxIcons.Information);
                }
            }
        }



        // helper functions
        private string GetFehlerrisikoKategorie(string attributText)
        {
            if (string.IsNullOrEmpty(attributText))
                return null;

            // Uses ordinal, case-sensitive checks in a fixed order, so "(ERVO)" wins over any LOD
            // marker.
            if (attributText.IndexOf("(ERVO)", StringComparison.Ordinal) >= 0)
                return "erhöhtes Risiko;";

            if (attributText.IndexOf("(LOD)", StringComparison.Ordinal) >= 0)
                return "LOD;";

            // "(LOD)" is not a substring of "(LOD1)", so this separate check is needed. For
            // example, "x (LOD1)" maps to "LOD;".
            if (attributText.IndexOf("(LOD1)", StringComparison.Ordinal) >= 0)
                return "LOD;";



            return null;
        }

        private void RefreshBlockInformation()
        {
            // The first block uses the default call and the second passes true. Either one is
            // empty when no blocks apply.
            FirstValueTextBlock.SetStrOrEmptyS(GetBloeckeZumPrufenS());
            SecondValueTextBlock.SetStrOrEmptyS(GetBloeckeZumPrufenS(true));
        }


        private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
        {
            DeterminTrueRiskValues();
        }


        protected double DeterminTrueRiskValues()
        {
            // This default is returned only when the exception box is checked and the selected
            // option's Tag is none of the known keys, or is not a string.
            double doppelWert = 0.0833333;

            // The result text blocks start disabled and are enabled only when an exception option
            // is selected.
            SetCbPrueferEinverstandenEnabled(false);

            if (ExceptionCheckBox.IsChecked == true)
            {
                // Only the first checked option inside OptionsStackPanel counts.
                var rcbChecked = UIHelper.FindLogicalChildren<SynRadioCheckBox>(OptionsStackPanel).FirstOrDefault(rcb => rcb.IsChecked == true);

                if (rcbChecked != null)
                {
                    SetCbPrueferEinverstandenEnabled(true);
                    string rcbKey = rcbChecked.Tag as string;

                    if (rcbKey == "742")
                        doppelWert = 0.027799;
                    else if (rcbKey == "(ERVO)")
                        doppelWert = 2;
                    else if (rcbKey == "(LOD1)")
                        doppelWert = 0.000230;
                    else if (rcbKey == "108953411")
                        doppelWert = 0.0000682;
                }
                else
                {
                    // With the exception box checked but nothing selected, the displayed risk
                    // value is parsed instead.
                    doppelWert = RiskValueTextBlock.Text.GetTextBoxDoubleValue();
                }
            }
            else
            {
                doppelWert = RiskValueTextBlock.Text.GetTextBoxDoubleValue();
            }

            return doppelWert;
        }

        private void SetCbPrueferEinverstandenEnabled(bool isEnabled)
        {
            // Enables or disables both the label and the value block together.
            this.SetErgebnisTextBlocksEnabled(isEnabled, ResultLabelTextBlock, RiskValueTextBlock);
        }

    }
}
