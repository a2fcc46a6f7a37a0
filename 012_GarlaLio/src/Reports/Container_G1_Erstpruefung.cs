/*
 * Turns a WPF document's logical tree into report data: header text, three option checkboxes, a
 * user comment and a list of question rows. FillWithDocumentItems first runs the base fill, then
 * copies the named header controls into this container's properties. It then scans every visible
 * StackPanel whose name starts with "JAP" for group boxes tagged as groups or questions. Group
 * boxes set the current grouping labels, and each later question box becomes a
 * Zeile_G2__RTP__3CHB_U_L__RTP row carrying those labels, its HTML question text, checkbox texts
 * and values, and an optional statement.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Controls.Primitives;
using GarlaLio;
using GarlaLio.Converters;
using MinoTia;

namespace GarlaLio.Reports
{
    public class Container_G1_Erstpruefung : Container_G2__RTP__3CHB_U_L__RTP
    {
        /// <summary>
        /// Holds the text of the header TextBlock named "tbHeaderErstpruefung"; it stays "" when
        /// that control is absent.
        /// </summary>
        private string _EinfuehrungErstpruefung = "";
        public string EinfuehrungErstpruefung
        {
            get { return _EinfuehrungErstpruefung; }
            set { _EinfuehrungErstpruefung = value; }
        }

        private string _TextOption1 = "";
        public string TextOption1 { get { return _TextOption1; } set { _TextOption1 = value; } }

        private string _TextOption2 = "";
        public string TextOption2 { get { return _TextOption2; } set { _TextOption2 = value; } }

        private string _TextOption3 = "";
        public string TextOption3 { get { return _TextOption3; } set { _TextOption3 = value; } }

		/// <summary>
		/// The three option flags mirror IsChecked of the named checkboxes and stay false when a
		/// checkbox is not found.
		/// </summary>
		private bool _WertOption1 = false;
		public bool WertOption1
		{
			get { return _WertOption1; }
			set { _WertOption1 = value; }
		}

		private bool _WertOption2 = false;
		public bool WertOption2
		{
			get { return _WertOption2; }
			set { _WertOption2 = value; }
		}

		private bool _WertOption3 = false;
		public bool WertOption3
		{
			get { return _WertOption3; }
			set { _WertOption3 = value; }
		}

		private string _EinfuehrungBenutzerkommentar = "";
		public string EinfuehrungBenutzerkommentar
		{
			get { return _EinfuehrungBenutzerkommentar; }
			set { _EinfuehrungBenutzerkommentar = value; }
		}

        public override void FillWithDocumentItems(DependencyObject document)
        {
            string Gruppierung1 = "";
            string Gruppierung2 = "";
            string eigeneGruppe = "";

            // The base fill runs first, so any rows added below come after whatever it adds.
            MasterFillWithDocumentItems(document);
            befuelleErstpruefungsfelder(document);
    
            IEnumerable<StackPanel> spalten = UIHelper.FindLogicalChildren<StackPanel>(document).Where(s => s.Visibility == Visibility.Visible && s.Name.StartsWith("JAP"));
            foreach (StackPanel spalte in spalten)
            {
                // A box is kept when its GroupingLevel is exactly "Frage" or contains "Gruppe".
                // The grouping labels depend on the order in which FindLogicalChildren returns
                // these boxes.
                IEnumerable<SynGroupBox> zeilen = UIHelper.FindLogicalChildren<SynGroupBox>(spalte).Where(g => (WpProperties.GetGroupingLevel(g) == "Frage" || WpProperties.GetGroupingLevel(g).Contains("Gruppe")) && g.Visibility == Visibility.Visible);          

                // Both labels are reset for each panel, so a panel's groups never apply to the
                // next panel.
                Gruppierung1 = "";
                Gruppierung2 = "";
                foreach (SynGroupBox gXXXXX in zeilen)
                {
                    eigeneGruppe = WpProperties.GetGroupingLevel(gXXXXX);
                    // A level that contains "Gruppe" but does not start with it, or any level
                    // other than "Gruppe1" or "Gruppe2", passes the filter but changes nothing
                    // here.
                    if (eigeneGruppe.StartsWith("Gruppe"))
                    {
                        string gruppenName = "";
                        TextBlock tb = UIHelper.FindLogicalChildren<TextBlock>(gXXXXX).FirstOrDefault();
                        if (tb != null) { gruppenName = tb.Text; }
                        
                        // Traced example: Gruppe2 "A", then Gruppe1 "B", then a Frage gives a row
                        // with Gruppierung1 "B" and Gruppierung2 "A". A following Gruppe2 "C"
                        // clears "B", because a new level-2 group drops the old level-1 label.
                        if (eigeneGruppe == "Gruppe1") { Gruppierung1 = gruppenName; }
                        else if (eigeneGruppe == "Gruppe2") { Gruppierung1 = ""; Gruppierung2 = gruppenName; }
                    }
                    else if (eigeneGruppe == "Frage")
                    {
                        Zeile_G2__RTP__3CHB_U_L__RTP zeile = new Zeile_G2__RTP__3CHB_U_L__RTP();
                        zeile.Gruppierung1 = Gruppierung1;
                        zeile.Gruppierung2 = Gruppierung2;
  
                         // Nur die erste Spalte brauchen wir 
                        RichTextBox r = UIHelper.FindLogicalChildren<RichTextBox>(gXXXXX).FirstOrDefault(r1 => (int)r1.GetValue(Grid.ColumnProperty) == 0);
                        zeile.FrageText = RichText2HTMLConverter.RichText2HTML(r);

                        IEnumerable<SynRadioCheckBox> checkboxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(gXXXXX);
                        foreach (SynRadioCheckBox cb in checkboxes)
                        {
                            // Every checkbox text is registered, and setzeCheckBoxenWert is called
                            // once for each checked box.
                            zeile.setzeCheckBoxenText(cb.Text);
                            if (cb.IsChecked) { zeile.setzeCheckBoxenWert(cb.Text); }
                        }

                        // A Border in grid column 2 marks a statement field. The statement is then
                        // read from the first SynRichTextBox anywhere in the group box, not only
                        // from inside that border.
                        Border border = UIHelper.FindLogicalChildren<Border>(gXXXXX).FirstOrDefault(r2 => (int)r2.GetValue(Grid.ColumnProperty) == 2);
                        if (border != null)
                        {
                            SynRichTextBox r3 = UIHelper.FindLogicalChildren<SynRichTextBox>(gXXXXX).FirstOrDefault();
                            zeile.Stellungnahme = RichText2HTMLConverter.RichText2HTML(r3);
                        }

                        // A question whose converted text is an empty string is not added to the
                        // report.
                        if (zeile.FrageText != "")
                        {
                            Add(zeile);
                        }
                    }       
               }
            } 
        }

        /// <summary>
        /// Each lookup below searches the whole document and takes the first control with the given
        /// name.
        /// </summary>
        private void befuelleErstpruefungsfelder(DependencyObject document)
        {
            TextBlock tbHeaderErstpruefung = UIHelper.FindLogicalChildren<TextBlock>(document).FirstOrDefault(t => t.Name == "tbHeaderErstpruefung");
            if ((tbHeaderErstpruefung!= null) && (tbHeaderErstpruefung.Text != null))
            {
                _EinfuehrungErstpruefung = tbHeaderErstpruefung.Text;
            }

            SynRadioCheckBox FrageJAPge = UIHelper.FindLogicalChildren<SynRadioCheckBox>(document).FirstOrDefault(c => c.Name == "FrageJAPge");
            if (FrageJAPge != null) 
            { 
                _TextOption1 = FrageJAPge.Text; 
                _WertOption1 = FrageJAPge.IsChecked; 
            }
            
            SynRadioCheckBox FrageJAPunge = UIHelper.FindLogicalChildren<SynRadioCheckBox>(document).FirstOrDefault(c => c.Name == "FrageJAPunge");
            if (FrageJAPunge != null)
            { 
                _TextOption2 = FrageJAPunge.Text; 
                _WertOption2 = FrageJAPunge.IsChecked; 
            }
            
            SynRadioCheckBox FrageJAPerster = UIHelper.FindLogicalChildren<SynRadioCheckBox>(document).FirstOrDefault(c => c.Name == "FrageJAPerster");
   			if (FrageJAPerster != null) { 
                _TextOption3 = FrageJAPerster.Text;
                _WertOption3 = FrageJAPerster.IsChecked;
			}
 
            RichTextBox r_Benutzerkommentar = UIHelper.FindLogicalChildren<RichTextBox>(document).FirstOrDefault(r => r.Name == "BenutzerkommentarErstpruefung");
            // Unlike the other fields, this one is assigned even when no control named
            // "BenutzerkommentarErstpruefung" is found.
            _EinfuehrungBenutzerkommentar = RichText2HTMLConverter.RichText2HTML(r_Benutzerkommentar);
        }
    }
}
