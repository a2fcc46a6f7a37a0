/*
 * Turns a WPF document of questions into report rows and HTML fragments. FillWithDocumentItems
 * adds one row per SynGroupBox whose name contains "Frage", filling it from its column-2 borders,
 * column-0 RichTextBoxes and SynRadioCheckBoxes. ExtractGrundsatz splits the inherited
 * HeaderGrundsatz HTML at its first "<UL>" into a note and a percentage list. It then appends up
 * to three Zeile_Grundsatzeintrag entries to Grundsaetze in a fixed order, taking the later two
 * from named TextBlocks and a grid in the document. ExtractHeaderBeschreibung fills the three
 * headings, and getQuestionLevel looks a row up by question name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Converters;

namespace GarlaLio.Reports
{
   using System;

   public class Container_G0_RTB__4CHB_U_L__RTB : Container_Reports<Zeile_G0_RTB__4CHB_U_L__RTB>
   {
      private string FHeader_RTB1;
      private string FHeader_Checkboxes;
      private string FHeader_RTB2;

      public string Header_RTB1
      {
         get { return FHeader_RTB1; }
         set { FHeader_RTB1 = value; }
      }

      public string Header_RTB2
      {
         get { return FHeader_RTB2; }
         set { FHeader_RTB2 = value; }
      }

      public string Header_CheckBoxes
      {
         get { return FHeader_Checkboxes; }
         set { FHeader_Checkboxes = value; }
      }

      public Container_Grundsatzeintrag Grundsaetze { get; set; }

      public Container_G0_RTB__4CHB_U_L__RTB()
      {
         FHeader_RTB1 = "";
         FHeader_Checkboxes = "";
         FHeader_RTB2 = "";
         Grundsaetze = new Container_Grundsatzeintrag();
      }

      public override void FillWithDocumentItems(DependencyObject document)
      {
         base.FillWithDocumentItems(document);

         // Each group box whose name contains "Frage" (a case-sensitive substring test) becomes
         // one row, in the order FindLogicalChildren returns them.
         IEnumerable<SynGroupBox> fragen = UIHelper.FindLogicalChildren<SynGroupBox>(document).Where(gb => gb.Name.Contains("Frage"));

         foreach (var frage in fragen)
         {
            Zeile_G0_RTB__4CHB_U_L__RTB neueFrage = new Zeile_G0_RTB__4CHB_U_L__RTB();
            neueFrage.FrageName = frage.Name;

            // Statement text comes from Borders in grid column 2. Within one border the
            // SynRichTextBoxes' HTML is joined with "<BR><BR>", but separate borders are appended
            // with no separator.
            var stellungnahmen = UIHelper.FindLogicalChildren<Border>(frage).Where(b => (int)b.GetValue(Grid.ColumnProperty) == 2);

            foreach (var stellungnahme in stellungnahmen)
            {
               var rtbs = UIHelper.FindLogicalChildren<SynRichTextBox>(stellungnahme);
               foreach (var rtb in rtbs)
               {
                  neueFrage.Stellungnahme += RichText2HTMLConverter.RichText2HTML(rtb);
                  // Count() and Last() enumerate the boxes again on each pass. The break goes
                  // after every box but the last, so boxes A, B, C give "A<BR><BR>B<BR><BR>C" and
                  // a single box gives no break.
                  if (rtbs.Count() > 1 && rtb != rtbs.Last())
                     neueFrage.Stellungnahme += "<BR><BR>";
               }
            }

            // Grid.Column defaults to 0, so this also matches RichTextBoxes with no column set.
            // SynRichTextBoxes are excluded below, leaving plain RichTextBoxes as the description,
            // and if several match, the last one's HTML is kept.
            var beschreibungen = UIHelper.FindLogicalChildren<RichTextBox>(frage).Where(b => (int)b.GetValue(Grid.ColumnProperty) == 0);
            foreach (var beschreibung in beschreibungen)
            {
               if (beschreibung != null && !(beschreibung is SynRichTextBox))
               {
                  neueFrage.Beschreibung = RichText2HTMLConverter.RichText2HTML(beschreibung);
                  // Descriptions and the checked answer are read from every SynRadioCheckBox in
                  // the whole question, and this runs once per matching description box. Only the
                  // first checked box is passed on.
                  var checkbox_descriptions = UIHelper.FindLogicalChildren<SynRadioCheckBox>(frage);
                  foreach (var checkbox in checkbox_descriptions)
                  {
                     neueFrage.setzeCheckBoxDescription(checkbox.Text);
                  }
                  var antwortkatalog = UIHelper.FindLogicalChildren<SynRadioCheckBox>(frage).FirstOrDefault(rb => rb.IsChecked);

                  if (antwortkatalog != null)
                  {
                     neueFrage.setzeCheckBoxen(antwortkatalog.Text);
                  }
               }
            }

            Add(neueFrage);
         }
      }

      internal override void ExtractGrundsatz(DependencyObject document)
      {
         base.ExtractGrundsatz(document);

         string hinweisText = "";
         string prozentliste = "";
         // Text before the first "<UL>" becomes the note, and text after it, with the tag removed,
         // becomes the list. Without "<UL>" the whole header is the note and the list is empty.
         splitAtFirstTag(HeaderGrundsatz, "<UL>", ref hinweisText, ref prozentliste);

         Zeile_Grundsatzeintrag neuerGrundsaiztAnteil1 = new Zeile_Grundsatzeintrag();
         neuerGrundsaiztAnteil1.Prolog = hinweisText;

         int lastParagraphIndex = hinweisText.LastIndexOf("</P>");

         // The note entry is only added when it has a closing paragraph; the breaks go before its
         // last "</P>". Otherwise the same object is added below once the percentage lists are
         // filled.
         if (lastParagraphIndex >= 0)
         {
            neuerGrundsaiztAnteil1.Prolog = hinweisText.Insert(lastParagraphIndex, "<BR><BR>");
            Grundsaetze.Add(neuerGrundsaiztAnteil1);
         }

         // With an empty list and no "</P>" in the note, the note entry is never added, and
         // neither the middle nor the further-procedure entry is built.
         if (!string.IsNullOrEmpty(prozentliste))
         {
            // Restores the "<UL>" removed by the split, so the first item's label, and with it
            // ProzentTexte, opens the list.
            prozentliste = "<UL>" + prozentliste;

            string prozentzeile = "";

            string restlichezeile = "";
            splitAtFirstTag(prozentliste, "</LI>", ref prozentzeile, ref restlichezeile);
            // Each pass splits one "<LI>label: value" item at its first colon, and the segment
            // after the last "</LI>" is dropped. E.g. "<UL><LI>A: 10%</LI><LI>B: 20%</LI></UL>"
            // gives texts "<UL><LI>A:</LI><LI>B:</LI>" and values " 10%<BR> 20%<BR>". The trailing
            // "</UL>" is discarded here and added back below.
            while (!string.IsNullOrEmpty(restlichezeile))
            {

               string banngebiet = "";
               string wert = "";
               splitAtFirstTag(prozentzeile, ":", ref banngebiet, ref wert);
               neuerGrundsaiztAnteil1.ProzentTexte += banngebiet + ":</LI>";
               neuerGrundsaiztAnteil1.ProzentWerte += wert + "<BR>";

               splitAtFirstTag(restlichezeile, "</LI>", ref prozentzeile, ref restlichezeile);
            }

            neuerGrundsaiztAnteil1.ProzentWerte = "<P style=\"text-align: right\">" + neuerGrundsaiztAnteil1.ProzentWerte + "</P>";
            neuerGrundsaiztAnteil1.ProzentTexte += "</UL>";

            if (lastParagraphIndex < 0)
               Grundsaetze.Add(neuerGrundsaiztAnteil1);

            //WP in der Mitte
            Zeile_Grundsatzeintrag neuerGrundsaiztAnteil2 = new Zeile_Grundsatzeintrag();
            // For the middle entry, the four TextBlocks are looked up by name in the whole
            // document. RisikoText5 and RisikoText6 go to ProzentTexte, while tbPruefungsrisiko
            // and tbInhaerentesRisiko go to ProzentWerte, each converted to its own paragraph.
            TextBlock wpTextBlock = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(tb => tb.Name == "RisikoText5");
            string wpHTMLString = RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.TextBlock2HTML(wpTextBlock));
            neuerGrundsaiztAnteil2.ProzentTexte += wpHTMLString;
            TextBlock wpWerteTextBlock = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(tb => tb.Name == "tbPruefungsrisiko");
            string wpWerte = RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.TextBlock2HTML(wpWerteTextBlock));
            neuerGrundsaiztAnteil2.ProzentWerte += wpWerte;


            TextBlock vorgehensweiseKontrollrisikoTextBlock = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(tb => tb.Name == "RisikoText6");
            neuerGrundsaiztAnteil2.ProzentTexte += RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.TextBlock2HTML(vorgehensweiseKontrollrisikoTextBlock));

            TextBlock kontrollrisikoTextBlock = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(tb => tb.Name == "tbInhaerentesRisiko");
            neuerGrundsaiztAnteil2.ProzentWerte += RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.TextBlock2HTML(kontrollrisikoTextBlock));



            // This merges each column's two paragraphs into one with a line break. If the first
            // converts to "<P>x</P>" and the second to "<P>y</P>", then "<P>x</P><P>" becomes
            // "<P>x<BR>", giving "<P>x<BR>y</P>". Nothing changes unless "<P>" directly follows
            // the first string.
            neuerGrundsaiztAnteil2.ProzentTexte = neuerGrundsaiztAnteil2.ProzentTexte.Replace(wpHTMLString + "<P>", wpHTMLString.Replace("</P>", "<BR>"));
            neuerGrundsaiztAnteil2.ProzentWerte = neuerGrundsaiztAnteil2.ProzentWerte.Replace(wpWerte + "<P>", wpWerte.Replace("</P>", "<BR>"));

            if (!string.IsNullOrEmpty(neuerGrundsaiztAnteil2.ProzentTexte))
               Grundsaetze.Add(neuerGrundsaiztAnteil2);

            //Weiteres Vorgehen
            SynGroupBox weiteresVorgehenGroupBox = UIHelper.FindLogicalChildren<SynGroupBox>(document).FirstOrDefault(s => s.Name == "VorabPruefungsstrategie");

            if (weiteresVorgehenGroupBox != null && weiteresVorgehenGroupBox.Visibility == System.Windows.Visibility.Visible)
            {
               Zeile_Grundsatzeintrag neuerGrundsatzeintrag = new Zeile_Grundsatzeintrag();

               // The group box is read as a grid. Row 0, column 0 is the prolog; rows 1–4 hold
               // labels in column 0 and values in column 1; row 5, column 0 holds a note. Every
               // one of those TextBlock cells must exist, since .Text is read without a null
               // check.
               RichTextBox WeiteresVorgehenPrologTextbox = UIHelper.FindLogicalChildren<RichTextBox>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 0 && (int)r.GetValue(Grid.RowProperty) == 0);

               neuerGrundsatzeintrag.Prolog = RichText2HTMLConverter.RichText2HTML(WeiteresVorgehenPrologTextbox);
               // Adds space around every paragraph: "<P>t</P>" becomes "<P><BR>t<BR><BR></P>".
               neuerGrundsatzeintrag.Prolog = neuerGrundsatzeintrag.Prolog.Replace("</P>", "<BR><BR></P>").Replace("<P>", "<P><BR>");

               TextBlock bezeichnungNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 0 && (int)r.GetValue(Grid.RowProperty) == 1);
               neuerGrundsatzeintrag.ProzentTexte += bezeichnungNummer1.Text + "<BR>";

               bezeichnungNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 0 && (int)r.GetValue(Grid.RowProperty) == 2);
               neuerGrundsatzeintrag.ProzentTexte += bezeichnungNummer1.Text + "<BR>";

               bezeichnungNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 0 && (int)r.GetValue(Grid.RowProperty) == 3);
               neuerGrundsatzeintrag.ProzentTexte += bezeichnungNummer1.Text + "<BR>";

               bezeichnungNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 0 && (int)r.GetValue(Grid.RowProperty) == 4);
               neuerGrundsatzeintrag.ProzentTexte += bezeichnungNummer1.Text;

               TextBlock prozentNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 1 && (int)r.GetValue(Grid.RowProperty) == 1);
               neuerGrundsatzeintrag.ProzentWerte += "<B>" + prozentNummer1.Text + "<BR>";

               prozentNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 1 && (int)r.GetValue(Grid.RowProperty) == 2);
               neuerGrundsatzeintrag.ProzentWerte += prozentNummer1.Text + "<BR>";

               prozentNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 1 && (int)r.GetValue(Grid.RowProperty) == 3);
               neuerGrundsatzeintrag.ProzentWerte += prozentNummer1.Text + "<BR>";

               prozentNummer1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 1 && (int)r.GetValue(Grid.RowProperty) == 4);
               neuerGrundsatzeintrag.ProzentWerte += prozentNummer1.Text + "</B>";

               TextBlock zusatzHinweise1 = UIHelper.FindLogicalChildren<TextBlock>(weiteresVorgehenGroupBox).FirstOrDefault(r => (int)r.GetValue(Grid.ColumnProperty) == 0 && (int)r.GetValue(Grid.RowProperty) == 5);
               string zusatzHinweise1HTML = RichText2HTMLConverter.getHTMLParagraph(RichText2HTMLConverter.TextBlock2HTML(zusatzHinweise1));
               // The row-5 note is bolded inside its paragraph and preceded by a break, so
               // "<P>n</P>" becomes "<BR><P><B>n</B></P>".
               zusatzHinweise1HTML = "<BR>" + zusatzHinweise1HTML.Replace("<P>", "<P><B>").Replace("</P>", "</B></P>");
               neuerGrundsatzeintrag.Epilog = zusatzHinweise1HTML;

               SynRichTextBox zusatzhinweiseWPvBPRTB = UIHelper.FindLogicalChildren<SynRichTextBox>(weiteresVorgehenGroupBox).FirstOrDefault(s => s.Name == "ZusatzhinweiseWPvBP");
               neuerGrundsatzeintrag.Epilog += RichText2HTMLConverter.RichText2HTML(zusatzhinweiseWPvBPRTB);
               // If the rich text's "<P>" directly follows the note, the two paragraphs merge:
               // "<BR><P><B>n</B></P><P>t</P>" becomes "<BR><P><BR><B>n</B><BR><BR>t</P>".
               neuerGrundsatzeintrag.Epilog = neuerGrundsatzeintrag.Epilog.Replace(zusatzHinweise1HTML + "<P>", zusatzHinweise1HTML.Replace("</P>", "<BR><BR>").Replace("<P>", "<P><BR>"));
               // The Epilog must contain a "</P>". Without one, LastIndexOf gives -1 and Insert
               // throws ArgumentOutOfRangeException.
               neuerGrundsatzeintrag.Epilog = neuerGrundsatzeintrag.Epilog.Insert(neuerGrundsatzeintrag.Epilog.LastIndexOf("</P>"), "<BR>");
               neuerGrundsatzeintrag.Epilog += "<BR><BR>";

               Grundsaetze.Add(neuerGrundsatzeintrag);
            }
         }
      }

      /// <summary>
      /// Splits at the first occurrence of the tag and drops the tag, so "a:b:c" at ":" gives "a"
      /// and "b:c". Without a match the first part is the whole string and the second is "", which
      /// is what ends the list loop in ExtractGrundsatz.
      /// </summary>
      private void splitAtFirstTag(string toBeSplit, string splittingTag, ref string ersterTeil, ref string zweiterTeil)
      {
         if (toBeSplit.IndexOf(splittingTag) >= 0)
         {
            ersterTeil = toBeSplit.Remove(toBeSplit.IndexOf(splittingTag));
            zweiterTeil = toBeSplit.Substring(toBeSplit.IndexOf(splittingTag) + splittingTag.Length);
         }
         else
         {
            ersterTeil = toBeSplit;
            zweiterTeil = "";
         }
      }

      internal override void ExtractHeaderBeschreibung(DependencyObject document)
      {
         // Does not call the base method. Each TextBlock is matched by exact name; if a name
         // occurs twice, the last one found wins, and a heading with no TextBlock keeps its
         // earlier value, "" from the constructor.
         IEnumerable<TextBlock> textblocks = UIHelper.FindLogicalChildren<TextBlock>(document);

         foreach (TextBlock textblock in textblocks)
         {
            if (textblock.Name == "HeaderBeschreibung_RTB1")
            {
               Header_RTB1 = textblock.Text;
            }
            else if (textblock.Name == "HeaderBeschreibung_Checkboxes")
            {
               Header_CheckBoxes = textblock.Text;
            }
            else if (textblock.Name == "HeaderBeschreibung_RTB2")
            {
               Header_RTB2 = textblock.Text;
            }
         }
      }

      /// <summary>
      /// Scans every row and compares FrageName case-insensitively under the current culture. It
      /// returns the last match's level, and 0 when no row matches or the container is empty.
      /// </summary>
      public int getQuestionLevel(string AQestionName)
      {
         int result = 0;
         for (int i = 0; i < Count; i++)
         {
            Zeile_G0_RTB__4CHB_U_L__RTB currentItem = this[i];
            if (currentItem.FrageName.Equals(AQestionName, StringComparison.CurrentCultureIgnoreCase))
            {
               result = currentItem.getQuestionLevel();
            }
         }
         return result;
      }
   }
}
