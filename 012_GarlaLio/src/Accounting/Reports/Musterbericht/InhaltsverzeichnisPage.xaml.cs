/*
 * Builds a table-of-contents page as rows of WPF elements and fills in their page numbers
 * afterwards. ErstelleTabelle adds one row for a page's title and one for each tagged TextBlock
 * inside that page's enabled, tagged SynGroupBoxes, each row built by GetStackPanel. Each row
 * names its title TextBlock "TocTitle{n}" and its page TextBlock "TocPage{n}", with n the row
 * count before the row is added. UpdateTableOfContent later finds a title by its text and uses
 * that shared suffix to reach the page cell, replacing its "#" placeholder. Rows must therefore be
 * built before page numbers are updated.
 */
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Converters;
using GarlaLio.Reports;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class InhaltsverzeichnisPage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// The table of contents: default texts under the prefix the older copy (Documents/Musterbericht) uses, no chapter number.
        /// </summary>
        public InhaltsverzeichnisPage()
            : base("InhaltsverzeichnisPage", null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// This page reports that it carries no page number of its own.
        /// </summary>
        public override bool HasPageNumber => false;


        /// <summary>
        /// Each PDF element is matched by its text after the header-number pattern is removed and
        /// the text is trimmed. The first TextBlock whose trimmed text is equal wins, so with
        /// duplicate titles only the first row gets a page number. Elements with no match, or whose
        /// text is empty after stripping, are skipped.
        /// </summary>
        public void UpdateTableOfContent(List<WpPdfElementInfo> toc)
        {
            foreach (var pdfElement in toc)
            {
                var elementText = Regex.Replace(pdfElement.Text, WpSingleton.HeaderNumberPattern, string.Empty, RegexOptions.Singleline);
                TextBlock block = null;
                if (!string.IsNullOrEmpty(elementText))
                {
                    elementText = elementText.Trim();
                    block = this.FindLogicalChildren<TextBlock>().FirstOrDefault(t => t.Text.Trim().Equals(elementText));
                }

                if (block is not null)
                {
                    // Swapping "TocTitle" for "TocPage" in the matched name reaches the page cell
                    // of the same row, because GetStackPanel gives both names the same index.
                    var pageNumber = this.FindLogicalChildren<TextBlock>().FirstOrDefault(x => x.Name == block.Name.Replace("TocTitle", "TocPage"));
                    if (pageNumber is not null)
                    {
                        // Writes the page as a whole number, replacing the "#" placeholder.
                        pageNumber.Text = pdfElement.Page.ToString("0");
                    }
                }
            }
        }


        /// <summary>
        /// The page's own title row is added first, so chapter rows follow it in TocEntries.
        /// </summary>
        public void ErstelleTabelle(MusterberichtSubBasicPage currentPage)
        {
            TocEntries.Children.Add(GetTitleTextBlock(currentPage));

            var allChapters = new List<TextBlock>();
            // Only enabled group boxes that carry a Tag are included. Inside them, only TextBlocks
            // that carry a Tag become entries, in logical-tree order.
            foreach (var gb in currentPage.FindLogicalChildren<SynGroupBox>().Where(gb => gb.IsEnabled && gb.Tag is not null))
            {
                var chapters = gb.FindLogicalChildren<TextBlock>().Where(tb => tb.Tag is not null);
                if (chapters is not null)
                {
                    allChapters.AddRange(chapters);
                }
            }

            foreach (var textBlock in allChapters)
            {
                TocEntries.Children.Add(GetStackPanel(textBlock.Text));
            }
        }

        /// <summary>
        /// Uses the page's PrintDraft setting for the row's style and print tag.
        /// </summary>
        private UIElement GetStackPanel(string elementName)
        {
            return GetStackPanel(elementName, PrintDraft);
        }

        private UIElement GetTitleTextBlock(MusterberichtSubBasicPage currentPage)
        {
            return GetStackPanel(currentPage.Title, PrintDraft);
        }

        /// <summary>
        /// Returns a SynGroupBox holding a four-column grid (40, 40, star with a minimum of 100,
        /// and 60). The caller must add it to TocEntries, since row names use the current child
        /// count. A null title yields a row with an empty name and no title text.
        /// </summary>
        private UIElement GetStackPanel(string elementTitle, bool printDraft)
        {
            var elementName = string.Empty;
            var seitentext = 0;
            if (elementTitle is not null)
            {
                // For a matching title, the text between the first and second '$' becomes
                // elementName, and "$" plus that text is removed from the title. Given "A**$B$C",
                // values is ["A**","B","C"], elementName is "B", and the title becomes "A**$C".
                // Because "A**" has two '*', seitentext becomes 1.
                if (Regex.IsMatch(elementTitle, WpSingleton.HeaderNumberPattern, RegexOptions.Singleline))
                {
                    var elementTitleTrimmed = elementTitle;
                    var values = elementTitleTrimmed.Split("$".ToCharArray());
                    if (values.Length > 1)
                    {
                        elementName = values[1];
                        elementTitle = elementTitle.Replace("$" + elementName, "");
                        if (values[0].Count(l => l == '*') > 1)
                        {
                            seitentext = 1;
                        }
                    }
                }
            }

            // Reads the count before this row is added, so with three existing rows the names end
            // in 3.
            var titleName = string.Format("TocTitle{0}", TocEntries.Children.Count.ToString("0"));
            var stackPanel = new SynGroupBox
            {
                Name = string.Format("TocEntry{0}", TocEntries.Children.Count.ToString("0")),
                Style = (Style)Application.Current.FindResource("GroupBoxInvis"),
                Tag = printDraft ? PrintType.DraftOnly : PrintType.FinalOnly
            };

            var grid = CreateEntryGrid();
            stackPanel.Content = grid;
            var startLeftColumn = new Border
            {
                VerticalAlignment = VerticalAlignment.Center,
                Tag = printDraft ? PrintType.DraftOnly : PrintType.FinalOnly
            };

            // Column 0 shows elementName only in the default layout. When seitentext is 1 it stays
            // empty, and elementName moves one column to the right.
            var leftTextBlock1 = new TextBlock
            {
                Text = seitentext == 0 ? elementName : String.Empty,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = printDraft ? FontWeights.Bold : FontWeights.Normal
            };
            startLeftColumn.Child = leftTextBlock1;
            startLeftColumn.Margin = printDraft
                ? new Thickness(10, 10, 5, 10)
                : new Thickness(10, 5, 5, 5);
            startLeftColumn.Padding = new Thickness(0);
            startLeftColumn.BorderThickness = new Thickness(0);
            startLeftColumn.SetValue(Grid.ColumnProperty as DependencyProperty, 0);
            _ = grid.Children.Add(startLeftColumn);

            var centerLeftColumn = new Border
            {
                VerticalAlignment = VerticalAlignment.Center,
                Tag = printDraft ? PrintType.DraftOnly : PrintType.FinalOnly
            };

            // In the default layout this cell holds the named title. When seitentext is 1 it holds
            // elementName without a name, so it is never matched as a title cell.
            var leftTextBlock2 = new TextBlock
            {
                Text = seitentext == 1 ? elementName : elementTitle,
                Name = seitentext == 1 ? string.Empty : titleName,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = printDraft ? FontWeights.Bold : FontWeights.Normal
            };
            centerLeftColumn.Child = leftTextBlock2;
            centerLeftColumn.Margin = printDraft
                ? new Thickness(5, 10, 5, 10)
                : new Thickness(5, 5, 5, 5);
            centerLeftColumn.Padding = new Thickness(0);
            centerLeftColumn.BorderThickness = new Thickness(0);
            centerLeftColumn.SetValue(Grid.ColumnProperty as DependencyProperty, 1);

            // Without a third text cell, the title spans columns 1 and 2, which gives it the
            // star-width space.
            if (seitentext == 0)
            {
                centerLeftColumn.SetValue(Grid.ColumnSpanProperty as DependencyProperty, 2);
            }

            var leftColumnCount = grid.Children.Add(centerLeftColumn);

            // Indented layout: the named title moves to the star-width column 2.
            if (seitentext == 1)
            {
                var endLeftColumn = new Border
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Tag = printDraft ? PrintType.DraftOnly : PrintType.FinalOnly
                };

                var endLeftTextBlock = new TextBlock
                {
                    Text = elementTitle,
                    Name = titleName,
                    TextWrapping = TextWrapping.Wrap,
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = printDraft ? FontWeights.Bold : FontWeights.Normal
                };

                endLeftColumn.Child = endLeftTextBlock;
                endLeftColumn.Margin = printDraft
                    ? new Thickness(5, 10, 5, 10)
                    : new Thickness(5, 5, 5, 5);
                endLeftColumn.Padding = new Thickness(0);
                endLeftColumn.BorderThickness = new Thickness(0);
                endLeftColumn.SetValue(Grid.ColumnProperty as DependencyProperty, 2);
                var endLeftColumnCount = grid.Children.Add(endLeftColumn);
            }


            var rightColumn = new Border
            {
                VerticalAlignment = VerticalAlignment.Center,
                Tag = printDraft ? PrintType.DraftOnly : PrintType.FinalOnly
            };

            // The "#" placeholder stays until UpdateTableOfContent finds this row's title.
            var seitennummer = new TextBlock
            {
                Text = "#",
                TextWrapping = TextWrapping.Wrap,
                Name = string.Format("TocPage{0}", TocEntries.Children.Count.ToString("0")),
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Right,
            };
            rightColumn.Child = seitennummer;
            rightColumn.Margin = new Thickness(5);
            rightColumn.Padding = new Thickness(5);
            rightColumn.BorderThickness = new Thickness(0);
            // Column 3 is the fixed 60-wide, right-aligned page column in both layouts.
            rightColumn.SetValue(Grid.ColumnProperty as DependencyProperty, 3);
            grid.Children.Add(rightColumn);
            return stackPanel;
        }

        public override void LoadPage()
        {
            // Base loading runs first, then AfterRefresh is called with EditTitle and this page.
            base.LoadPage();
            AfterRefresh(EditTitle, this);
        }

        /// <summary>
        /// All columns except column 2 have a fixed width. Column 2 takes the remaining width but
        /// never shrinks below 100.
        /// </summary>
        private static Grid CreateEntryGrid()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star), MinWidth = 100 });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            return grid;
        }
    }
}
