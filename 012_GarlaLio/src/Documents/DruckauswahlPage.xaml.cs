using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LinqToDB;
using log4net;
using MinoTia;
using GarlaLio.Interface;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using GarlaLio.Reports;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Dies Seite wählt die zu druckenden Dokumente aus
    /// </summary>
    public partial class DruckauswahlPage : WpBasicPage
    {
        private readonly Style _basicLabelStyle, _underlineLabelStyle;
        private readonly Style _groupBoxHeaderLabelStyle;

        /// <summary>
        /// Set when the page is shown for the conclusion summary
        /// </summary>
        private readonly bool _isConclusionSummaryPage;

        /// <summary>
        /// The standard margin of the border between the check box, label and attachment label
        /// </summary>
        private readonly Thickness _borderMargin;
        /// <summary>
        /// The list of formal aspects of the current concluding record
        /// </summary>
        private IEnumerable<WpFormalfeld> _formalAspects;

        /// <summary>
        /// This is the tree view with all the available documents
        /// </summary>
        private WpDocumentsTree _tree;

        private readonly Style _attachmentLabel;
        private readonly Style _techLabel;
        private readonly Style _boxStyle;
        private readonly Style _attachmentTextBoxStyle;
        private readonly Brush _wpRentroFormDarkGrey;
        private readonly Brush _wpRentroFormGrey;

        private static List<Guid> documents2Filter;

        /// <summary>
        /// This is the collection of printable documents paired with their SynRadioCheckBoxes
        /// stored in a Map. It is needed because the WpDocumentsTree delivers TreeViewItems
        /// rather than the SynRadioCheckboxes, necessitating a means of pairing the two data
        /// types such that the selected documents may be found in an efficient manner in
        /// the PrintPage() method.
        /// </summary>
        private Dictionary<SynRadioCheckBox, WpDocument> _selectables;

        /// <summary>
        /// Whether the additional review column is shown
        /// </summary>
        private readonly bool _showReviewColumn;

        private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Ctor basically only calls InitComponents
        /// </summary>
        public DruckauswahlPage()
        {
            _groupBoxHeaderLabelStyle = Application.Current.Resources["GroupBoxHeaderLabelStyle"] as Style;
            _basicLabelStyle = Application.Current.Resources["BasicLabelStyle"] as Style;
            _underlineLabelStyle = Application.Current.Resources["UnderlineLabelStyle"] as Style;
            _attachmentLabel = Application.Current.Resources["AttachmentLabelStyle"] as Style;
            _techLabel = Application.Current.Resources["TechLabelStyle"] as Style;
            // Falls back to a 1-unit margin when the resource is missing; a Thickness can't be
            // cast from null.
            _borderMargin = (Thickness)(Application.Current.Resources["BorderMargin"] ?? new Thickness(1));
            _boxStyle = Application.Current.Resources["BoxStyle"] as Style;
            _attachmentTextBoxStyle = Application.Current.Resources["AttachmentTextBoxStyle"] as Style;
            _wpRentroFormDarkGrey = Application.Current.Resources["WpRentroFormDarkGrey"] as Brush;
            _wpRentroFormGrey = Application.Current.Resources["WpRentroFormGrey"] as Brush;

            if (logger.IsDebugEnabled) logger.Debug("Enter DruckauswahlPage");
            InitializeComponent();
            // Worked out after InitializeComponent. It controls both whether the select-all box
            // shows and whether each document starts checked.
            // No menu entry of this program opens the page as the conclusion summary.
            _isConclusionSummaryPage = false;
            if (logger.IsDebugEnabled)
                logger.Debug("Done DruckauswahlPage");
        }

        /// <summary>
        /// Fills the static filter list once per type, before the first instance is created.
        /// </summary>
        static DruckauswahlPage()
        {
            var l = new List<Guid>();
            l.Add(WpDefaultDocumentGuid.ZusaetzlichZuPlanendePruefungszeiten);
            l.Add(WpDefaultDocumentGuid.ErstellungPruefungsbericht);
            l.Add(WpDefaultDocumentGuid.DurchsichtArbeitspapiere);

            documents2Filter = l;
        }

        /// <summary>
        /// Whether the page shows the default attachment box
        /// </summary>
        // The main window has no audit-findings tab type, so the box is always shown.
        protected override bool HasAttachmentBox => true;

        /// <summary>
        /// Initialize this page. 
        /// </summary>
        public override void InitPage()
        {
            if (logger.IsDebugEnabled) logger.Debug("Enter InitPage");
            contentGrid.DataContext = PrintOptions;

            // A fresh map on each InitPage, so boxes from an earlier build aren't printed again.
            // Adding the same box twice would throw, but each call to ConstructSingleTreeItem
            // creates a new box.
            _selectables = new Dictionary<SynRadioCheckBox, WpDocument>();
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // The formal aspects are read into a list while the connection is open, because
                // IsUsedInReview later enumerates them after the using block.
                _formalAspects = db.WpFormalfelders.Where(
                    f => f.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                      ).ToList();

                // Create _documentTree of printable documents
                _tree = new WpDocumentsTree();
                // The tree is built and assembled inside the using block so that the database
                // stays open while the rows are created.
                _tree.Load(db, true);

                // The header and select-all groups go in first, so they sit above the tree rows in
                // documentStack.
                documentStack.Children.Add(CreateHeaderGroupBox());
                documentStack.Children.Add(CreatePrintSelectionGroupBox());
                _tree.PopulateTree(ConstructTreeItem);
                UpdateLayout();
            }
            if (logger.IsDebugEnabled) logger.Debug("Done InitPage");
        }

        #region Document Selection TreeView

        /// <summary>
        /// Build the group box holding the column headers of the document tree
        /// </summary>
        /// <returns></returns>
        private SynGroupBox CreateHeaderGroupBox()
        {
            var head = new SynGroupBox
            {
                Content = CreateTreeHeader(),
                Style = _boxStyle,
                Padding = new Thickness(2, 0, 2, 0)
            };
            return head;
        }

        /// <summary>
        /// Header columns match CreateSuperHeader: document name in column 0, the review column in
        /// 1 when shown.
        /// </summary>
        private Grid CreateTreeHeader()
        {
            var headerGrid = CreateSuperHeader();
            // _showReviewColumn is only ever false here because no constructor assigns it, so this
            // branch and the review checkboxes never appear.
            if (_showReviewColumn)
            {
                var headerBorder = new Border();
                var headerLabel = new TextBlock();
                headerLabel.Text = WpLang.Undefined;
                headerLabel.TextWrapping = TextWrapping.Wrap;
                headerLabel.TextAlignment = TextAlignment.Center;
                headerLabel.VerticalAlignment = VerticalAlignment.Center;

                headerBorder.Child = headerLabel;
                Grid.SetColumn(headerBorder, 1);
                headerGrid.Children.Add(headerBorder);
            }

            var docBorder = new Border();
            var docLabel = new TextBlock();
            docLabel.Text = WpLang.TreeHeader_Document;
            docLabel.TextWrapping = TextWrapping.Wrap;
            docLabel.TextAlignment = TextAlignment.Center;
            docLabel.VerticalAlignment = VerticalAlignment.Center;
            docBorder.Child = docLabel;
            docBorder.Margin = new Thickness(0, 2, 0, 2);
            Grid.SetColumn(docBorder, 0);
            headerGrid.Children.Add(docBorder);
            return headerGrid;
        }

        /// <summary>
        /// The select-all box goes in column 2. CreateSuperHeader only has three columns when the
        /// review column is shown; otherwise WPF clamps column 2 to the last column.
        /// </summary>
        private SynGroupBox CreatePrintSelectionGroupBox()
        {
            var grid = CreateSuperHeader();
            //Label
            var md1Border = new Border();
            md1Border.VerticalAlignment = VerticalAlignment.Center;
            var md1HeaderLabel = new Label();
            md1HeaderLabel.Content = WpLang.AppendixE_MarkAllHeader;
            md1HeaderLabel.Style = _groupBoxHeaderLabelStyle;
            md1HeaderLabel.VerticalAlignment = VerticalAlignment.Center;
            md1Border.Child = md1HeaderLabel;
            md1Border.BorderThickness = new Thickness(0, 0, 1, 1);
            md1Border.Margin = _borderMargin;
            md1Border.Padding = new Thickness(2);
            Grid.SetColumn(md1Border, 0);
            grid.Children.Add(md1Border);

            // Checkbox 1
            var cb1Border = new Border();
            cb1Border.VerticalAlignment = VerticalAlignment.Center;
            var selectAllCheckBox = new SynRadioCheckBox();
            selectAllCheckBox.HorizontalAlignment = HorizontalAlignment.Center;
            selectAllCheckBox.VerticalAlignment = VerticalAlignment.Center;
            selectAllCheckBox.IsChecked = false;
            // On the conclusion summary page every document box is already visible and checked, so
            // the select-all box is collapsed there.
            selectAllCheckBox.Visibility = _isConclusionSummaryPage? Visibility.Collapsed: Visibility.Visible;
            selectAllCheckBox.ValueChanged += selectAllCheckBox_ValueChanged;
            cb1Border.Margin = new Thickness(0, 2, 0, 2);
            cb1Border.BorderThickness = new Thickness(0, 0, 1, 1);
            cb1Border.Padding = new Thickness(2);
            // Column 2 lines up with the document boxes, which use the same index.
            Grid.SetColumn(cb1Border, 2);
            cb1Border.Child = selectAllCheckBox;
            grid.Children.Add(cb1Border);

            var head = new SynGroupBox
            {
                Content = grid,
                Style = _boxStyle,
                Padding = new Thickness(2, 0, 2, 0)
            };
            return head;
        }

        /// <summary>
        /// Wraps a node of the document tree in a group box. Documents get their selection
        /// row, all other nodes a label styled by their level.
        /// </summary>
        /// <param name="doc">The node of the document tree</param>
        /// <param name="level">The depth of the node in the tree</param>
        /// <param name="isDocument">Whether the node is a printable document</param>
        /// <returns>the group box, or null if the document can't be printed</returns>
        private SynGroupBox CreateTreeItemGroupBox(WpDocument doc, int level, bool isDocument)
        {
            Style labelStyle;
            var groupBox = new SynGroupBox();
            groupBox.Padding = new Thickness(2, 0, 2, 0);
            if (isDocument)
            {
                var item = ConstructSingleTreeItem(doc);
                // A null item means the document is not printable; the null is passed on instead
                // of an empty group box.
                if (item == null)
                    return null;
                groupBox.Content = item;
                groupBox.Style = _attachmentTextBoxStyle;
            }
            else
            {
                // Level 0 nodes use the group header style, level 1 the underline style, and
                // deeper levels the attachment label style.
                if (level == 0)
                    labelStyle = _groupBoxHeaderLabelStyle;
                else if (level == 1)
                    labelStyle = _underlineLabelStyle;
                else
                    labelStyle = _attachmentLabel;

                groupBox.Content = new Label { Content = doc.Name, Style = labelStyle };
                groupBox.Style = _boxStyle;
            }
            groupBox.Background = _wpRentroFormGrey;
            return groupBox;
        }

        /// <summary>
        /// Adds the row of one tree node below the header groups; documents that can't be
        /// printed give no row.
        /// </summary>
        private void ConstructTreeItem(WpDocument document, int level, int orderNr, bool isLeaf)
        {
            var groupBox = CreateTreeItemGroupBox(document, level, isLeaf);
            if (groupBox != null)
                documentStack.Children.Add(groupBox);
        }

        /// <summary>
        /// Creates the grid with the columns shared by the header and the tree items
        /// </summary>
        /// <returns></returns>
        private Grid CreateSuperHeader()
        {
            Grid grid;
            grid = new Grid();
            ColumnDefinition column;
            column = new ColumnDefinition();
            column.Width = new GridLength(1, GridUnitType.Star);
            column.MinWidth = 200;
            column.MaxWidth = 600;
            grid.ColumnDefinitions.Add(column);

            if (_showReviewColumn)
            {
                column = new ColumnDefinition();
                // Fixed widths keep the checkbox columns the same in the header and in every row.
                column.Width = new GridLength(60);
                grid.ColumnDefinitions.Add(column);
            }

            column = new ColumnDefinition();
            column.Width = new GridLength(60);
            grid.ColumnDefinitions.Add(column);
            return grid;
        }
        /// <summary>
        /// This creates a TreeViewItem from a given document node for the
        /// document tree.
        /// </summary>
        /// <param name="doc">The document for which a TreeViewItem is to be constructed</param>
        /// <returns>the newly constructed TreeViewItemHeader</returns>
        UIElement ConstructSingleTreeItem(WpDocument doc)
        {
            // Documents that aren't archived or have no name get no row; the caller then returns
            // null for the whole group box.
            if (!doc.IsFinished(_formalAspects)
                || string.IsNullOrEmpty(doc.Name))
                return null;
            else
            {
                bool usedInReview = _formalAspects.Any(f => f.WpDocumentId == doc.Id && f.ReviewedBy != null);
                var rBorderGrid = CreateSuperHeader();
                var rBorder = new Border { VerticalAlignment = VerticalAlignment.Center }; // Border

                var headerLabel = new TextBlock() {
                    Text = doc.Name,
                    TextWrapping = TextWrapping.Wrap,
                    Style = _basicLabelStyle,
                    VerticalAlignment = VerticalAlignment.Center
                    };

                rBorder.Child = headerLabel;
                rBorder.BorderThickness = new Thickness(0, 0, 1, 1);
                rBorder.Margin = _borderMargin;
                rBorder.Padding = new Thickness(2);
                Grid.SetColumn(rBorder, 0);
                rBorderGrid.Children.Add(rBorder);

                if (_showReviewColumn)
                {
                    var checkboxReviewBorder = new Border { VerticalAlignment = VerticalAlignment.Center };
                    var checkboxReview1 = new SynRadioCheckBox();
                    checkboxReview1.HorizontalAlignment = HorizontalAlignment.Center;
                    checkboxReview1.VerticalAlignment = VerticalAlignment.Center;
                    // The review box only shows whether the document is used in the review; it
                    // isn't put in _selectables, so it has no effect on printing.
                    checkboxReview1.IsChecked = usedInReview;
                    checkboxReviewBorder.BorderThickness = new Thickness(0, 0, 1, 1);
                    checkboxReviewBorder.Padding = new Thickness(2);
                    Grid.SetColumn(checkboxReviewBorder, 1);
                    checkboxReviewBorder.Child = checkboxReview1;
                    rBorderGrid.Children.Add(checkboxReviewBorder);
                }

                //Now Checkbox 1

                var cb1Border = new Border { VerticalAlignment = VerticalAlignment.Center };

                var checkbox1 = new SynRadioCheckBox();
                checkbox1.HorizontalAlignment = HorizontalAlignment.Center;
                checkbox1.VerticalAlignment = VerticalAlignment.Center;
                // A document starts checked when it is used in the review, or always on the
                // conclusion summary page. The same condition decides visibility, so every visible
                // box starts checked.
                checkbox1.IsChecked = usedInReview || _isConclusionSummaryPage;
                checkbox1.Visibility = (usedInReview || _isConclusionSummaryPage) ? 
                  Visibility.Visible : Visibility.Collapsed;
                // Registering the box here pairs it with its document for PrintPage. Documents
                // that returned null above are never registered, so they can never be printed or
                // touched by select-all.
                _selectables.Add(checkbox1, doc);
                cb1Border.Margin = new Thickness(0, 2, 0, 2);
                cb1Border.BorderThickness = new Thickness(0, 0, 1, 1);
                cb1Border.Padding = new Thickness(2);

                // Index 2 is the print column when the review column is shown; without it WPF
                // clamps the index to the last column, 1.
                Grid.SetColumn(cb1Border, 2);
                cb1Border.Child = checkbox1;
                rBorderGrid.Children.Add(cb1Border);

                return rBorderGrid;
            }
        }

        #endregion

        /// <summary>
        /// Show the print preview
        /// </summary>
        public override void PrintPage()
        {
            if (logger.IsDebugEnabled) logger.Debug("Enter PrintPage");
            // Without a printer the dialog can't be opened, so the user is warned and nothing is
            // saved or printed.
            if (Helpers.PrintSignatures.GetSelectedPrinter() == null)
            {
                SynMessageBox.Show(WpLang.AskForPrinterErr, WpLang.AskForPrinterErrTitle,
                  SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                return;
            }

            var selectedDocs = new List<WpDocument>();
            foreach (var kvp in _selectables)
            {
                // Both the check state and the visibility must hold: rows whose box was collapsed
                // because the document isn't used in the review are still in _selectables, and
                // select-all sets them checked too, so checking IsChecked alone would print them.
                if (kvp.Key.IsChecked && kvp.Key.Visibility == Visibility.Visible)
                {
                    var doc = kvp.Value;
                    if (doc != null)
                        selectedDocs.Add(doc);
                }
            }

            var printer = Helpers.PrintSignatures.GetSelectedPrinter();
            // The dialog gets only the documents that are both checked and visible, in dictionary
            // enumeration order.
            var dialog = new WindowDialogDrucken(printer, selectedDocs);
            dialog.ShowDialog();
            if (logger.IsDebugEnabled) logger.Debug("Done PrintPage");
        }

        /// <summary>
        /// Drucke alle Dokumente ungefragt
        /// </summary>
        /// <param name="printer"></param>
        public override void PrintDirectly(WpPrinter printer)
        {
            // The given printer is ignored; direct printing goes through the same printer check
            // and dialog as PrintPage.
            PrintPage();
        }

        /// <summary>
        /// This method is invoked when either of the checkboxes with which all or no 
        /// documents in the tree are selected for printing is clicked
        /// 
        /// It selects or deselects all documents in the tree.
        /// </summary>
        /// <param name="sender">Remains unused</param>
        /// <param name="e">Must contain the new setting for selecting documents</param>
        private void selectAllCheckBox_ValueChanged(
            object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            foreach (var kvp in _selectables)
            {
                // Sets every registered box, including collapsed ones. PrintPage filters on
                // Visibility, so hidden documents become checked here but are not printed.
                kvp.Key.IsChecked = e.NewValue;
            }
        }

    }
}
