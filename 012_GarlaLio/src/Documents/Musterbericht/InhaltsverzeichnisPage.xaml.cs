/*
 * Builds a table of contents page. Each call to ErstelleTabelle appends rows to the Posten panel
 * for one report page: a chapter row from that page's SubPageTitle text block, then one row per
 * text block whose name begins with HeaderUeberschrift2_. NeueZeile builds every row as a styled
 * group box holding a two-column grid, with the heading text on the left and an empty
 * right-aligned page-number cell on the right. Row names are taken from the Posten child count at
 * build time, so each row should be added before the next is built.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Converters;

namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaction logic for InhaltsverzeichnisPage.xaml
    /// </summary>
    public partial class InhaltsverzeichnisPage 
    {

        public InhaltsverzeichnisPage() : base("InhaltsverzeichnisPage")
		{
			this.InitializeComponent();
            this.ExportOptions.ShowAttachments = true;


		}

        /// <summary>
        /// Always reports this page as printable.
        /// </summary>
        internal override bool CanBePrinted()
        {
            return true;
        }

        /// <summary>
        /// Both numbering overrides are empty, so headings on this page get no numbering.
        /// </summary>
        public override void SetzeNummerierungUeberschriften()
        {
            // do nothing
        }

        public override void SetzeNummerierungUeberschriften(int startWertLevel1)
        {
            // do nothing
        }

        /// <summary>
        /// Rows appear in call order: the chapter row comes first, then sub-headings in the order
        /// FindLogicalChildren yields them. A page without matching text blocks adds only its
        /// chapter row.
        /// </summary>
        public void ErstelleTabelle(MusterberichtSubBasicPage currentPage)
        {
            Posten.Children.Add(NeueKapitelZeile(currentPage));
            var textFelder = UIHelper.FindLogicalChildren<TextBlock>(currentPage)
                .Where(tb => tb.Name.StartsWith("HeaderUeberschrift2_"));
            foreach(var feld in textFelder)
            {
                Posten.Children.Add(NeueUeberschriftZeile(feld.Text));
            }
        }

        private UIElement NeueUeberschriftZeile(string ueberschriftText)
        {
            return NeueZeile(ueberschriftText, false);
        }

        private UIElement NeueKapitelZeile(WpBasicPage currentPage)
        {
            // The title block is matched by name ignoring case. When it is absent, the method
            // returns null instead of a row.
            var title = UIHelper.FindLogicalChildren<TextBlock>(currentPage).FirstOrDefault(tb => tb.Name.Equals("SubPageTitle", System.StringComparison.CurrentCultureIgnoreCase));
            if(title != null)
                return NeueZeile(title.Text, true);
            return null;
        }
        
        private UIElement NeueZeile(string currentPageTitle, bool istKapitel)
        {
            // Names use the Posten child count before this row is added. With 3 existing children,
            // the names become grpRow03, toc_ue_Row03 and toc_sn_Row03. A count of 100 or more
            // gives three digits.
            SynGroupBox grp = new SynGroupBox
                              {
                                  Name = "grpRow" + Posten.Children.Count.ToString("D2"),
                                  Style = ((Style)Application.Current.FindResource("DefaultRow"))
                              };
            WpProperties.SetPrintType(grp, PrintType.Row);

            var innerGrd = CreateGrid();
            grp.Content = innerGrd;


            var brd = new Border { VerticalAlignment = VerticalAlignment.Top, Style = ((Style)Application.Current.FindResource("Row")) };
            WpProperties.SetPrintType(brd, PrintType.Row);
            var ueberschrift = new TextBlock
                               {
                                   Text = currentPageTitle, 
                                   TextWrapping = TextWrapping.Wrap,
                                   VerticalAlignment = VerticalAlignment.Stretch, 
                                   Name = "toc_ue_Row" + Posten.Children.Count.ToString("D2")
                               };
            brd.Child = ueberschrift;
            // Chapter rows sit flush at the top, while sub-heading rows get 5.75 units of top
            // padding.
            brd.Padding = istKapitel ? new Thickness(0) : new Thickness(0, 5.75, 0, 0);
            brd.BorderThickness = new Thickness(0);
            brd.Margin = new Thickness(0);
            brd.SetValue(Grid.ColumnProperty, 0);
            innerGrd.Children.Add(brd);




            brd = new Border { VerticalAlignment = VerticalAlignment.Top};
            WpProperties.SetPrintType(brd, PrintType.Row);
            // The page-number cell starts with empty text. Nothing in this method fills it.
            var seite = new TextBlock
                        {
                            Text = "", 
                            TextWrapping = TextWrapping.Wrap, 
                            Name = "toc_sn_Row" + Posten.Children.Count.ToString("D2"), 
                            VerticalAlignment = VerticalAlignment.Stretch, 
                            TextAlignment = TextAlignment.Right
                        };
            brd.Child = seite;
            brd.Padding = new Thickness(0);
            brd.BorderThickness = new Thickness(0);
            brd.Margin = new Thickness(0);
            brd.SetValue(Grid.ColumnProperty, 1);
            innerGrd.Children.Add(brd);

            return grp;
        }

        private static Grid CreateGrid()
        {
            var innerGrd = new Grid();
		    // The heading column takes the remaining width but never less than 250, and the
		    // page-number column is fixed at 30.
		    var colDefinition = new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star), MinWidth = 250};
		    innerGrd.ColumnDefinitions.Add(colDefinition);
		    colDefinition = new ColumnDefinition {Width = new GridLength(30)};
		    innerGrd.ColumnDefinitions.Add(colDefinition);
            return innerGrd;
        }
    }
}
