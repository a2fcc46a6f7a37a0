/*
 * Builds a WPF summary table of documents from the database: one column-header row goes into
 * summaryPanel, and a bordered row or section header per document goes into mainPanel. InitPage
 * drives the build. In one database session it loads confirmations, stored values and the document
 * tree, then calls PlaceInGrid, which walks the tree depth-first. For each document,
 * CreateDocumentGroup chooses a header box, a value row from CreateDocumentRow, or nothing. Each
 * value row deserializes the document's stored string array, fills extra computed cells in one
 * layout, and renders every cell through CreateBemerkungCell. InitPage must load Bewertungen,
 * PruefungsvorgehenBestaetigungen and _WpDocumentsTree before any row is built, and the Columns
 * choice must stay fixed during a build because grids, headers and rows all take their size from
 * it.
 */
using Holders;
using log4net;
using LinqToDB;
using MinoTia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarlaLio.Extensions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using GarlaLio.Windows;

namespace GarlaLio.Documents
{
    public partial class ZusammenfassungPruefungsvorgehen : WpBasicPage
    {
        /// <summary>
        /// These resource lookups run as field initialisers, before the constructor body. Each key
        /// must therefore exist in the application resources when the page is created; FindResource
        /// throws rather than returning null.
        /// </summary>
        private readonly Style HeaderStyle = (Style)App.Current.FindResource(StringPool.ReadPackedString(241634));
        private readonly Style DescriptionStyle = (Style)App.Current.FindResource(StringPool.ReadPackedString(241673));
        private readonly Thickness RowGroupBorderThickness = (Thickness)App.Current.FindResource(StringPool.ReadPackedString(241720));
        private readonly Style ItemRowHeaderStyle = (Style)App.Current.FindResource(StringPool.ReadPackedString(241747));
        private readonly Style ItemRowValueStyle = (Style)App.Current.FindResource(StringPool.ReadPackedString(14140));
        /// <summary>
        /// CreateDocumentGroup applies this brush to every box it returns for a summary document,
        /// whether value row, header box or empty box.
        /// </summary>
        private readonly Brush ForbiddenBackgroundColor = (Brush)App.Current.FindResource(StringPool.ReadPackedString(241785));
        /// <summary>
        /// Captions for the default layout. They are filled once in the constructor and chosen
        /// through Columns.
        /// </summary>
        private readonly string[] DefaultColumns;
        /// <summary>
        /// Captions for the layout used while IsPruefungsvorgangHeader is set. They reuse the same
        /// seven pool entries as the default set and add two captions of their own.
        /// </summary>
        private readonly string[] PruefungsvorgangHeaderExtendedColumns;
        /// <summary>
        /// Stored values loaded by InitPage. CreateDocumentRow takes the first entry whose
        /// WpDocumentId equals the row's document Id.
        /// </summary>
        private IEnumerable<WpDocumentValue> Bewertungen;
        /// <summary>
        /// Confirmation records for the current Jahresabschluss, loaded by InitPage. IsBestaetigt
        /// uses them to decide whether a row shows values or only the notice.
        /// </summary>
        private IEnumerable<WpFormalfeld> PruefungsvorgehenBestaetigungen;
        /// <summary>
        /// Rebuilt on every InitPage. PlaceInGrid reads Documents and GetPreHeader from it, and
        /// CreateDocumentGroup reads GetTreeNodes.
        /// </summary>
        private WpDocumentsTree _WpDocumentsTree;
        /// <summary>
        /// Created here and again in InitPage, because each run closes this window and sets the
        /// field to null at its end.
        /// </summary>
        private ProgressInfoWindow _ProgressInfoWindow = new ProgressInfoWindow();
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both caption arrays are filled before InitializeComponent, so Columns already works once
        /// the XAML content exists. Several captions get one character appended, cast from an
        /// embedded integer.
        /// </summary>
        public ZusammenfassungPruefungsvorgehen()
        {
            DefaultColumns = new string[EmbeddedData.ReadInt32(67308)];
            DefaultColumns[EmbeddedData.ReadInt32(67312)] = StringPool.ReadPackedString(293090) + ((char)EmbeddedData.ReadInt32(67316)).ToString();
            DefaultColumns[EmbeddedData.ReadInt32(67320)] = StringPool.ReadPackedString(293137) + ((char)EmbeddedData.ReadInt32(67324)).ToString();
            DefaultColumns[EmbeddedData.ReadInt32(67328)] = StringPool.ReadPackedString(293172) + ((char)EmbeddedData.ReadInt32(67332)).ToString();
            DefaultColumns[EmbeddedData.ReadInt32(67336)] = StringPool.ReadPackedString(293197) + ((char)EmbeddedData.ReadInt32(67340)).ToString();
            DefaultColumns[EmbeddedData.ReadInt32(67344)] = StringPool.ReadPackedString(293256);
            DefaultColumns[EmbeddedData.ReadInt32(67348)] = StringPool.ReadPackedString(293315);
            DefaultColumns[EmbeddedData.ReadInt32(67352)] = StringPool.ReadPackedString(293380);

            PruefungsvorgangHeaderExtendedColumns = new string[EmbeddedData.ReadInt32(67356)];
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67360)] = StringPool.ReadPackedString(293405);
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67364)] = StringPool.ReadPackedString(293410) + ((char)EmbeddedData.ReadInt32(67368)).ToString();
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67372)] = StringPool.ReadPackedString(293090) + ((char)EmbeddedData.ReadInt32(67376)).ToString();
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67380)] = StringPool.ReadPackedString(293137) + ((char)EmbeddedData.ReadInt32(67384)).ToString();
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67388)] = StringPool.ReadPackedString(293172) + ((char)EmbeddedData.ReadInt32(67392)).ToString();
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67396)] = StringPool.ReadPackedString(293197) + ((char)EmbeddedData.ReadInt32(67400)).ToString();
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67404)] = StringPool.ReadPackedString(293256);
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67408)] = StringPool.ReadPackedString(293315);
            PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(67412)] = StringPool.ReadPackedString(293380);

            if (logger.IsDebugEnabled) logger.Debug(StringPool.ReadPackedString(293455));
            InitializeComponent();
            // Removes the command bindings already registered on this page by the base class or
            // the XAML, so none of them handles commands routed through the page.
            this.CommandBindings.Clear();
            // Printing availability and page orientation come from embedded settings, not from
            // XAML.
            this.PrintOptions.IsPrintEnabled = EmbeddedData.ReadInt32(67416) != 0;
            if (logger.IsDebugEnabled) logger.Debug(StringPool.ReadPackedString(293566));
            this.PrintOptions.Orientation = (PageOrientation)EmbeddedData.ReadInt32(67420);
        }

        protected override bool HasAttachmentBox => false;

        /// <summary>
        /// Evaluated on every read. The grid, the header and the rows of one build must all see the
        /// same IsPruefungsvorgangHeader value, or their column counts differ.
        /// </summary>
        private string[] Columns
        {
            get
            {
                if (WpSingleton.Instance.IsPruefungsvorgangHeader)
                    return PruefungsvorgangHeaderExtendedColumns;
                else
                    return DefaultColumns;
            }
        }

        /// <summary>
        /// Uses plain string equality against three fixed entries of whichever caption set is
        /// active. Matching captions get the two-row sub-header from CreateBemerkungHeader instead
        /// of plain text.
        /// </summary>
        private bool IsBemerkungscolumn(string s)
        {
            if (WpSingleton.Instance.IsPruefungsvorgangHeader)
            {
                return s == PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(66264)] || s == PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(66268)] || s == PruefungsvorgangHeaderExtendedColumns[EmbeddedData.ReadInt32(66272)];
            }
            return s == DefaultColumns[EmbeddedData.ReadInt32(66280)] || s == DefaultColumns[EmbeddedData.ReadInt32(66284)] || s == DefaultColumns[EmbeddedData.ReadInt32(66288)];
        }

        /// <summary>
        /// True when the caption at that position starts with a fixed prefix. An index at or past
        /// the end of Columns gives false instead of throwing.
        /// </summary>
        private bool IsSummenuebertragscolumn(int iColumn)
        {
            if (iColumn < this.Columns.Length)
            {
                return this.Columns[iColumn].StartsWith(StringPool.ReadPackedString(292461));
            }
            return false;
        }

        // Empties the two panels the page fills.
        private void ClearPage()
        {
            this.summaryPanel.Children.Clear();
            this.mainPanel.Children.Clear();
        }

        /// <summary>
        /// Rebuilds the whole page. It clears both panels, prepares the progress window, loads data
        /// in one database session, writes the column header into summaryPanel, then writes the
        /// document tree into mainPanel.
        /// </summary>
        public override void InitPage()
        {
            if (logger.IsDebugEnabled) logger.Debug(StringPool.ReadPackedString(292482));

            ClearPage();
            // The previous run closed the window and set the field to null, so a repeated InitPage
            // needs a fresh instance here.
            if (_ProgressInfoWindow == null)
                _ProgressInfoWindow = new ProgressInfoWindow();
            _ProgressInfoWindow.Visibility = (Visibility)EmbeddedData.ReadInt32(66300);
            _ProgressInfoWindow.DeactivateWindow = EmbeddedData.ReadInt32(66304) != 0;
            _ProgressInfoWindow.InfoText = StringPool.ReadPackedString(292581);
            _WpDocumentsTree = new WpDocumentsTree();
            // The connection is disposed when this block ends. Rows are built inside it, through
            // PlaceInGrid.
            using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // ToList runs each query once, here. Without it, every per-row IsBestaetigt or
                // FirstOrDefault call would run the query again, and any use after the using block
                // would hit a disposed connection.
                PruefungsvorgehenBestaetigungen = (from p in db.WpFormalfelders where p.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id select p).ToList();
                string persistenceKey = StringPool.ReadPackedString(228012);
                // Entries with the single excluded PersistenceId are left out of Bewertungen
                // entirely.
                Bewertungen = (from p in db.WpDocumentValues where p.PersistenceId != persistenceKey select p).ToList();
                // Load receives the open connection and a flag read from embedded data. The tree
                // must be loaded before GetRoots and before PlaceInGrid reads Documents.
                _WpDocumentsTree.Load(db, EmbeddedData.ReadInt32(66328) != 0);
                // Only the root documents are passed on. PlaceInGrid finds descendants itself
                // through ParentWpDocumentId.
                List<WpDocument> alleRelevantenDocs = _WpDocumentsTree.GetRoots();
                // The progress total is the number of roots, not the number of all documents in
                // the tree.
                _ProgressInfoWindow.SetProgressValues(alleRelevantenDocs.Count(), EmbeddedData.ReadDouble(66332));
                this.summaryPanel.Children.Clear();
                this.mainPanel.Children.Clear();
                // The header row goes into summaryPanel, separate from the document rows in
                // mainPanel. It is built from the same Columns as every row grid.
                this.summaryPanel.Children.Add(CreateColumnHeader(this.Columns));
                // The starting level is embedded. Each recursion adds an embedded step, and
                // PlaceInGrid only shows group boxes whose level is above an embedded threshold.
                PlaceInGrid(alleRelevantenDocs, EmbeddedData.ReadInt32(66340));
            }
            _ProgressInfoWindow.DetailText = "";
            _ProgressInfoWindow.InfoText = StringPool.ReadPackedString(292674);
            _ProgressInfoWindow.DetailText = "";
            // Closing and nulling ends this run's progress display; the next InitPage creates a
            // new window.
            _ProgressInfoWindow.Close();
            _ProgressInfoWindow = null;
            if (logger.IsDebugEnabled) logger.Debug(StringPool.ReadPackedString(292779));
        }

        /// <summary>
        /// Depth-first walk. For each document it may add a pre-header box, then the document's own
        /// box, then recurse into its children ordered by Position, so each document's subtree
        /// follows it directly in mainPanel.
        /// </summary>
        private void PlaceInGrid(IEnumerable<WpDocument> docs, int level)
        {
            // Count() enumerates the sequence. For the lazy children query below, this means the
            // Where/OrderBy runs once here and again in foreach.
            if (docs.Count() > EmbeddedData.ReadInt32(66344))
            {
                foreach (WpDocument doc in docs)
                {
                    // A new closure per document binds IsChildDocument to that document for the
                    // Where filter below.
                    DocumentClosure closure = new DocumentClosure();
                    closure.Document = doc;
                    // Each parent scans every document in the tree, so the walk costs the number
                    // of parents times the tree size.
                    IOrderedEnumerable<WpDocument> children = _WpDocumentsTree.Documents.Where(closure.IsChildDocument).OrderBy(d => d.Position);
                    SynGroupBox box;
                    string title = _WpDocumentsTree.GetPreHeader(doc);
                    // A tree pre-header is shown only for job-relevant documents, as a header box
                    // built from an array whose one set entry is the title.
                    if (!string.IsNullOrEmpty(title))
                    {
                        if (doc != null && doc.IsJobRelevant)
                        {
                            string[] header = new string[EmbeddedData.ReadInt32(66348)];
                            header[EmbeddedData.ReadInt32(66352)] = title;
                            box = CreateColumnHeader(header);
                            // Marks the box as a header; CreateDocumentGroup sets the same Tag on
                            // its header boxes.
                            box.Tag = StringPool.ReadPackedString(292880);
                            this.mainPanel.Children.Add(box);
                        }
                    }
                    // CreateDocumentGroup runs for every document, but its box is added only above
                    // the level threshold. Children are visited either way.
                    box = CreateDocumentGroup(doc, level);
                    if (box != null && level > EmbeddedData.ReadInt32(66356))
                    {
                        this.mainPanel.Children.Add(box);
                        if (doc != null)
                        {
                            if (!string.IsNullOrEmpty(doc.UserdefinedNameOrDefault))
                            {
                                // Each shown document with a non-empty name is reported to the
                                // progress window with a fixed suffix.
                                _ProgressInfoWindow.AddMessage(doc.UserdefinedNameOrDefault + StringPool.ReadPackedString(292895), EmbeddedData.ReadInt32(66360) != 0);
                            }
                        }
                    }
                    // Recursion runs even when this document produced no box. Children of hidden
                    // or non-summary documents can therefore still appear.
                    PlaceInGrid(children, level + EmbeddedData.ReadInt32(66364));
                }
            }
        }

        /// <summary>
        /// Builds one header row on the same column grid that data rows use: each caption sits in a
        /// bordered cell, inside a SynGroupBox with the row-header style and a fixed margin.
        /// Callers pass either the full active caption set or an array with one title entry.
        /// </summary>
        private SynGroupBox CreateColumnHeader(string[] columns)
        {
            Border border = null;
            Grid grid = CreateColumnGrid();
            // Only an array as long as the active caption set gets the extra empty bordered cell
            // placed ahead of the caption cells.
            if (columns.Length == this.Columns.Length)
            {
                border = new Border();
                border.Margin = new Thickness(EmbeddedData.ReadDouble(66368), EmbeddedData.ReadDouble(66376), EmbeddedData.ReadDouble(66384), EmbeddedData.ReadDouble(66392));
                border.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66400));
                grid.Children.Add(border);
            }
            for (int i = EmbeddedData.ReadInt32(66404); i < columns.Length; i += EmbeddedData.ReadInt32(66552))
            {
                border = new Border();
                // The last caption gets its own border thickness, matching the last-cell rule in
                // CreateDocumentRow.
                if (i == columns.Length - EmbeddedData.ReadInt32(66408))
                {
                    border.BorderThickness = new Thickness(EmbeddedData.ReadDouble(66412), EmbeddedData.ReadDouble(66420), EmbeddedData.ReadDouble(66428), EmbeddedData.ReadDouble(66436));
                }
                else
                {
                    border.BorderThickness = new Thickness(EmbeddedData.ReadDouble(66444), EmbeddedData.ReadDouble(66452), EmbeddedData.ReadDouble(66460), EmbeddedData.ReadDouble(66468));
                }
                // Captions recognised by IsBemerkungscolumn get the two-row sub-header, which is a
                // Grid, not a TextBlock.
                if (IsBemerkungscolumn(columns[i]))
                {
                    border.Child = CreateBemerkungHeader(columns[i]);
                }
                else
                {
                    border.Child = CreateCellText(columns[i]);
                }
                // For arrays of the configured header length, the caption spans every
                // ColumnDefinition of the grid, starting at column i. The casts below need the
                // child to be a TextBlock, so such a caption must not match IsBemerkungscolumn.
                if (columns.Length == EmbeddedData.ReadInt32(66476))
                {
                    border.Margin = new Thickness(EmbeddedData.ReadDouble(66480), EmbeddedData.ReadDouble(66488), EmbeddedData.ReadDouble(66496), EmbeddedData.ReadDouble(66504));
                    border.SetValue(Grid.ColumnSpanProperty, grid.ColumnDefinitions.Count);
                    border.SetValue(Grid.ColumnProperty, i);
                    ((TextBlock)border.Child).Margin = new Thickness(EmbeddedData.ReadDouble(66512), EmbeddedData.ReadDouble(66520), EmbeddedData.ReadDouble(66528), EmbeddedData.ReadDouble(66536));
                    ((TextBlock)border.Child).TextAlignment = (TextAlignment)EmbeddedData.ReadInt32(66544);
                    ((TextBlock)border.Child).FontWeight = FontWeights.Bold;
                }
                else
                {
                    // Otherwise each caption is shifted right by an embedded offset from its index
                    // in the array.
                    border.SetValue(Grid.ColumnProperty, i + EmbeddedData.ReadInt32(66548));
                }
                grid.Children.Add(border);
            }
            SynGroupBox box = new SynGroupBox();
            box.Content = grid;
            box.Style = this.ItemRowHeaderStyle;
            box.Margin = new Thickness(EmbeddedData.ReadDouble(66556), EmbeddedData.ReadDouble(66564), EmbeddedData.ReadDouble(66572), EmbeddedData.ReadDouble(66580));
            return box;
        }

        /// <summary>
        /// Shared factory for every plain text cell. Wrapping and alignment come from embedded
        /// settings, and callers override them where needed.
        /// </summary>
        private TextBlock CreateCellText(string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.TextWrapping = (TextWrapping)EmbeddedData.ReadInt32(66588);
            textBlock.TextAlignment = (TextAlignment)EmbeddedData.ReadInt32(66592);
            textBlock.VerticalAlignment = (VerticalAlignment)EmbeddedData.ReadInt32(66596);
            return textBlock;
        }

        /// <summary>
        /// Two-row header. The caption spans the top row across several columns, and four fixed
        /// labels sit in the four columns below. This parallels the four sub-cells that
        /// CreateBemerkungCell builds for values.
        /// </summary>
        private Grid CreateBemerkungHeader(string text)
        {
            Grid grid = new Grid();
            RowDefinition titleRow = new RowDefinition();
            RowDefinition labelRow = new RowDefinition();
            grid.RowDefinitions.Add(titleRow);
            grid.RowDefinitions.Add(labelRow);
            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = new GridLength(EmbeddedData.ReadDouble(66600), (GridUnitType)EmbeddedData.ReadInt32(66608));
            ColumnDefinition column2 = new ColumnDefinition();
            column2.Width = new GridLength(EmbeddedData.ReadDouble(66612), (GridUnitType)EmbeddedData.ReadInt32(66620));
            ColumnDefinition column3 = new ColumnDefinition();
            column3.Width = new GridLength(EmbeddedData.ReadDouble(66624), (GridUnitType)EmbeddedData.ReadInt32(66632));
            ColumnDefinition column4 = new ColumnDefinition();
            column4.Width = new GridLength(EmbeddedData.ReadDouble(66636), (GridUnitType)EmbeddedData.ReadInt32(66644));
            grid.ColumnDefinitions.Add(column1);
            grid.ColumnDefinitions.Add(column2);
            grid.ColumnDefinitions.Add(column3);
            grid.ColumnDefinitions.Add(column4);

            TextBlock title = CreateCellText(text);
            title.SetValue(Grid.RowProperty, EmbeddedData.ReadInt32(66648));
            title.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66652));
            title.SetValue(Grid.ColumnSpanProperty, EmbeddedData.ReadInt32(66656));
            grid.Children.Add(title);

            TextBlock label1 = CreateCellText(StringPool.ReadPackedString(170917));
            label1.SetValue(Grid.RowProperty, EmbeddedData.ReadInt32(66660));
            label1.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66664));
            label1.Width = EmbeddedData.ReadDouble(66668);
            grid.Children.Add(label1);

            TextBlock label2 = CreateCellText(StringPool.ReadPackedString(292918));
            label2.SetValue(Grid.RowProperty, EmbeddedData.ReadInt32(66676));
            label2.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66680));
            label2.Width = EmbeddedData.ReadDouble(66684);
            grid.Children.Add(label2);

            TextBlock label3 = CreateCellText(StringPool.ReadPackedString(96987));
            label3.SetValue(Grid.RowProperty, EmbeddedData.ReadInt32(66692));
            label3.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66696));
            label3.Width = EmbeddedData.ReadDouble(66700);
            grid.Children.Add(label3);

            TextBlock label4 = CreateCellText(StringPool.ReadPackedString(292923));
            label4.SetValue(Grid.RowProperty, EmbeddedData.ReadInt32(66708));
            label4.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66712));
            label4.Width = EmbeddedData.ReadDouble(66716);
            grid.Children.Add(label4);
            return grid;
        }

        /// <summary>
        /// Renders one value cell. A non-numeric value longer than an embedded threshold is read as
        /// a set of marks: each of four sub-cells shows the mark text if the value contains that
        /// sub-cell's token, otherwise the default text. Any other value becomes a single text
        /// spanning the cell.
        /// </summary>
        private Grid CreateBemerkungCell(string value, int columnIndex)
        {
            Grid grid = new Grid();
            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = new GridLength(EmbeddedData.ReadDouble(66724), (GridUnitType)EmbeddedData.ReadInt32(66732));
            ColumnDefinition column2 = new ColumnDefinition();
            column2.Width = new GridLength(EmbeddedData.ReadDouble(66736), (GridUnitType)EmbeddedData.ReadInt32(66744));
            ColumnDefinition column3 = new ColumnDefinition();
            column3.Width = new GridLength(EmbeddedData.ReadDouble(66748), (GridUnitType)EmbeddedData.ReadInt32(66756));
            ColumnDefinition column4 = new ColumnDefinition();
            column4.Width = new GridLength(EmbeddedData.ReadDouble(66760), (GridUnitType)EmbeddedData.ReadInt32(66768));
            grid.ColumnDefinitions.Add(column1);
            grid.ColumnDefinitions.Add(column2);
            grid.ColumnDefinitions.Add(column3);
            grid.ColumnDefinitions.Add(column4);
            // The parsed number is discarded; only whether parsing succeeds matters. TryParse here
            // uses the current culture.
            bool isNumber = double.TryParse(value, out _);
            if (value.Length > EmbeddedData.ReadInt32(66780) && !isNumber)
            {
                // In a Summenuebertrag column with ShowSummenuebertrag on, the value is ignored
                // and only the mark text spans the cell.
                if (WpSingleton.Instance.ShowSummenuebertrag && IsSummenuebertragscolumn(columnIndex))
                {
                    AddSpanningText(grid, StringPool.ReadPackedString(97016));
                    return grid;
                }
                string text1 = StringPool.ReadPackedString(36616);
                // The four token checks are independent, so one value can tick several sub-cells.
                // For example, a value containing the first and third tokens marks sub-cells one
                // and three and leaves two and four at the default text.
                if (value.Contains(StringPool.ReadPackedString(226061)))
                {
                    text1 = StringPool.ReadPackedString(97016);
                }
                TextBlock cell1 = CreateCellText(text1);
                cell1.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66784));
                cell1.Width = EmbeddedData.ReadDouble(66788);
                grid.Children.Add(cell1);

                string text2 = StringPool.ReadPackedString(36616);
                if (value.Contains(StringPool.ReadPackedString(226072)))
                {
                    text2 = StringPool.ReadPackedString(97016);
                }
                TextBlock cell2 = CreateCellText(text2);
                cell2.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66796));
                cell2.Width = EmbeddedData.ReadDouble(66800);
                grid.Children.Add(cell2);

                string text3 = StringPool.ReadPackedString(36616);
                if (value.Contains(StringPool.ReadPackedString(226083)))
                {
                    text3 = StringPool.ReadPackedString(97016);
                }
                TextBlock cell3 = CreateCellText(text3);
                cell3.Width = EmbeddedData.ReadDouble(66808);
                cell3.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66816));
                grid.Children.Add(cell3);

                string text4 = StringPool.ReadPackedString(36616);
                if (value.Contains(StringPool.ReadPackedString(226098)))
                {
                    text4 = StringPool.ReadPackedString(97016);
                }
                TextBlock cell4 = CreateCellText(text4);
                cell4.Width = EmbeddedData.ReadDouble(66820);
                cell4.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66828));
                grid.Children.Add(cell4);
            }
            else
            {
                // Starts as the default text; the checks below may replace it.
                string text = StringPool.ReadPackedString(36616);
                if (WpSingleton.Instance.ShowSummenuebertrag && IsSummenuebertragscolumn(columnIndex))
                {
                    text = StringPool.ReadPackedString(97016);
                }
                else
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // A prefix match shows the mark, but the number check runs afterwards and
                        // wins. For the value "42", TryParse succeeds, so outside a
                        // Summenuebertrag column the cell shows 42 as it stands.
                        if (value.StartsWith(StringPool.ReadPackedString(44547)))
                        {
                            text = StringPool.ReadPackedString(97016);
                        }
                    }
                    if (isNumber)
                    {
                        text = value;
                    }
                }
                AddSpanningText(grid, text);
            }
            return grid;
        }

        /// <summary>
        /// Places one text over the cell's grid at an embedded column and span. It is used for
        /// whole-cell values and for the Summenuebertrag mark.
        /// </summary>
        private void AddSpanningText(Grid grid, string text)
        {
            TextBlock textBlock = CreateCellText(text);
            textBlock.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66832));
            textBlock.SetValue(Grid.ColumnSpanProperty, EmbeddedData.ReadInt32(66836));
            grid.Children.Add(textBlock);
        }

        /// <summary>
        /// Returns null for documents not flagged IsInSummary, and for leaves whose
        /// CreateDocumentRow returns null. A leaf becomes a value row, and a document with at least
        /// one job-relevant child becomes a title header. A document with children but none
        /// job-relevant is returned as the bare box: margin, no content, background set.
        /// </summary>
        private SynGroupBox CreateDocumentGroup(WpDocument doc, int level)
        {
            SynGroupBox box = new SynGroupBox();
            // This margin stays only on the plain box. The header path replaces the box and keeps
            // CreateColumnHeader's margin instead.
            Thickness margin = new Thickness(EmbeddedData.ReadDouble(66840), EmbeddedData.ReadDouble(66848), EmbeddedData.ReadDouble(66856), EmbeddedData.ReadDouble(66864));
            box.Margin = margin;
            if (doc.WpDefaultDocument.IsInSummary)
            {
                List<WpDocument> children = _WpDocumentsTree.GetTreeNodes(doc);
                if (!children.Any())
                {
                    UIElement row = CreateDocumentRow(doc);
                    if (row != null)
                    {
                        box.Content = row;
                        box.Style = this.ItemRowValueStyle;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (children.Any(d => d.IsJobRelevant))
                {
                    string[] header = new string[EmbeddedData.ReadInt32(66872)];
                    header[EmbeddedData.ReadInt32(66876)] = doc.UserdefinedNameOrDefault;
                    // The header uses the document's own name as its single title entry.
                    box = CreateColumnHeader(header);
                    box.Tag = StringPool.ReadPackedString(292880);
                }
                if (box != null)
                {
                    // The background applies alike to value rows, headers and empty boxes.
                    box.Background = this.ForbiddenBackgroundColor;
                }
                return box;
            }
            return null;
        }

        /// <summary>
        /// The first column has a sized width bounded by minimum and maximum. The loop then adds
        /// fixed-pixel columns up to Columns.Length. Header and data rows both use this grid, so
        /// their cells share positions.
        /// </summary>
        private Grid CreateColumnGrid()
        {
            Grid grid = new Grid();
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(EmbeddedData.ReadDouble(66880), (GridUnitType)EmbeddedData.ReadInt32(66888));
            column.MinWidth = EmbeddedData.ReadDouble(66892);
            column.MaxWidth = EmbeddedData.ReadDouble(66900);
            grid.ColumnDefinitions.Add(column);
            // The loop start and step are embedded. GridLength(double) makes each added column a
            // pixel width.
            for (int count = this.Columns.Length, i = EmbeddedData.ReadInt32(66908); i < count; i += EmbeddedData.ReadInt32(66920))
            {
                column = new ColumnDefinition();
                column.Width = new GridLength(EmbeddedData.ReadDouble(66912));
                grid.ColumnDefinitions.Add(column);
            }
            return grid;
        }

        /// <summary>
        /// Returns null, so CreateDocumentGroup drops the document, unless the document is job
        /// relevant, has a rating and has a non-empty name.
        /// </summary>
        private UIElement CreateDocumentRow(WpDocument doc)
        {
            if (!doc.IsJobRelevant || !doc.WpDefaultDocument.HasRating || string.IsNullOrEmpty(doc.UserdefinedNameOrDefault))
            {
                return null;
            }
            Border border = null;
            Grid grid = CreateColumnGrid();
            Border titleBorder = new Border();
            titleBorder.VerticalAlignment = (VerticalAlignment)EmbeddedData.ReadInt32(66924);
            border = titleBorder;
            TextBlock title = new TextBlock();
            title.Text = doc.UserdefinedNameOrDefault;
            title.TextWrapping = (TextWrapping)EmbeddedData.ReadInt32(66928);
            title.Style = this.DescriptionStyle;
            title.VerticalAlignment = (VerticalAlignment)EmbeddedData.ReadInt32(66932);
            border.Child = title;
            border.Padding = new Thickness(EmbeddedData.ReadDouble(66936), EmbeddedData.ReadDouble(66944), EmbeddedData.ReadDouble(66952), EmbeddedData.ReadDouble(66960));
            border.BorderThickness = this.RowGroupBorderThickness;
            border.Margin = new Thickness(EmbeddedData.ReadDouble(66968));
            border.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(66976));
            grid.Children.Add(border);
            double? statistischeSicherheit = null;
            // An unconfirmed document shows only its title and a notice spanning Columns.Length
            // columns, with no stored values read.
            if (doc.IsBestaetigt(PruefungsvorgehenBestaetigungen))
            {
                // If several stored values exist for the document, only the first one is used.
                WpDocumentValue bewertung = Bewertungen.FirstOrDefault(b => b.WpDocumentId == doc.Id);
                string[] values = null;
                string[] cells = null;
                // With no stored value, or no blob on it, the grid keeps only the title cell.
                if (bewertung != null && bewertung.ControlValueBlob != null)
                {
                    using (MemoryStream stream = new MemoryStream(bewertung.ControlValueBlob))
                    {
                        // The binder resolves only string[] and string, which matches the cast
                        // below. Any other type in the blob throws SerializationException, and
                        // nothing here catches it, so InitPage fails.
                        IFormatter formatter = new BinaryFormatter { Binder = new StringArrayBinder() };
                        values = (string[])formatter.Deserialize(stream);
                    }
                    // count follows the active caption set, so cells has one slot per caption
                    // however many values were stored.
                    int count = this.Columns.Length;
                    if (WpSingleton.Instance.IsPruefungsvorgangHeader)
                    {
                        cells = new string[count];
                        // Copies a fixed number of leading stored values. The stored array must
                        // hold at least that many, or Array.Copy throws. Slots not filled below
                        // stay null.
                        Array.Copy(values, cells, EmbeddedData.ReadInt32(66980));
                        double? worksize = doc.worksize;
                        if (worksize.HasValue)
                        {
                            worksize = doc.worksize;
                            // The work size is divided by an embedded divisor, rounded with an
                            // embedded midpoint rule, then made positive, so a negative size shows
                            // as its magnitude.
                            double teur = Math.Abs(Math.Round((double)worksize.Value / EmbeddedData.ReadDouble(66984), (MidpointRounding)EmbeddedData.ReadInt32(66992)));
                            cells[EmbeddedData.ReadInt32(66996)] = string.Format(StringPool.ReadPackedString(292928), (object)teur);
                        }
                        else
                        {
                            cells[EmbeddedData.ReadInt32(67000)] = StringPool.ReadPackedString(36616);
                        }
                        statistischeSicherheit = null;
                        // Only two Pruefungsart values, and only with a work size, reach this
                        // path. It creates the document's page class from FullClassName and runs
                        // its full InitPage just to read StatistischeSicherheit, once per such
                        // row.
                        if (doc.Pruefungsart == EmbeddedData.ReadInt32(67004) || doc.Pruefungsart == EmbeddedData.ReadInt32(67008))
                        {
                            worksize = doc.worksize;
                            if (worksize.HasValue)
                            {
                                WpBasicPage page = GarlaLio.Helpers.Reflection.ActivatorHelper.CreateInstance<WpBasicPage>(doc.WpDefaultDocument.FullClassName);
                                page.InitPage();
                                statistischeSicherheit = page.StatistischeSicherheit;
                            }
                        }
                        if (statistischeSicherheit.HasValue)
                        {
                            // The value is scaled, then rounded to an embedded number of digits.
                            // Environment.NewLine is the second format argument, for the pool
                            // format string to place.
                            cells[EmbeddedData.ReadInt32(67012)] = string.Format(StringPool.ReadPackedString(292943), (object)Math.Round(statistischeSicherheit.Value * EmbeddedData.ReadDouble(67016), EmbeddedData.ReadInt32(67024), (MidpointRounding)EmbeddedData.ReadInt32(67028)), Environment.NewLine);
                        }
                        else
                        {
                            cells[EmbeddedData.ReadInt32(67032)] = StringPool.ReadPackedString(36616);
                        }
                    }
                    else
                    {
                        cells = new string[count];
                        // In the default layout only stored values are copied; no computed cells
                        // are added.
                        Array.Copy(values, cells, EmbeddedData.ReadInt32(67036));
                    }
                    // The note slot always takes doc.Bemerkung, replacing whatever the blob held
                    // at that position.
                    cells[count - EmbeddedData.ReadInt32(67040)] = doc.Bemerkung;
                    // Each cell is rendered through CreateBemerkungCell with its index, which that
                    // method needs for the Summenuebertrag check.
                    for (int i = EmbeddedData.ReadInt32(67044); i < count; i += EmbeddedData.ReadInt32(67164))
                    {
                        Border cellBorder = new Border();
                        cellBorder.VerticalAlignment = (VerticalAlignment)EmbeddedData.ReadInt32(67048);
                        border = cellBorder;
                        // The last cell uses its own border thickness, mirroring the header row.
                        if (i == count - EmbeddedData.ReadInt32(67052))
                        {
                            border.BorderThickness = new Thickness(EmbeddedData.ReadDouble(67056), EmbeddedData.ReadDouble(67064), EmbeddedData.ReadDouble(67072), EmbeddedData.ReadDouble(67080));
                        }
                        else
                        {
                            border.BorderThickness = new Thickness(EmbeddedData.ReadDouble(67088), EmbeddedData.ReadDouble(67096), EmbeddedData.ReadDouble(67104), EmbeddedData.ReadDouble(67112));
                        }
                        border.Padding = new Thickness(EmbeddedData.ReadDouble(67120), EmbeddedData.ReadDouble(67128), EmbeddedData.ReadDouble(67136), EmbeddedData.ReadDouble(67144));
                        border.Margin = new Thickness(EmbeddedData.ReadDouble(67152));
                        border.SetValue(Grid.ColumnProperty, i + EmbeddedData.ReadInt32(67160));
                        border.Child = CreateBemerkungCell(cells[i], i);
                        grid.Children.Add(border);
                    }
                }
            }
            else
            {
                Border noticeBorder = new Border();
                noticeBorder.VerticalAlignment = (VerticalAlignment)EmbeddedData.ReadInt32(67168);
                border = noticeBorder;
                border.BorderThickness = new Thickness(EmbeddedData.ReadDouble(67172), EmbeddedData.ReadDouble(67180), EmbeddedData.ReadDouble(67188), EmbeddedData.ReadDouble(67196));
                border.Padding = new Thickness(EmbeddedData.ReadDouble(67204), EmbeddedData.ReadDouble(67212), EmbeddedData.ReadDouble(67220), EmbeddedData.ReadDouble(67228));
                border.Margin = new Thickness(EmbeddedData.ReadDouble(67236));
                border.SetValue(Grid.ColumnProperty, EmbeddedData.ReadInt32(67244));
                // Spans Columns.Length grid columns from an embedded start, so the notice covers
                // the value area of the row.
                border.SetValue(Grid.ColumnSpanProperty, this.Columns.Length);
                TextBlock notice = CreateCellText(StringPool.ReadPackedString(104615));
                notice.TextAlignment = (TextAlignment)EmbeddedData.ReadInt32(67248);
                notice.HorizontalAlignment = (HorizontalAlignment)EmbeddedData.ReadInt32(67252);
                notice.VerticalAlignment = (VerticalAlignment)EmbeddedData.ReadInt32(67256);
                notice.Margin = new Thickness(EmbeddedData.ReadDouble(67260), EmbeddedData.ReadDouble(67268), EmbeddedData.ReadDouble(67276), EmbeddedData.ReadDouble(67284));
                border.Child = notice;
                grid.Children.Add(border);
            }
            return grid;
        }

        private sealed partial class DocumentClosure
        {
            /// <summary>
            /// The parent document; IsChildDocument compares each candidate's ParentWpDocumentId
            /// with its Id. It must be set before the filter runs.
            /// </summary>
            public WpDocument Document;

            // A document directly under this one.
            public bool IsChildDocument(WpDocument document) => document.ParentWpDocumentId == Document.Id;
        }

        /// <summary>
        /// Limits BinaryFormatter type resolution to string[] and string, matched by full type name
        /// only; assemblyName is ignored. Every other name throws SerializationException with the
        /// type name in the message.
        /// </summary>
        private sealed class StringArrayBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(string[]).FullName)
                    return typeof(string[]);
                if (typeName == typeof(string).FullName)
                    return typeof(string);
                throw new SerializationException("Unexpected type in stored assessment: " + typeName);
            }
        }
    }
}
