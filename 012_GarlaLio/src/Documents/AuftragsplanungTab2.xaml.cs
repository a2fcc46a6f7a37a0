/*
 * Builds a printable, landscape audit-planning page. It loads the current Jahresabschluss's
 * default documents, documents and Formalfelder, then walks the default-document tree below the
 * MENU_V root. For that tree it renders a column header row, group header rows, and one row per
 * plannable leaf. Each leaf row has yes/no checkbox pairs and two rich text boxes, bound two-way
 * to that leaf's AuditStrategyItem. Changing a checkbox re-runs that row's visibility and IKS
 * rules and recomputes whether the document signature can be finished. SavePage later persists the
 * items the bindings marked as modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarlaLio.Converters;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.DataAccess.DataModels.Utils;
using Mindscape.LightSpeed;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaction logic for AuftragsplanungTab2.xaml
    /// </summary>
    public partial class AuftragsplanungTab2 : WpBasicPage
    {
        /// <summary>
        /// Every yes/no Border created by createSubPageLeafRow; CheckCanBeFinished scans it, so
        /// InitPage clears it before rebuilding rows, otherwise borders of discarded rows would
        /// still be counted.
        /// </summary>
        private List<UIElement> allYesNoGroups=new List<UIElement>();
        /// <summary>
        /// AuditStrategyItems of the rendered leaf rows; SavePage attaches the ones whose
        /// EntityState is Modified to a fresh unit of work and saves them.
        /// </summary>
        private List<AuditStrategyItem> currentAuditStrategyItems = new List<AuditStrategyItem>();
        /// <summary>
        /// Default documents with two ids filtered out; addSubPageRows and subPageCreateRow scan it
        /// for children by ParentDefaultDocumentId, so filtered ids never appear as rows or count
        /// as children.
        /// </summary>
        IEnumerable<WpDefaultDocument> currentWpDefaultDocuments;
        /// <summary>
        /// Documents of the current Jahresabschluss; createSubPageLeafRow searches it by default
        /// document id before asking DocumentPersistenceManager to create one.
        /// </summary>
        IEnumerable<WpDocument> currentWpDocuments;
        IEnumerable<WpFormalfeld> currentWpFormalfelder;
        /// <summary>
        /// FindResource throws when a key is missing, so each of these resource keys must exist in
        /// the application resources before the page is constructed.
        /// </summary>
        private Style HierarchyHeader0 = (Style)App.Current.FindResource("HierarchyHeader0");
        private Style HierarchyHeader1 = (Style)App.Current.FindResource("HierarchyHeader1");
        private Style HierarchyHeaderDefault = (Style)App.Current.FindResource("HierarchyHeaderDefault");
        private Style HierarchyHeaderLeaf = (Style)App.Current.FindResource("HierarchyHeaderLeaf");
        private Style HierarchyHeaderLeafFont = (Style)App.Current.FindResource("HierarchyHeaderLeafFont");
        private Thickness NoBorder = (Thickness)App.Current.FindResource("TableNoBorder");
        private Style RowHeaderStyle = (Style)App.Current.FindResource("TableHeader");
        private Style RowStyle = (Style)App.Current.FindResource("TableRow");
        private Brush WpLight = (Brush)App.Current.FindResource("WpLight");
        private Brush WpMiddle = (Brush)App.Current.FindResource("WpMiddle");
        private BitmapImage undo = new BitmapImage(new Uri("pack://application:,,,/GarlaLio;component/Resources/editundo.png"));

        /// <summary>
        /// Must equal the number of subPageCols members (eight, values 0 to 7), because
        /// createSubPageGrid and createSubPageHeaderRow loop from 0 to subPageColCount - 1 and
        /// switch on those values.
        /// </summary>
        private const int subPageColCount = 8;
        /// <summary>
        /// Column indexes of the header and row grids; order matters, since
        /// refreshVorabeinschaetzungLine shows or hides every Border whose column is greater than
        /// Vorabeinschaetzung, so all columns after index 1 depend on that answer.
        /// </summary>
        private enum subPageCols
        {
            Position = 0, Vorabeinschaetzung = 1, WesentlichesPrueffeld = 2, Risiken = 3,
            Hinweise1 = 4, IKS = 5, Einzelfallpruefung = 6, Hinweise2 = 7
        }

        public AuftragsplanungTab2()
        {
            // Stays false until InitPage has built all rows.
            CanPageBeLoaded = false;
            InitializeComponent();
            PrintOptions.Orientation = PageOrientation.Landscape;
            PrintOptions.ShrinkToFitX = true;
        }

        /// <summary>
        /// Rebuilds the whole page for the current Jahresabschluss: loads data, creates the header
        /// row, renders the tree under MENU_V at level 0, saves, reloads documents and
        /// Formalfelder, and finally refreshes the finish state.
        /// </summary>
        public override void InitPage()
        {            
            // MENU_V is the root of the rendered tree; the other two ids are removed from the
            // default documents before any row is built.
            Guid MENU_V = new Guid("dcf5b37b-3a36-434d-9c63-147b1455745c");
            Guid SOLLVORGABEN = new Guid("6031886e-d6d9-4c88-b020-00d5be433610");
            Guid HAFTUNGSVERHAELTNISSE = new Guid("4bf5159f-44ea-40a9-9c41-b721d2bf16af");
            
            // Cleared before rows are rebuilt so CheckCanBeFinished only sees groups of the new
            // rows.
            allYesNoGroups.Clear();
            base.InitPage();

            using (var uow = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Attaches the current Jahresabschluss to this unit of work before it is used in
                // the queries below.
                uow.Attach(WpSingleton.Instance.CurrentJahresabschluss);

                // ToList materialises all default documents; the Where stays lazy, so the id
                // filter runs again over that in-memory list each time currentWpDefaultDocuments
                // is enumerated.
                currentWpDefaultDocuments = (from dd in uow.WpDefaultDocuments.ToList() select dd).Where(dd => dd.Id !=SOLLVORGABEN && dd.Id !=HAFTUNGSVERHAELTNISSE);
                currentWpDocuments = (from d in uow.WpDocuments.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id) select d).ToList();
                currentWpFormalfelder = (from f in uow.WpFormalfelders.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id) select f).ToList();

                
                // Only the MENU_V entry is passed to addSubPageRows; every other row is reached by
                // recursing through its children.
                var currentDesignRestistanceDefaultDocs = from dd in currentWpDefaultDocuments
                                where dd.Id == MENU_V
                                select dd; 

                subPageContent.Style = (Style)App.Current.FindResource("DefaultPageContentPresenter");
                subPagePostenHeader.Children.Clear();
                // The header row uses the same column layout as the leaf rows, so the titles sit
                // above their checkbox columns.
                subPagePostenHeader.Children.Add(createSubPageHeaderRow());
                subPageGrbPosten.Children.Clear();
                addSubPageRows(currentDesignRestistanceDefaultDocs, 0, subPageGrbPosten);
                
                CanPageBeLoaded = true;

                // Saves this unit of work's changes after all rows, and any documents or
                // AuditStrategyItems they created, have been built.
                uow.SaveChanges();

                // required because soon some wpDocuments may have been created.
                currentWpDocuments = (from d in uow.WpDocuments.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id) select d).ToList();
                currentWpFormalfelder = (from f in uow.WpFormalfelders.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id) select f).ToList();

                // Called after the rows exist, so whatever the base page loads finds the controls
                // in place.
                base.LoadPage();
            }
            // Evaluated only after allYesNoGroups has been refilled by the row building above.
            DocumentSignature.CanBeFinished = CheckCanBeFinished();
        }

        /// <summary>
        /// Only Modified items are attached and saved here; items created in createSubPageLeafRow
        /// were already saved when they were created.
        /// </summary>
        public override void SavePage()
        {
            using (var uow = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                foreach (var asi in currentAuditStrategyItems.Where(d => d.EntityState == EntityState.Modified))
                {
                    uow.Attach(asi);
                }
                uow.SaveChanges();
            }
            base.SavePage();        
        }

        /// <summary>
        /// Shortcut for a header text without the small second part.
        /// </summary>
        private TextBlock createHeaderDescription(string text)
        {
            return createHeaderDescription(text, null);
        }

        /// <summary>
        /// Returns a centred, wrapping TextBlock; a non-empty small text is appended as an inline
        /// TextBlock with font size 11 after the main text, e.g. the Hinweise headers place "(zu
        /// ...)" after two line breaks.
        /// </summary>
        private TextBlock createHeaderDescription(string text,string small)
        {
            TextBlock ret=new TextBlock()
                {
                    Text=text,
                    TextWrapping=TextWrapping.Wrap,
                    TextAlignment=TextAlignment.Center
                };
            if (!string.IsNullOrEmpty(small))
            {
                TextBlock inlineText = new TextBlock() { Text = small, FontSize = 11 };
                ret.Inlines.Add(inlineText);
            }
            return ret;
        }

        /// <summary>
        /// Builds the eight-column grid shared by header and rows: Position is star-sized between
        /// 250 and 400 pixels, the two Hinweise columns share the remaining star space, and every
        /// other column is fixed at 125 pixels.
        /// </summary>
        private Grid createSubPageGrid()
        {
            Grid grid = new Grid();
            for (int i = 0; i < subPageColCount; i++)
            {
                ColumnDefinition cd=null;
                switch (i)
                {
                    case (int)subPageCols.Position:
                        cd = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star), MinWidth = 250, MaxWidth = 400 };
                        break;
                    case (int)subPageCols.Hinweise1:
                    case (int)subPageCols.Hinweise2:
                        cd = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };
                        break;
                    default:
                        cd = new ColumnDefinition() { Width = new GridLength(125, GridUnitType.Pixel), MinWidth = 125, MaxWidth = 125 };
                        break;                    
                }
                grid.ColumnDefinitions.Add(cd);
            }
            return grid;
        }

        private SynGroupBox createSubPageHeaderRow()
        {
            // Definitionen für die Tabelle anlegen
            Grid tempHeader = createSubPageGrid();
             
            // Erste Spalte
            Border b = new Border() { BorderThickness = new Thickness(0, 0, 0, 0), Padding = new Thickness(0, 0, 0, 0) };
                         
            // The Position column gets an empty, borderless Border; the loop below skips that
            // column through its default branch.
            b.SetValue(Grid.ColumnProperty, (int)subPageCols.Position);
            tempHeader.Children.Add(b);
            for (int cont = 0; cont < subPageColCount; cont++)
            {
                b = new Border();               
                switch (cont)
                {                   
                    case (int)subPageCols.Vorabeinschaetzung:
                        b.Child = createHeaderDescription("Vorab-\neinschätzung\nnotwendig");
                        break;
                    case (int)subPageCols.WesentlichesPrueffeld:
                        // Appending a non-breaking space (char 160) after the line break gives the
                        // header a non-empty last line, so the break is not the text's end.
                        b.Child = createHeaderDescription("wesentliches Prüffeld\n" + System.Convert.ToChar(160).ToString());
                        break;
                    case (int)subPageCols.Risiken:
                        b.Child = createHeaderDescription("sonstige inh. Risiken erkennbar");
                        break;
                    case (int)subPageCols.Hinweise1:
                        b.Child = createHeaderDescription("Zusatzhinweise WP/vBP\n\n", "(zu sonstigen inh. Risiken)");
                        break;
                    case (int)subPageCols.IKS:
                        b.Child = createHeaderDescription("IKS\nPrüfung\n" + System.Convert.ToChar(160).ToString());
                        break;
                    case (int)subPageCols.Einzelfallpruefung:
                        b.Child = createHeaderDescription("Einzelfall-\nprüfung\n" + System.Convert.ToChar(160).ToString());
                        break;
                    case (int)subPageCols.Hinweise2:
                        b.Child = createHeaderDescription("Zusatzhinweise WP/vBP\n\n", "(zu Einzelfallprüfung)");
                        // The 5-wide left border matches the one set on the ZusatzHinweise2 cell
                        // in createSubPageLeafRow.
                        b.BorderThickness = new Thickness(5, 0, 0, 0);
                        break;
                    // The Position column (0) lands here and gets no header Border from the loop.
                    default: b = null;
                        break;
                }
                if (b != null)
                {
                    b.SetValue(Grid.ColumnProperty, cont);
                    tempHeader.Children.Add(b);
                }
            }

            // add Grid to Groupbox
            SynGroupBox sgbHeaderRow0 = new SynGroupBox()
            {              
                Content = tempHeader,
                Style = RowHeaderStyle,
                Margin = new Thickness(-5, 2, 0, 2),
                Padding = new Thickness(7.5, 0, 0, 0)                
            };

            return sgbHeaderRow0;
        }

        /// <summary>
        /// Shows the document's UserdefinedNameOrDefault, wrapped and top-aligned, with 2.5 top
        /// padding and no border or margin; the default document argument does not affect the
        /// result.
        /// </summary>
        private Border createSubPagePositionEdit(WpDefaultDocument item, WpDocument doc)
        {
            
            // add Headlinke for correct formating
            TextBlock tbItemName = new TextBlock() 
            {               
                Text = doc.UserdefinedNameOrDefault,
                TextWrapping = TextWrapping.Wrap,
                Style = HierarchyHeaderLeafFont                
            };

            Border iHeader = new Border()
            {                
                VerticalAlignment = VerticalAlignment.Top,                
                Child = tbItemName
            };

            iHeader.Padding = new Thickness(0, 2.5, 0, 0);
            iHeader.BorderThickness = NoBorder;                        
            iHeader.Margin = new Thickness(0);                        
   
            return iHeader;
        }

        /// <summary>
        /// Builds one leaf row for a default document, or returns null when its document is not job
        /// relevant. It ensures a WpDocument and an AuditStrategyItem exist, then fills the eight
        /// columns in subPageCols order. gridPositionCounter must stay in step with that order,
        /// because visibility and IKS logic find cells by their column number.
        /// </summary>
        private UIElement createSubPageLeafRow(WpDefaultDocument item, int level)
        {
            int gridPositionCounter = 0;
            // All controls have the same parent: a grid with one row

            using (var uow = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Matches by default document id within the current Jahresabschluss in the list
                // loaded by InitPage.
                WpDocument wpDocument = currentWpDocuments.FirstOrDefault(d => d.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && d.WpDefaultDocumentId == item.Id);
                if (wpDocument == null)
                {
                    // create wp document if not exists yet and would be needed later.
                    wpDocument = DocumentPersistenceManager.GetWpDocument(item, WpSingleton.Instance.CurrentJahresabschluss, true);
                }
                // Attaches the document to this row's own unit of work, which is disposed when the
                // row is built.
                uow.Attach(wpDocument); 
                
                // A document that is not job relevant yields no row; subPageCreateRow then returns
                // null and addSubPageRows adds nothing for it.
                if (wpDocument.IsJobRelevant == false)
                {
                    return null;
                }

                
                var auditStrategyItem = WpDocument.AuditStrategyItem(uow, wpDocument);
                if (auditStrategyItem == null) 
                {
                    // A missing item is created for this default document and Jahresabschluss and
                    // saved at once, before createYesNoBoxes looks the item up again through
                    // WpDocument.AuditStrategyItem with the same unit of work.
                    auditStrategyItem = new AuditStrategyItem() { WpDefaultDocumentId = item.Id, EntityState = EntityState.New };
                    auditStrategyItem.JahresabschlussId = wpDocument.JahresabschlussId;
                    uow.Attach(auditStrategyItem);
                    uow.SaveChanges();
                }
                // When Vorabeinschaetzung is not answered Ja, Nein is set true, so the row starts
                // with an answer and its later columns start collapsed; an item with Ja true keeps
                // its stored Nein value.
                if (auditStrategyItem.IsVorabeinschaetzungJa == false) auditStrategyItem.IsVorabeinschaetzungNein = true;
                currentAuditStrategyItems.Add(auditStrategyItem);               

                Grid tempElement = createSubPageGrid();

                Border bEditPos = createSubPagePositionEdit(item, wpDocument);                
                bEditPos.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(bEditPos);
                gridPositionCounter++;

                // Each yes/no cell is added to allYesNoGroups, so CheckCanBeFinished needs a
                // checked box in each visible one; the two rich text cells are not added and never
                // block finishing.
                Border b = createSubPageContentBorder(createYesNoBoxes(tempElement, uow, wpDocument, "IsVorabeinschaetzung"));                                              
                b.Margin = new Thickness(5, 0, -5, 0);
                b.Padding = new Thickness(10, 4, 5, 5);
                b.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(b);
                gridPositionCounter++;
                allYesNoGroups.Add(b);

                

                b = createSubPageContentBorder(createYesNoBoxes(tempElement, uow, wpDocument, "IsWesentlich"));                
                b.Margin = new Thickness(5, 0, -5, 0);
                b.Padding = new Thickness(10, 4, 5, 5);
                b.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(b);
                gridPositionCounter++;
                allYesNoGroups.Add(b);

                b = createSubPageContentBorder(createYesNoBoxes(tempElement, uow, wpDocument, "IsSonstigeRisiken"));
                b.Padding = new Thickness(10, 4, 5, 5);
                b.Margin = new Thickness(5, 0, -5, 0);
                b.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(b);
                gridPositionCounter++;
                allYesNoGroups.Add(b);

                // Column 4 (Hinweise1) holds free text bound to ZusatzHinweise1 of the item.
                b = createSubPageContentBorder(createSynRichTextBox(auditStrategyItem, "ZusatzHinweise1"));
                b.Padding = new Thickness(10, 11, 2.5, 10);
                b.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(b);
                gridPositionCounter++;
                
                b = createSubPageContentBorder(createYesNoBoxes(tempElement, uow, wpDocument, "IsIKS"));
                b.Padding = new Thickness(10, 4, 2.5, 5);
                b.Margin = new Thickness(2.5, 0, 0, 0);
                b.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(b);
                gridPositionCounter++;
                allYesNoGroups.Add(b);

                b = createSubPageContentBorder(createYesNoBoxes(tempElement, uow, wpDocument, "IsEinzelfall"));
                b.Padding = new Thickness(10, 4, 2.5, 5);
                b.Margin = new Thickness(2.5, 0, 0, 0);
                b.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(b);
                gridPositionCounter++;
                allYesNoGroups.Add(b);

                b = createSubPageContentBorder(createSynRichTextBox(auditStrategyItem, "ZusatzHinweise2"));
                b.Margin = new Thickness(2.5, 0, 0, 0);
                b.Padding = new Thickness(10, 11, 10, 10);
                // The 5-wide left border matches the Hinweise2 header cell.
                b.BorderThickness = new Thickness(5, 0, 0, 0);
                b.SetValue(Grid.ColumnProperty, gridPositionCounter);
                tempElement.Children.Add(b);
                
                // Applies the visibility and IKS rules to the stored answers before the row is
                // shown; later changes arrive through cbYesNo_ValueChanged.
                refreshVorabeinschaetzungLine(tempElement);

                // Saves what this unit of work tracks before it is disposed; the bindings keep
                // pointing at the item objects afterwards.
                uow.SaveChanges();
                return tempElement;
            }
        }

        /// <summary>
        /// Builds a Ja box and a Nein box bound two-way to bindingPath + "Ja" and bindingPath +
        /// "Nein" on the document's AuditStrategyItem. For example, "IsWesentlich" binds
        /// IsWesentlichJa and IsWesentlichNein. Each box's Tag holds the row grid so
        /// cbYesNo_ValueChanged can find its row. For "IsIKS" a TextBlock tagged "YesNo" is also
        /// added; setIKSStatus uses it to show a derived answer in place of the boxes.
        /// </summary>
        private DockPanel createYesNoBoxes(Grid grid, WpSoftDatabase uow, WpDocument doc, string bindingPath)
        {
            DockPanel dp = new DockPanel();

            Binding Bnd1 = new Binding(bindingPath + "Ja");
            Bnd1.Source = WpDocument.AuditStrategyItem(uow, doc);
            Bnd1.Mode = BindingMode.TwoWay;
            SynRadioCheckBox cbXTop = new SynRadioCheckBox() {  Text = "Ja", Tag=grid };
            cbXTop.SetBinding(SynRadioCheckBox.IsCheckedProperty, Bnd1);
            cbXTop.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(cbYesNo_ValueChanged);
            dp.Children.Add(cbXTop);
            DockPanel.SetDock(cbXTop, Dock.Top);
            Binding Bnd2 = new Binding(bindingPath + "Nein");
            Bnd2.Source = WpDocument.AuditStrategyItem(uow, doc);
            Bnd2.Mode = BindingMode.TwoWay;
            SynRadioCheckBox cbXBottom = new SynRadioCheckBox() { Text = "Nein", Tag = grid };
            cbXBottom.SetBinding(SynRadioCheckBox.IsCheckedProperty, Bnd2);
            cbXBottom.ValueChanged += new RoutedPropertyChangedEventHandler<bool>(cbYesNo_ValueChanged);
            dp.Children.Add(cbXBottom);
            DockPanel.SetDock(cbXBottom, Dock.Top);

            if (bindingPath=="IsIKS")
            {
                TextBlock tbYesNo = new TextBlock() 
                {
                    Text = "",
                    Tag="YesNo", 
                    Style = HierarchyHeaderLeafFont,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                };
                dp.Children.Add(tbYesNo);
                DockPanel.SetDock(cbXBottom, Dock.Top);
            }

            return dp;
        }


        public override bool CheckCanBeFinished()
        {
            // True only when the base check passes and every visible yes/no group has at least one
            // checked box; groups collapsed because Vorabeinschaetzung is not Ja are ignored.
            // Example: a row with Vorabeinschaetzung Ja but neither IsWesentlich box checked makes
            // this false.
            return IsNeedsConfirmationFree() && !allYesNoGroups.Any(ui => ui.Visibility==System.Windows.Visibility.Visible && anyChecked(ui)==false);            
        }

        /// <summary>
        /// Searches the logical tree, so boxes collapsed by setIKSStatus are still found; their
        /// checked state still counts.
        /// </summary>
        private bool anyChecked(UIElement element)
        {
            return UIHelper.FindLogicalChildren<SynRadioCheckBox>(element).Any(cb=>cb.IsChecked);
        }

        /// <summary>
        /// Reads the Ja box of column 1. When it is checked, all Borders in columns 2 to 7 are
        /// shown and the IKS rule is applied; otherwise they are collapsed. Nested Borders without
        /// a column value read column 0 and are left alone, as are the Position and
        /// Vorabeinschaetzung cells.
        /// </summary>
        private void refreshVorabeinschaetzungLine(Grid grid)
        {
            bool isVorabeinschaetzung = getIsYesCheckedOfColumn(grid,(int)subPageCols.Vorabeinschaetzung);
            if (isVorabeinschaetzung)
            {
                var b = UIHelper.FindLogicalChildren<Border>(grid).Where(h => (int)h.GetValue(Grid.ColumnProperty) > (int)subPageCols.Vorabeinschaetzung);
                foreach (var hlp in b)
                {
                    // Make visible
                    hlp.Visibility = System.Windows.Visibility.Visible;
                }
                setIKSStatus(grid);
            }
            else
            {
                var b = UIHelper.FindLogicalChildren<Border>(grid).Where(h => (int)h.GetValue(Grid.ColumnProperty) > (int)subPageCols.Vorabeinschaetzung);
                foreach (var hlp in b)
                {
                    // Make collapsed
                    hlp.Visibility = System.Windows.Visibility.Collapsed;
                }
            }            
        }

        /// <summary>
        /// Derives the IKS cell from columns 2 and 3. When WesentlichesPrueffeld is Ja, IKS is
        /// fixed to Ja. When neither WesentlichesPrueffeld nor Risiken is Ja, IKS is fixed to Nein.
        /// Only with WesentlichesPrueffeld not Ja and Risiken Ja may the user choose. A fixed
        /// answer hides the boxes, shows the "YesNo" text and checks the matching box, which
        /// reaches the item's IKS properties through the two-way binding.
        /// </summary>
        private void setIKSStatus(Grid grid)
        {
            bool WesentlichesPrueffeld = getIsYesCheckedOfColumn(grid, (int)subPageCols.WesentlichesPrueffeld);
            bool Risiken = getIsYesCheckedOfColumn(grid, (int)subPageCols.Risiken);
            Border bodrderIKS = UIHelper.FindLogicalChildren<Border>(grid).FirstOrDefault(h => (int)h.GetValue(Grid.ColumnProperty) == (int)subPageCols.IKS);
            if (bodrderIKS != null)
            {
                // Equivalent to WesentlichesPrueffeld || !Risiken; e.g. Wesentlich false and
                // Risiken true goes to the else branch and shows the boxes.
                if (WesentlichesPrueffeld || (!WesentlichesPrueffeld && !Risiken ))
                {
                    IEnumerable<SynRadioCheckBox> cbs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bodrderIKS);
                    foreach (var cb in cbs)
                    {
                        cb.Visibility = Visibility.Collapsed;
                    }
                    TextBlock tbYesNo = UIHelper.FindLogicalChildren<TextBlock>(bodrderIKS).FirstOrDefault(tb => tb.Tag!=null && tb.Tag.ToString()=="YesNo");
                    if (tbYesNo != null) 
                    {
                        tbYesNo.Visibility = Visibility.Visible;
                        if (WesentlichesPrueffeld)
                        {
                            tbYesNo.Text = "Ja";
                            SynRadioCheckBox tempCB = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bodrderIKS).FirstOrDefault(cb=>cb.Text=="Ja");
                            if (tempCB != null) tempCB.IsChecked = true;
                        }
                        else
                        {
                            tbYesNo.Text = "Nein";
                            SynRadioCheckBox tempCB = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bodrderIKS).FirstOrDefault(cb => cb.Text == "Nein");
                            if (tempCB != null) tempCB.IsChecked = true;
                        }
                    }
                }
                else
                {
                    IEnumerable<SynRadioCheckBox> cbs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bodrderIKS);
                    foreach (var cb in cbs) 
                    {
                        cb.Visibility = Visibility.Visible;
                    }
                    TextBlock tbYesNo = UIHelper.FindLogicalChildren<TextBlock>(bodrderIKS).FirstOrDefault(tb => tb.Tag != null && tb.Tag.ToString() == "YesNo");
                    if (tbYesNo != null) tbYesNo.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Returns IsChecked of the first "Ja" box inside the first Border placed in the given
        /// column; returns false when either is missing.
        /// </summary>
        private bool getIsYesCheckedOfColumn(Grid grid, int col)
        {
            Border bWesentlichesPrueffeld = UIHelper.FindLogicalChildren<Border>(grid).FirstOrDefault(h => (int)h.GetValue(Grid.ColumnProperty) == col);
            if (bWesentlichesPrueffeld != null)
            {
                SynRadioCheckBox cbWesentlichesPrueffeldJa = UIHelper.FindLogicalChildren<SynRadioCheckBox>(bWesentlichesPrueffeld).FirstOrDefault(cb => cb.Text == "Ja");
                if (cbWesentlichesPrueffeldJa != null) return cbWesentlichesPrueffeldJa.IsChecked;
            }
            return false;
        }

        /// <summary>
        /// Handles every yes/no box: re-evaluates the box's own row via the grid stored in its Tag,
        /// then recomputes the finish state for the whole page.
        /// </summary>
        private void cbYesNo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            if (sender is SynRadioCheckBox)
            {
                var cb = sender as SynRadioCheckBox;
                if (cb.Tag != null && cb.Tag is Grid)
                {
                    Grid grid = cb.Tag as Grid;
                    refreshVorabeinschaetzungLine(grid);
                }
                DocumentSignature.CanBeFinished = CheckCanBeFinished();
            }
        }


        /// <summary>
        /// Wraps a cell's content with default margin and padding; most callers in
        /// createSubPageLeafRow overwrite these values.
        /// </summary>
        private Border createSubPageContentBorder(UIElement tempElement)
        {
            Border bWpDocuments = new Border();
            bWpDocuments.VerticalAlignment = VerticalAlignment.Stretch;
            bWpDocuments.Child = tempElement;            
            bWpDocuments.Margin = new Thickness(5, 0, 5, 0);
            bWpDocuments.Padding = new Thickness(5, 4, 1.5, 5);
            return bWpDocuments;
        }

        /// <summary>
        /// Adds rows depth first. For each item it adds an optional PreHeader group box, then the
        /// item's own row, then its children ordered by Position at level + 1. Example: MENU_V is
        /// rendered at level 0, its children at 1 and grandchildren at 2. Recursion continues when
        /// subPageCreateRow returns null, so children of a non-plannable or non-relevant item are
        /// still processed.
        /// </summary>
        private void addSubPageRows(IEnumerable<WpDefaultDocument> items, int level, StackPanel posten)
        {
            if (items.Count() > 0)
            {
                foreach (var item in items)
                {
                    var hlp = from dd in currentWpDefaultDocuments where dd.ParentDefaultDocumentId == item.Id orderby dd.Position select dd;

                    // A non-empty PreHeader adds a separate header box above the item, at grouping
                    // level "Gruppe3", whether or not the item's own row is created.
                    if (string.IsNullOrEmpty(item.PreHeader) == false)
                    {
                        SynGroupBox sgbHierarchy = new SynGroupBox();
                            sgbHierarchy.Style = RowHeaderStyle;
                            sgbHierarchy.Content = new Label()
                        {
                            Content=item.PreHeader,
                            Style = HierarchyHeader1
                        };
                        sgbHierarchy.BorderBrush=WpMiddle;
                            sgbHierarchy.Margin = new Thickness(-5, 2, 0, 2);
                        WpProperties.SetGroupingLevel(sgbHierarchy, "Gruppe3");                        
                        posten.Children.Add(sgbHierarchy);
                    }

                    SynGroupBox newRow = subPageCreateRow(item, level);
                    if (newRow != null)
                    {
                        posten.Children.Add(newRow);
                    }
                                            
                    addSubPageRows(hlp, level + 1, posten);
                }
            }
        }

        /// <summary>
        /// Returns null when the item cannot be planned. An item without children in
        /// currentWpDefaultDocuments becomes a leaf row, or null when createSubPageLeafRow returns
        /// null. Any other item becomes a header label styled by level: level 0 is centred with
        /// HierarchyHeader0, grouping "Gruppe2" and print type SubHeader. Level 1 uses
        /// HierarchyHeader1 and "Gruppe3", and deeper levels use the default style.
        /// </summary>
        private SynGroupBox subPageCreateRow(WpDefaultDocument item, int level)
        {
            Style hs;
            SynGroupBox sgbForNewRow = new SynGroupBox();            
            
            var hlp = from doc in currentWpDefaultDocuments where doc.ParentDefaultDocumentId == item.Id select doc;

            if (item.CanJobBePlanned)
            {
                if (hlp.Count() == 0)
                {
                    // Leaf -> we'll create a new Grid
                    UIElement tempElement = createSubPageLeafRow(item, level);
                    if (tempElement == null) return null;
                    sgbForNewRow.Content = tempElement;
                    sgbForNewRow.Style = RowStyle;
                    WpProperties.SetGroupingLevel(sgbForNewRow, "Frage");
                }               
                else
                {
                    // header row
                    HorizontalAlignment al = HorizontalAlignment.Stretch;
                    switch (level)
                    {
                        case 0: 
                            al = HorizontalAlignment.Center;
                            hs = HierarchyHeader0;
                            WpProperties.SetGroupingLevel(sgbForNewRow, "Gruppe2");
                            WpProperties.SetPrintType(sgbForNewRow, PrintType.SubHeader);
                            break;
                        case 1:
                            hs = HierarchyHeader1;
                            WpProperties.SetGroupingLevel(sgbForNewRow, "Gruppe3");
                            break;
                        default:
                            hs = HierarchyHeaderDefault;
                            break;
                    }
                    sgbForNewRow.Content = new Label { Content = item.Name, Style = hs, HorizontalAlignment = al };
                    sgbForNewRow.Style = RowHeaderStyle;                 
                }
                sgbForNewRow.Margin = new Thickness(-5, 2, 0, 2);
                sgbForNewRow.BorderBrush = WpMiddle;
                return sgbForNewRow;
            }
            else
            {
                return null;
            }
            
        }

        /// <summary>
        /// Binds the rich text box's DocumentAsByteProperty two-way to the named property of the
        /// item, e.g. "ZusatzHinweise1"; the box is fixed at 50 pixels high.
        /// </summary>
        private SynRichTextBox createSynRichTextBox(AuditStrategyItem asi, string bindingPath)
        {            
            Binding docBinding = new Binding(bindingPath);
            
            docBinding.Source = asi;
            docBinding.Mode = BindingMode.TwoWay;            
            
            SynRichTextBox newTextBox = new SynRichTextBox() 
            { 
                Style = (Style)App.Current.FindResource("DefaultFontArtForSynRichTextBox"),
                VerticalAlignment = VerticalAlignment.Top,
                MinHeight = 50,
                MaxHeight = 50,
                Padding = new Thickness(0)                                
            };                                                  
            newTextBox.SetBinding(SynRichTextBox.DocumentAsByteProperty, docBinding);
            
            return newTextBox;
        }

    }
}
