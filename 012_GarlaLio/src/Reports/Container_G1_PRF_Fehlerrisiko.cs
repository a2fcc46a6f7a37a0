/*
 * Builds one Fehlerrisiko report row per visible panel whose name ends in "_Content", using the
 * part before that suffix as the key for all further lookups. The two risk TextBlocks are read
 * from inside the panel. The result box, both consequence variants, the extension check box and
 * its texts are found anywhere in the document by names built from the key. Text from visible
 * variants is appended to Folge in order: variant 1, then its Ja/Nein extension answer with the
 * extension text, then variant 2.
 */
using GarlaLio.Converters;
using System.Windows.Controls;
using MinoTia;
using System.Windows;
using GarlaLio.Reports;
using System.Linq;

/// <summary>
/// Container containing Risk-Based Textfields from Gruppe2
/// </summary>
namespace GarlaLio.Reports
{

    public class Container_G1_PRF_Fehlerrisiko : Container_Reports<Zeile_G1_PRF_Fehlerrisiko>
    {
        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);
            string aktuellesPruefungsziel = "";
            //schleife über alle generierten Kategorien
            var eineInternePruefung = UIHelper.FindLogicalChildren<StackPanel>(document).Where(pz => (pz.Name.EndsWith("_Content") && pz.Visibility == Visibility.Visible));
            foreach (StackPanel aktPruefzielContainer in eineInternePruefung)
            {
                // Strips the suffix by length: "Vorraete_Content" has 16 characters, and removing
                // the 8 of "_Content" leaves "Vorraete".
                aktuellesPruefungsziel = aktPruefzielContainer.Name.Substring(0, aktPruefzielContainer.Name.Length - "_Content".Length);

                Zeile_G1_PRF_Fehlerrisiko neueZeile = new Zeile_G1_PRF_Fehlerrisiko();

                //Inhärentes Risiko
                var expInhaerentesRisiko = UIHelper.FindLogicalChildren<TextBlock>(aktPruefzielContainer).FirstOrDefault(tb => (tb.Name == aktuellesPruefungsziel + "_InhaerentesRisiko"));
                // A missing risk TextBlock leaves the property unset rather than empty.
                if (expInhaerentesRisiko != null)
                {
                    neueZeile.InhaerentesRisiko = expInhaerentesRisiko.Text;
                }
                //Kontrollrisiko
                var expKontrollRisiko = UIHelper.FindLogicalChildren<TextBlock>(aktPruefzielContainer).FirstOrDefault(tb => (tb.Name == aktuellesPruefungsziel + "_KontrollRisiko"));
                if (expKontrollRisiko != null)
                {
                    neueZeile.KontrollRisiko = expKontrollRisiko.Text;
                }

                //Ergebnis
                var ergebnisBox = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(gb => (gb.Name == aktuellesPruefungsziel + "_ResultBox"));
                if (ergebnisBox != null)
                {
                    var richtextbox = UIHelper.FindLogicalChildren<RichTextBox>(ergebnisBox).FirstOrDefault();
                    neueZeile.Ergebnis = RichText2HTMLConverter.RichText2HTML(richtextbox);
                }

                //Folge 1 und 2
                var tBFolgeVariante1 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(gb => ((gb.Name == aktuellesPruefungsziel + "_Folge_Variante1") && (gb.Visibility == Visibility.Visible)));
                // A hidden or missing variant group adds nothing; each RichTextBox in a visible
                // one is appended in the order it is found.
                if (tBFolgeVariante1 != null)
                {
                    var TbFolgeVariante1RTB = UIHelper.FindLogicalChildren<RichTextBox>(tBFolgeVariante1);
                    foreach (RichTextBox aktFolge in TbFolgeVariante1RTB)
                    {
                        neueZeile.Folge += RichText2HTMLConverter.RichText2HTML(aktFolge);
                    }

                    //Prüfungserweiterung

                    var checkBoxGuVPruefungserweiterung = UIHelper.FindLogicalChildren<SynRadioCheckBox>(document).FirstOrDefault(cb => ((cb.Name == aktuellesPruefungsziel + "_Pruefungserweiterung_CB") && (cb.Visibility == Visibility.Visible)));
                    if (checkBoxGuVPruefungserweiterung != null)
                    {
                        if (checkBoxGuVPruefungserweiterung.IsChecked == true)
                        {
                            neueZeile.Folge += RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLIndent() + RichText2HTMLConverter.getHTMLBold("Ja"));

                            var gBFolgePruefungserweiterung = UIHelper.FindLogicalChildren<SynGroupBox>(document).FirstOrDefault(gb => (gb.Name == aktuellesPruefungsziel + "_Pruefungserweiterung"));
                            if (gBFolgePruefungserweiterung != null)
                            {
                                // Only the row-0 RichTextBox of the extension group is appended to
                                // Folge.
                                var rtBFolgePruefungserweiterungBTR1 = UIHelper.FindLogicalChildren<RichTextBox>(gBFolgePruefungserweiterung).FirstOrDefault(rt => (((int)rt.GetValue(Grid.RowProperty) == 0)));                               
                                neueZeile.Folge += RichText2HTMLConverter.RichText2HTML(rtBFolgePruefungserweiterungBTR1);

                                // The reason text is matched by persistence id, not by Name.
                                var tBFolge_BeistellungFreiwilligErweitert = UIHelper.FindLogicalChildren<MinoTia.SynRichTextBox>(document).FirstOrDefault(srtb => (DocumentPersistenceManager.GetPersistenceId(srtb) == aktuellesPruefungsziel + "_Pruefungserweiterung_sRTB"));
                                neueZeile.BegruendungFreiwilligErweitert = RichText2HTMLConverter.RichText2HTML(tBFolge_BeistellungFreiwilligErweitert);
                            }
                        }

                        else
                        {
                            neueZeile.Folge += RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.getHTMLIndent() + RichText2HTMLConverter.getHTMLBold("Nein"));
                        }
                    }
                }

                var tBFolgeVariante2 = UIHelper.FindLogicalChildren<MinoTia.SynGroupBox>(document).FirstOrDefault(gb => ((gb.Name == aktuellesPruefungsziel + "_Folge_Variante2") && (gb.Visibility == Visibility.Visible)));
                if (tBFolgeVariante2 != null)
                {
                    var TbFolgeVariante2RTB = UIHelper.FindLogicalChildren<RichTextBox>(tBFolgeVariante2);
                    foreach (RichTextBox aktFolge in TbFolgeVariante2RTB)
                    {
                        neueZeile.Folge += RichText2HTMLConverter.RichText2HTML(aktFolge);
                    }
                }
                // Applied after all lookups, since control names use the unconverted key;
                // "Vorraete" becomes "Vorräte" only in the displayed Pruefziel.
                aktuellesPruefungsziel = aktuellesPruefungsziel.Replace("ae","ä");
                neueZeile.Pruefziel = "Fehlerrisiko für das Prüfungsziel: "+ aktuellesPruefungsziel;
                Add(neueZeile);
            }
        }
    }
}
