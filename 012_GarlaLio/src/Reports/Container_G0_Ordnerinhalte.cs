using System;
using System.Collections.Generic;
using System.Linq;
using MinoTia;
using GarlaLio.Converters;
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls;

namespace GarlaLio.Reports
{
    public class Container_G0_Ordnerinhalte : Container_Reports<Zeile_G0_Ordnerinhalte>
    {

        /// <summary>
        /// Builds one row per SynGroupBox. Grid columns 0, 1 and 2 hold the number, the relevance
        /// checkbox and the description respectively.
        /// </summary>
        public override void FillWithDocumentItems(DependencyObject document)
        {
            base.FillWithDocumentItems(document);

            IEnumerable<SynGroupBox> groupBoxes = UIHelper.FindLogicalChildren<SynGroupBox>(document);


            foreach (SynGroupBox synGroupBox in groupBoxes)
            {
                Zeile_G0_Ordnerinhalte zeile = new Zeile_G0_Ordnerinhalte();

                //Nummerierung oder Buchstabe am Anfang des Eintrages
                var textBlockWithNummer = UIHelper.FindLogicalChildren<TextBlock>(synGroupBox).
                    Where(t => ((int)t.GetValue(Grid.ColumnProperty)) == 0).FirstOrDefault();

                if (textBlockWithNummer != null)
                {
                    zeile.Nummerierung = textBlockWithNummer.Text;

                    //wenn größere Überschriften wie 40 Abschlussphase. Dann in der Gruppierung anders formatieren
                    if (textBlockWithNummer.FontWeight == FontWeights.Bold)
                        zeile.Nummerierung = RichText2HTMLConverter.getHTMLBold(zeile.Nummerierung);
                }
                
                //CheckBox existiert in der ersten Spalte lediglich immer für den IKS Aufbau.
                //Das muss nicht extra geprüft werden. Die gibt es immer wenn es diese Column gibt.
                //Alle anderen Checkboxen liegen ohnehin in der zweiten Columns
                var borderWithCheckbox = UIHelper.FindLogicalChildren<Border>(synGroupBox).
                                Where(t => ((int)t.GetValue(Grid.ColumnProperty)) == 1).FirstOrDefault();
                // HatCheckBox is set only when a column-1 border exists, so rows without one keep
                // the row type's default.
                if (borderWithCheckbox != null)
                {
                    SynRadioCheckBox checkBox = UIHelper.FindLogicalChildren<SynRadioCheckBox>(borderWithCheckbox).FirstOrDefault();
                    if (checkBox != null)
                    {
                        zeile.IstRelevant = checkBox.IsChecked;
                        zeile.HatCheckBox = true;
                    }else
                    {
                        zeile.HatCheckBox = false;
                    }
                }

                var borderwithDescriptionText = UIHelper.FindLogicalChildren<Border>(synGroupBox).
                                Where(t => ((int)t.GetValue(Grid.ColumnProperty)) == 2).FirstOrDefault();

                if (borderwithDescriptionText != null)
                {
                    TextBlock positionsName = UIHelper.FindLogicalChildren<TextBlock>(borderwithDescriptionText).FirstOrDefault();
                    if (positionsName != null)
                    {
                        zeile.Positionsname = positionsName.Text;

                        //wenn größere Überschriften wie 40 Abschlussphase. Dann in der Gruppierung anders formatieren
                        if (positionsName.FontWeight == FontWeights.Bold)
                            zeile.Positionsname = RichText2HTMLConverter.getHTMLBold(zeile.Positionsname);
                    }

                    TextBox addOnText = UIHelper.FindLogicalChildren<TextBox>(borderwithDescriptionText).FirstOrDefault();
                    // Free text from the TextBox is appended directly to the name, after any bold
                    // wrapping and with no separator.
                    if (addOnText != null)
                        zeile.Positionsname += addOnText.Text;
                }
                                
                this.Add(zeile);
            }
        }

        /// <summary>
        /// muss überschrieben werden
        /// extrahiert die Beschreibung, wenn benötigt
        /// Extrahiert vor allem den Replacement String
        /// </summary>
        /// <param name="document"></param>
        internal override void ExtractHeaderBeschreibung(DependencyObject document)
        {
            base.ExtractHeaderBeschreibung(document);
            this.ReportPageTitle = "";
            var titleTxt = UIHelper.FindLogicalChildren<TextBlock>(document).
                FirstOrDefault(t => t.Name == "PageHeaderCaption");
            if (titleTxt != null)
            {
                this.ReportDocumentTitle = titleTxt.Text;
            }
        }
    }
}
