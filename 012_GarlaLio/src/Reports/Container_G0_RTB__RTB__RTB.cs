/*
 * Builds one report row for each SynGroupBox in a WPF document except five boxes excluded by name.
 * Each row takes its assessment subject from column 0, its determined risk from a column-1 Border
 * and its statement from a column-2 Border, all as HTML. ExtractHeaderBeschreibung adds three
 * heading texts after the base class extraction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Converters;

namespace GarlaLio.Reports
{
   public class Container_G0_RTB__RTB__RTB : Container_Reports<Zeile_G0_RTB__RTB__RTB>
   {
      /// <summary>
      /// Headings start empty and keep that value when their TextBlock is not found.
      /// </summary>
      private string _HeaderBeschreibung1 = "";
      private string _HeaderBeschreibung2 = "";
      private string _HeaderBeschreibung3 = "";

      public override void FillWithDocumentItems(DependencyObject document)
      {
         base.FillWithDocumentItems(document);

         IEnumerable<SynGroupBox> pruefungsabschnitte = UIHelper.FindLogicalChildren<SynGroupBox>(document);

         foreach (var abschnitt in pruefungsabschnitte)
         {
             // Only these five names are skipped. Any other group box, including an unnamed one
             // whose Name is "", becomes a row, in the order FindLogicalChildren returns them.
             if (abschnitt.Name != "TableHeader" && abschnitt.Name != "ResultBox" && abschnitt.Name != "Pruefungserweiterung" && abschnitt.Name != "Folge" && abschnitt.Name != "NotEvaluatedBox")
             {
                 Zeile_G0_RTB__RTB__RTB neuerPrffungsabschnitt = new Zeile_G0_RTB__RTB__RTB();

                 // Grid.Column defaults to 0, so the first RichTextBox with no column set also
                 // qualifies here.
                 RichTextBox beurteilungsgegenstandTextBox = (from t in UIHelper.FindLogicalChildren<RichTextBox>(abschnitt)
                     where (int) t.GetValue(Grid.ColumnProperty) == 0
                     select t).FirstOrDefault();
                 neuerPrffungsabschnitt.Beurteilungsgegenstand =
                     RichText2HTMLConverter.RichText2HTML((RichTextBox) beurteilungsgegenstandTextBox);


                 Border ermittletesRisikoBorder = (from t in UIHelper.FindLogicalChildren<Border>(abschnitt)
                     where (int) t.GetValue(Grid.ColumnProperty) == 1
                     select t).FirstOrDefault();
                 // Without a column-1 Border, ErmitteltesRisiko is left unset; with one, only its
                 // first RichTextBox is converted.
                 if (ermittletesRisikoBorder != null)
                 {
                     RichTextBox risikoRTB =
                         (from t in UIHelper.FindLogicalChildren<RichTextBox>(ermittletesRisikoBorder)
                             select t).FirstOrDefault();

                     neuerPrffungsabschnitt.ErmitteltesRisiko =
                         RichText2HTMLConverter.RichText2HTML((RichTextBox) risikoRTB);
                 }

                 Border stellungnahmeBorder = (from t in UIHelper.FindLogicalChildren<Border>(abschnitt)
                     where (int) t.GetValue(Grid.ColumnProperty) == 2
                     select t).FirstOrDefault();
                 // The statement is the HTML of the Border's first TextBlock followed directly by
                 // that of its first RichTextBox, with no separator between them.
                 if (stellungnahmeBorder != null)
                 {
                     TextBlock stellungnahmeText =
                         (from t in UIHelper.FindLogicalChildren<TextBlock>(stellungnahmeBorder)
                             select t).FirstOrDefault();
                     neuerPrffungsabschnitt.Stellungnahme += RichText2HTMLConverter.TextBlock2HTML(stellungnahmeText);

                     RichTextBox stellungnahemRichtextbox =
                         (from t in UIHelper.FindLogicalChildren<RichTextBox>(stellungnahmeBorder)
                             select t).FirstOrDefault();
                     neuerPrffungsabschnitt.Stellungnahme +=
                         RichText2HTMLConverter.RichText2HTML(stellungnahemRichtextbox);
                 }

                 Add(neuerPrffungsabschnitt);
             }
         }
      }

      public string HeaderBeschreibung1
      {
         get { return _HeaderBeschreibung1; }
         set { _HeaderBeschreibung1 = value; }
      }

      public string HeaderBeschreibung2
      {
         get { return _HeaderBeschreibung2; }
         set { _HeaderBeschreibung2 = value; }
      }

      public string HeaderBeschreibung3
      {
         get { return _HeaderBeschreibung3; }
         set { _HeaderBeschreibung3 = value; }
      }

      internal override void ExtractHeaderBeschreibung(System.Windows.DependencyObject document)
      {
         base.ExtractHeaderBeschreibung(document);
         // The heading TextBlocks are read only when a "TableHeader" group box exists, yet they
         // are searched in the whole document rather than inside that box.
         SynGroupBox headerGroupBox = UIHelper.FindLogicalChildren<SynGroupBox>(document).FirstOrDefault(g => g.Name == "TableHeader");

         if (headerGroupBox != null)
         {
            TextBlock headerTextBlock = (from t in UIHelper.FindLogicalChildren<TextBlock>(document) where t.Name == "HeaderBeschreibung_1" select t).FirstOrDefault();
            if (headerTextBlock != null)
            {
               HeaderBeschreibung1 = headerTextBlock.Text;
            }

            TextBlock headerTextBlock2 = (from t in UIHelper.FindLogicalChildren<TextBlock>(document) where t.Name == "HeaderBeschreibung_2" select t).FirstOrDefault();
            if (headerTextBlock2 != null)
            {
               HeaderBeschreibung2 = headerTextBlock2.Text;
            }
            TextBlock headerTextBlock3 = (from t in UIHelper.FindLogicalChildren<TextBlock>(document) where t.Name == "HeaderBeschreibung_3" select t).FirstOrDefault();
            if (headerTextBlock3 != null)
            {
               HeaderBeschreibung3 = headerTextBlock3.Text;
            }
         }
      }
   }
}
