/*
 * Builds a WPF printable folder list for the current year-end closing by adding one group box per
 * folder to a StackPanel. GenerateFolders loads the default folders, the default documents and the
 * closing's folders in one database session and attaches each default folder's folders to it. It
 * then walks the default-folder tree depth-first from the roots through CreateChildWpFolders, and
 * CreateTextGroupBox builds each row. CreateFolderItemGroupBoxes and CreateFolderItemGroupBox
 * build the same kind of row from a FolderItem tree instead. Both paths resolve display names
 * through the GetUserdefinedFolderNameOrDefault overloads and depend on _stackPanel having been
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using System.Windows.Documents;
using GarlaLio.MVVM;
using GarlaLio.Converters;
using MinoTia;
using GarlaLio.Interface.Constants;
using LinqToDB;
using GarlaLio.DataAccess.DataModels.Utils;
using Holders;

namespace GarlaLio.Documents.Ordnerinhalte
{
    public partial class FolderGenerator
    {
        #region Fields
        /// <summary>
        /// Full cache of default folders from the last GenerateFolders call; IsWpFolderHeader and
        /// CreateChildWpFolders search it for children by ParentDefaultFolderId.
        /// </summary>
        private List<WpDefaultFolder> _wpDefaultFolderList;
        /// <summary>
        /// Cache of default documents from the same load, passed to the list-based name lookup by
        /// GetFolderName.
        /// </summary>
        private List<WpDefaultDocument> _wpDefaultDocumentList;

        /// <summary>
        /// Source of the documents that GetFolderName searches by folder WpDocumentId; it has to be
        /// assigned before any FolderItem row is built.
        /// </summary>
        private WpDocumentsTree tree;

        /// <summary>
        /// Target panel for every generated group box; GenerateFolders sets it, and
        /// CreateFolderItemGroupBoxes uses it without a null check.
        /// </summary>
        private StackPanel _stackPanel;

        /// <summary>
        /// Looked up once when the generator is constructed, so Application.Current must exist by
        /// then; TryFindResource gives null for a missing key, and the text blocks then keep their
        /// default style.
        /// </summary>
        private readonly System.Windows.Style _textBlockStyle = (Style)Application.Current.TryFindResource("SidePanel_SectionTitleStyle");


        #endregion


        #region Properties

        /// <summary>
        /// Folders of the current closing; GenerateFolders replaces the whole list on every call.
        /// </summary>
        private List<WpFolder> _currentWpFolders = new List<WpFolder>();

        public List<WpFolder> CurrentWpFolders
        {
            get { return _currentWpFolders; }
            private set
            { _currentWpFolders = value; }
        }

        #endregion


        /// <summary>
        /// Fills the panel with the standard folder tree of the current year-end closing (CreateChildWpFolders from
        /// the top-level folders), each standard folder holding the closing's folders made from it. No code in this
        /// build tells which folders belong to which tab (<paramref name="folderType"/>), so every tab shows the whole tree.
        /// </summary>
        public void GenerateFolders(StackPanel stackPanel, FolderType folderType)
        {
            // Boxes are appended to the panel, which is not cleared here, so calling this twice on
            // one panel adds the tree twice.
            _stackPanel = stackPanel;
            var jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // All three lists are read inside a single connection and then held in memory, so
                // the recursive build below runs against this snapshot rather than the database.
                _wpDefaultFolderList = db.WpDefaultFolders.ToList();
                _wpDefaultDocumentList = db.WpDefaultDocuments.ToList();
                CurrentWpFolders = db.WpFolders.Where(f => f.JahresabschlussId == jahresabschlussId).ToList();
            }
            // Each default folder's WpFolders is replaced by the closing's folders pointing at it,
            // which may be an empty collection. CreateTextGroupBox takes the first entry and the
            // user-defined-subfolder branch takes all of them.
            foreach (var defaultFolder in _wpDefaultFolderList)
                defaultFolder.WpFolders = new ObservableCollection<WpFolder>(CurrentWpFolders.Where(f => f.WpDefaultFolderId == defaultFolder.Id));

            // Roots are the default folders without a parent, ordered by Position; they start at
            // level 0 with showTitle false, so the remarks column and editor are not created on
            // this path.
            CreateChildWpFolders(_wpDefaultFolderList.Where(f => f.ParentDefaultFolderId == null).OrderBy(f => f.Position), 0, false);
        }

        /// <summary>
        /// Whether a folder gets the remarks editor (only with showTitle). No code in this build names the folders
        /// that have one, so none does.
        /// </summary>
        private bool IsWpFolderChildOfXyz(WpDefaultFolder wpDefaultFolder)
        {
            // CreateTextGroupBox only consults this when showTitle is true, and then only to
            // decide on the rich text editor in the fourth column.
            return false;
        }

        #region Private Methods
        /// <summary>
        /// Der WpDefaultFolder wird als Überschrift dargestellt, wenn er Unterordner hat, weswegen dieser keine Checkbox enthält
        /// </summary>
        private bool IsWpFolderHeader(WpDefaultFolder wpDefaultFolder)
        {
            // The check runs against the full default-folder list, so a folder with children
            // counts as a header even when every child is later filtered out in group mode or by
            // the user-defined-subfolder rule.
            return _wpDefaultFolderList.FirstOrDefault(u => u.ParentDefaultFolderId == wpDefaultFolder.Id) != null;
        }

        /// <summary>
        /// Depth-first: each folder's row is added before its children's rows, so panel order
        /// matches a pre-order walk. Level grows by 30 per depth, 0 for roots, 30 for their
        /// children, 60 below, and the level is only read as lvl == 0 and, in IsEmphasizedFolder,
        /// lvl == 30.
        /// </summary>
        private void CreateChildWpFolders(IEnumerable<WpDefaultFolder> wpFolders, int lvl, bool showTitle)
        {
            // Liste von Ebene X kommend
            if (wpFolders is null) return;

            foreach (var wpFolderDefault in wpFolders)
            {
                // In group mode, folders flagged IsEinzelabschlussOnly are skipped together with
                // their whole subtree; outside group mode every folder passes.
                if (!WpSingleton.Instance.IsKonzernModusActive || !wpFolderDefault.IsEinzelabschlussOnly)
                {
                    // Children are taken from the cache by parent id and ordered by Position, and
                    // every call rescans the whole list.
                    var filteredFolderList = _wpDefaultFolderList.Where(child => child.ParentDefaultFolderId == wpFolderDefault.Id)
                                                            .OrderBy(child => child.Position)
                                                            .ToList();
                    SynGroupBox itemToAdd;
                    // Wenn das WpDefaultFolder Objekt benutzerdefinierte Unterordner erlaubt
                    if (WpSingleton.Instance.IsArbeitspapiere && wpFolderDefault.HasUserDefinedSubFolders)
                    {
                        // dann wird für jeden vorhandenen WpFolder ein eigener Eintrag angefügt
                        var filteredFolderListLocal = new List<WpDefaultFolder>();
                        // Each child default folder is replaced by one clone per WpFolder it owns,
                        // named after that folder, and each clone carries only that single
                        // WpFolder. Example: a child holding folders named "B" and "A" yields
                        // clones "A" then "B", while a child holding no folders yields no clone at
                        // all.
                        foreach (var folder in filteredFolderList)
                        {
                            foreach (var wpFolder in folder.WpFolders.OrderBy(child => child.FolderName))
                            {
                                var subFolder = folder.Clone();
                                subFolder.FolderName = wpFolder.FolderName;
                                var singleFolderList = new ObservableCollection<WpFolder>();
                                singleFolderList.Add(wpFolder);
                                subFolder.WpFolders = singleFolderList;
                                filteredFolderListLocal.Add(subFolder);
                            }
                        }
                        filteredFolderList = filteredFolderListLocal;
                    }

                    // Outside the user-defined-subfolder case the folder is always shown. Inside
                    // it, the folder and its subtree are dropped when every clone's folders have
                    // empty names. All is true on an empty list, so a folder whose children own no
                    // WpFolders is dropped as well.
                    if (!WpSingleton.Instance.IsArbeitspapiere || !wpFolderDefault.HasUserDefinedSubFolders
                        || !filteredFolderList.All(child => child.WpFolders.All(wpFolder => string.IsNullOrEmpty(wpFolder.FolderName))))
                    {
                        itemToAdd = CreateTextGroupBox(wpFolderDefault, lvl, showTitle);

                        if (itemToAdd != null)
                        {
                            // Headers and roots get 30 more bottom spacing on top of whatever
                            // margin the box starts with.
                            if (IsWpFolderHeader(wpFolderDefault) || lvl == 0)
                            {
                                var cur = itemToAdd.Margin;
                                cur.Bottom = cur.Bottom + 30;
                                itemToAdd.Margin = cur;
                            }
                            if (_stackPanel != null)
                            {

                                // The very first box in the panel gets a uniform margin of 30
                                // instead, which also discards the extra bottom spacing set just
                                // above.
                                if (_stackPanel.Children.Count == 0)
                                    itemToAdd.Margin = new Thickness(30);

                                _stackPanel.Children.Add(itemToAdd);
                            }
                        }

                        if (filteredFolderList.Any())
                        {
                            // The recursion passes the filtered list, so in the user-defined case
                            // it descends into the clones rather than the original children.
                            CreateChildWpFolders(filteredFolderList, lvl + 30, showTitle);
                        }
                    }
                }
            }
        }

        #region rückwärtserstellung Kinder zu Eltern

        /// <summary>
        /// Builds one row with a name label in column 0, then a checkbox or a yellowish marker in
        /// column 1. Column 2 holds an editable name or a fixed label, and column 3 holds a remarks
        /// editor when showTitle is set and IsWpFolderChildOfXyz allows it.
        /// </summary>
        private SynGroupBox CreateTextGroupBox(WpDefaultFolder wpDefaultFolder, int lvl, bool showTitle)
        {
            var itemToAdd = new SynGroupBox();

            var gridInGroupBox = Create2ColumnGrid(showTitle);

            using (var curDb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // The row is bound to the folder's first WpFolder. When the folder owns none, one
                // is obtained from DocumentPersistenceManager for the current closing, and the row
                // binds to that instance.
                var wpFolder = wpDefaultFolder.WpFolders.FirstOrDefault();
                if (wpFolder == null)
                    wpFolder = DocumentPersistenceManager.GetWpFolder(wpDefaultFolder, WpSingleton.Instance.CurrentJahresabschluss, null, false);

                var textBlock = new TextBlock();

                textBlock.Text = wpDefaultFolder.GetFullSpecifiedFolderName(wpFolder);
                textBlock.Style = _textBlockStyle;
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;

                if (IsWpFolderHeader(wpDefaultFolder) || lvl == 0)
                    textBlock.FontWeight = FontWeights.ExtraBold;

                // Setting this binding replaces the text assigned above, so the label shows
                // wpFolder.FolderName and follows its changes.
                Binding bindings = new Binding(nameof(WpFolder.FolderName))
                {
                    Source = wpFolder,
                    Mode = BindingMode.OneWay,
                };

                var textBindingExpression = textBlock.SetBinding(TextBlock.TextProperty, bindings);

                Grid.SetColumn(textBlock, 0);
                gridInGroupBox.Children.Add(textBlock);

                var borderSetViaCode = new Border();
                borderSetViaCode.Margin = new Thickness(4);

                // Only non-header folders get a checkbox; headers show a border styled
                // ThemeBorderStyleYellowish in its place.
                if (!IsWpFolderHeader(wpDefaultFolder))
                {
                    // The binding is OneWay, so the checkbox reflects WpFolder.IsChecked, and
                    // clicks are not written back through this binding.
                    Binding bindingc = new Binding(nameof(WpFolder.IsChecked))
                    {
                        Source = wpFolder,
                        Mode = BindingMode.OneWay,
                    };
                    SynRadioCheckBox checkBoxIsMarkedForPrintCreation = new SynRadioCheckBox();
                    checkBoxIsMarkedForPrintCreation.Content = "";
                    checkBoxIsMarkedForPrintCreation.HorizontalAlignment = HorizontalAlignment.Left;
                    checkBoxIsMarkedForPrintCreation.VerticalAlignment = VerticalAlignment.Center;
                    checkBoxIsMarkedForPrintCreation.Margin = new Thickness(5);
                    checkBoxIsMarkedForPrintCreation.Padding = new Thickness(5);

                    var checkIsCheckedExpression = checkBoxIsMarkedForPrintCreation.SetBinding(SynRadioCheckBox.IsCheckedProperty, bindingc);

                    borderSetViaCode.Child = checkBoxIsMarkedForPrintCreation;
                    borderSetViaCode.SetResourceReference(FrameworkElement.StyleProperty, "ThemeBorderStyle");
                }
                else
                {
                    borderSetViaCode.SetResourceReference(FrameworkElement.StyleProperty, "ThemeBorderStyleYellowish");
                }

                Grid.SetColumn(borderSetViaCode, 1);
                gridInGroupBox.Children.Add(borderSetViaCode);

                Border border = new Border();

                // Folders with a changeable name get a TextBox bound TwoWay to FolderName, so
                // edits reach the WpFolder instance; all other folders get a read-only label.
                if (wpDefaultFolder.HasChangeableFolderName)
                {
                    border.Margin = new Thickness(5, 5, 5, 5);

                    TextBox textBox = new TextBox();
                    textBox.TextWrapping = TextWrapping.Wrap;
                    textBox.HorizontalAlignment = HorizontalAlignment.Left;
                    textBox.VerticalAlignment = VerticalAlignment.Center;

                    Binding bindingTextBox = new Binding(nameof(WpFolder.FolderName))
                    {
                        Source = wpFolder,
                        Mode = BindingMode.TwoWay,
                    };

                    var x = textBox.SetBinding(TextBox.TextProperty, bindingTextBox);
                    // An empty FolderName leaves the box blank after binding, so it is filled with
                    // the name resolved from the default folder or the document.
                    if (textBox.Text == string.Empty)
                    {
                        textBox.Text = GetUserdefinedFolderNameOrDefault(wpFolder);
                    }


                    border.Child = textBox;
                }
                else
                {
                    border.Margin = new Thickness(15, 5, 5, 5);

                    TextBlock textBlockSetViaCode = new TextBlock();
                    textBlockSetViaCode.Text = wpDefaultFolder.FolderName;
                    textBlockSetViaCode.Style = _textBlockStyle;
                    textBlockSetViaCode.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlockSetViaCode.VerticalAlignment = VerticalAlignment.Center;

                    // Besides headers and roots, IsEmphasizedFolder bolds two specific folders at
                    // the second level in group mode.
                    if (IsWpFolderHeader(wpDefaultFolder) || lvl == 0 || IsEmphasizedFolder(lvl, wpDefaultFolder.Id))
                        textBlockSetViaCode.FontWeight = FontWeights.ExtraBold;

                    // Bound to the default folder's own FolderName, not the WpFolder's, with the
                    // default binding mode.
                    Binding bindingTextBlock = new Binding(nameof(WpFolder.FolderName))
                    {
                        Source = wpDefaultFolder,
                    };

                    var textBlockBindingExpression = textBlockSetViaCode.SetBinding(TextBlock.TextProperty, bindingTextBlock);

                    // When the default folder has no name, the resolved name of the WpFolder is
                    // used. Folders whose default document is WpDefaultDocumentGuid.UserDefined
                    // get an empty label instead.
                    if (textBlockSetViaCode.Text == string.Empty)
                    {
                        textBlockSetViaCode.Text = GetUserdefinedFolderNameOrDefault(wpFolder);
                        if (wpDefaultFolder.WpDefaultDocumentId != null && wpDefaultFolder.WpDefaultDocumentId == WpDefaultDocumentGuid.UserDefined)
                        {
                            textBlockSetViaCode.Text = "";
                        }
                    }

                    border.Child = textBlockSetViaCode;
                }

                // Attached print metadata: the name cell is marked PrintFormat.Normal and the
                // whole row PrintType.NORMAL.
                WpProperties.SetPrintFormat(border.Child, PrintFormat.Normal);

                PrintType printType = PrintType.NORMAL;

                WpProperties.SetPrintType(itemToAdd, printType);

                // Rows for these four Dauerakte default folders also join the print group named by
                // GlobalConsts.GrundbesitzTableName.
                if (wpDefaultFolder.Id == WpDefaultFolderKonzernGuid.Dauerakte.UnterlagenZuGrundbesitz
                    || wpDefaultFolder.Id == WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderUnterlagenZuGrundbesitz1
                    || wpDefaultFolder.Id == WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderUnterlagenZuGrundbesitz2
                    || wpDefaultFolder.Id == WpDefaultFolderKonzernGuid.Dauerakte.EmptyDefaultFolderUnterlagenZuGrundbesitz3)
                {
                    WpProperties.SetPrintGroup(itemToAdd, GlobalConsts.GrundbesitzTableName);
                }

                Grid.SetColumn(border, 2);
                gridInGroupBox.Children.Add(border);

                if (showTitle)
                {

                    if (IsWpFolderChildOfXyz(wpDefaultFolder))
                    {
                        var borderButtonSetViaCode = new Border();
                        borderButtonSetViaCode.Margin = new Thickness(5, 5, 5, 5);
                        borderButtonSetViaCode.HorizontalAlignment = HorizontalAlignment.Right;
                        borderButtonSetViaCode.VerticalAlignment = VerticalAlignment.Center;

                        // Editor is 60 to 120 high, accepts returns and tabs, and starts with
                        // GlobalConsts.TitlePlaceholder as its only paragraph.
                        var userDefinedTextEditor = new SynRichTextBox();
                        userDefinedTextEditor.AdornerOrientation = Orientation.Vertical;
                        userDefinedTextEditor.MinHeight = 60;
                        userDefinedTextEditor.MaxHeight = 120;
                        userDefinedTextEditor.Padding = new Thickness(5);
                        userDefinedTextEditor.AcceptsReturn = true;
                        userDefinedTextEditor.AcceptsTab = true;

                        userDefinedTextEditor.SetScrollHeader(true, false);

                        var doc = new FlowDocument();
                        doc.TextAlignment = TextAlignment.Left;
                        var para = new Paragraph();
                        para.Inlines.Add(new Run(GlobalConsts.TitlePlaceholder));

                        doc.Blocks.Add(para);
                        userDefinedTextEditor.Document = doc;
                        // The persistence id is the WpFolder's Id, which ties the editor's content
                        // to that folder.
                        DocumentPersistenceManager.SetPersistenceId(userDefinedTextEditor, wpFolder.Id.ToString());

                        borderButtonSetViaCode.Child = userDefinedTextEditor;
                        Grid.SetColumn(borderButtonSetViaCode, 3);
                        WpProperties.SetPrintType(borderButtonSetViaCode, PrintType.NORMAL);
                        gridInGroupBox.Children.Add(borderButtonSetViaCode);
                    }
                }

                curDb.Close();
            }

            itemToAdd.Content = gridInGroupBox;
            return itemToAdd;
        }

        /// <summary>
        /// True only in group mode at level 30, meaning direct children of a root, and only for the
        /// two listed folder ids. At level 0 or 60 it is always false.
        /// </summary>
        private bool IsEmphasizedFolder(int lvl, Guid wpDefaultFolderId)
        {
            if (WpSingleton.Instance.IsKonzernModusActive && lvl == 30)
            {
                if (wpDefaultFolderId == WpDefaultFolderKonzernGuid.Hauptakte.KommunikationAufsichtsorgan
                    || wpDefaultFolderId == WpDefaultFolderKonzernGuid.Arbeitspapiere.PruefungJahresabschluesseKonzernU)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Columns are a 350 px label (200 to 500), a 50 px checkbox, and a 350 px name. When
        /// showTitle is true a fourth 500 px column (200 to 750) holds the remarks editor that
        /// CreateTextGroupBox places in column 3.
        /// </summary>
        private static Grid Create2ColumnGrid(bool showTitle)
        {
            Grid grid = new Grid();

            ColumnDefinition colDef = new ColumnDefinition() { Width = new GridLength(350, GridUnitType.Pixel) };
            colDef.MinWidth = 200;
            colDef.MaxWidth = 500;
            grid.ColumnDefinitions.Add(colDef);

            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(50) });

            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(350, GridUnitType.Pixel) });

            if (showTitle)
            {
                colDef = new ColumnDefinition() { Width = new GridLength(500, GridUnitType.Pixel) };
                colDef.MinWidth = 200;
                colDef.MaxWidth = 750;
                grid.ColumnDefinitions.Add(colDef);
            }
            return grid;
        }
        #endregion rückwärtserstellung

        /// <summary>
        /// Same depth-first layout as CreateChildWpFolders, but over FolderItem objects linked
        /// through Parent. Children of an item are all items whose Parent is that item, ordered by
        /// their default folder's Position, and each call rescans allFolderItems.
        /// </summary>
        private void CreateFolderItemGroupBoxes(List<FolderItem> allFolderItems, IEnumerable<FolderItem> folderItems, int lvl)
        {
            foreach (var folderItem in folderItems)
            {
                var children = allFolderItems.Where(child => child.Parent == folderItem)
                                             .OrderBy(child => child.DefaultFolder.Position)
                                             .ToList();
                var hasChildren = children.Any();
                var itemToAdd = CreateFolderItemGroupBox(folderItem, lvl, hasChildren);

                // Items with children and roots get 30 more bottom spacing, and the first box in
                // the panel gets a uniform margin of 30 as in CreateChildWpFolders.
                if (hasChildren || lvl == 0)
                {
                    var cur = itemToAdd.Margin;
                    cur.Bottom = cur.Bottom + 30;
                    itemToAdd.Margin = cur;
                }

                // Needs _stackPanel set beforehand; unlike CreateChildWpFolders there is no null
                // check here.
                if (_stackPanel.Children.Count == 0)
                    itemToAdd.Margin = new Thickness(30);

                _stackPanel.Children.Add(itemToAdd);

                if (hasChildren)
                {
                    CreateFolderItemGroupBoxes(allFolderItems, children, lvl + 30);
                }
            }
        }

        /// <summary>
        /// Header status comes from hasChildren, which the caller computes, rather than from
        /// IsWpFolderHeader. HasContent chooses an editable TextBox over a label, and the grid
        /// never has the remarks column.
        /// </summary>
        private SynGroupBox CreateFolderItemGroupBox(FolderItem folderItem, int lvl, bool hasChildren)
        {
            var itemToAdd = new SynGroupBox();

            var gridInGroupBox = Create2ColumnGrid(false);

            var textBlock = new TextBlock();
            textBlock.Text = folderItem.Path;
            textBlock.Style = _textBlockStyle;
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            if (hasChildren || lvl == 0)
                textBlock.FontWeight = FontWeights.ExtraBold;

            // This binding replaces the Path text set above, so the label shows the folder's
            // FolderName.
            Binding bindings = new Binding(nameof(WpFolder.FolderName))
            {
                Source = folderItem.Folder,
                Mode = BindingMode.OneWay,
            };

            var textBindingExpression = textBlock.SetBinding(TextBlock.TextProperty, bindings);

            Grid.SetColumn(textBlock, 0);
            gridInGroupBox.Children.Add(textBlock);

            var borderSetViaCode = new Border();
            borderSetViaCode.Margin = new Thickness(4);

            if (!hasChildren)
            {
                Binding bindingc = new Binding(nameof(WpFolder.IsChecked))
                {
                    Source = folderItem.Folder,
                    Mode = BindingMode.OneWay,
                };
                SynRadioCheckBox checkBoxIsMarkedForPrintCreation = new SynRadioCheckBox();
                checkBoxIsMarkedForPrintCreation.Content = "";
                checkBoxIsMarkedForPrintCreation.HorizontalAlignment = HorizontalAlignment.Left;
                checkBoxIsMarkedForPrintCreation.VerticalAlignment = VerticalAlignment.Center;
                checkBoxIsMarkedForPrintCreation.Margin = new Thickness(5);
                checkBoxIsMarkedForPrintCreation.Padding = new Thickness(5);

                var checkIsCheckedExpression = checkBoxIsMarkedForPrintCreation.SetBinding(SynRadioCheckBox.IsCheckedProperty, bindingc);

                borderSetViaCode.Child = checkBoxIsMarkedForPrintCreation;
                borderSetViaCode.SetResourceReference(FrameworkElement.StyleProperty, "ThemeBorderStyle");
            }
            else
            {
                borderSetViaCode.SetResourceReference(FrameworkElement.StyleProperty, "ThemeBorderStyleYellowish");
            }

            Grid.SetColumn(borderSetViaCode, 1);
            gridInGroupBox.Children.Add(borderSetViaCode);

            Border border = new Border();

            if (folderItem.HasContent)
            {
                border.Margin = new Thickness(5, 5, 5, 5);

                TextBox textBox = new TextBox();
                textBox.TextWrapping = TextWrapping.Wrap;
                textBox.HorizontalAlignment = HorizontalAlignment.Left;

                Binding bindingTextBox = new Binding(nameof(WpFolder.FolderName))
                {
                    Source = folderItem.Folder,
                    Mode = BindingMode.TwoWay,
                };

                textBox.SetBinding(TextBox.TextProperty, bindingTextBox);
                // When the bound FolderName is empty, the box is filled with the name found
                // through the cached lists and tree.
                if (textBox.Text == string.Empty)
                {
                    textBox.Text = GetFolderName(folderItem.Folder);
                }

                border.Child = textBox;
            }
            else
            {
                border.Margin = new Thickness(15, 5, 5, 5);

                TextBlock textBlockSetViaCode = new TextBlock();
                textBlockSetViaCode.Text = GetFolderName(folderItem.Folder);
                textBlockSetViaCode.Style = _textBlockStyle;
                textBlockSetViaCode.HorizontalAlignment = HorizontalAlignment.Left;
                textBlockSetViaCode.VerticalAlignment = VerticalAlignment.Center;

                if (hasChildren || lvl == 0)
                    textBlockSetViaCode.FontWeight = FontWeights.ExtraBold;

                border.Child = textBlockSetViaCode;
            }

            WpProperties.SetPrintFormat(border.Child, PrintFormat.Normal);

            WpProperties.SetPrintType(itemToAdd, PrintType.NORMAL);

            Grid.SetColumn(border, 2);
            gridInGroupBox.Children.Add(border);

            itemToAdd.Content = gridInGroupBox;
            return itemToAdd;
        }

        /// <summary>
        /// Resolves a name from memory only, from the cached default folders and default documents
        /// and from tree's documents, with no database access.
        /// </summary>
        private string GetFolderName(WpFolder folder)
        {
            return GetUserdefinedFolderNameOrDefault(folder, _wpDefaultFolderList, tree.Documents, _wpDefaultDocumentList);
        }

        /// <summary>
        /// Resolution order: the folder's own name, then its loaded default folder's name, then the
        /// default folder queried by id. After that comes the linked document's user-defined or
        /// default name, then the default folder's default document name. Whatever is still set at
        /// the end is returned, which can be null or empty.
        /// </summary>
        public string GetUserdefinedFolderNameOrDefault(WpFolder folder)
        {
            var folderName = folder.FolderName;

            if (!string.IsNullOrEmpty(folderName))
            {
                // A folder named ProzessValidierung shows ProzessValidierungExtraordinary when the
                // Corona-impact check of the current closing is true. A null check value counts as
                // false through GetValueOrDefault.
                if (folder.FolderName.Equals(GlobalConsts.ProzessValidierung))
                {
                    var isCovid = DocumentPersistenceManager.GetDocumentCheckValue(WpDefaultDocumentGuid.AuswirkungenCorona, WpSingleton.Instance.CurrentJahresabschluss.Id, false);

                    if (isCovid.GetValueOrDefault())
                    {
                        folderName = GlobalConsts.ProzessValidierungExtraordinary;
                    }
                    else
                    {
                        // In the non-Covid case the name becomes ProzessValidierung only when it
                        // also equals ProzessValidierungOrdinary; otherwise it stays as it is.
                        if (folderName.Equals(GlobalConsts.ProzessValidierungOrdinary))
                        {
                            folderName = GlobalConsts.ProzessValidierung;
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(folderName))
            {
                // A loaded WpDefaultFolder is used as-is; only when it is not loaded is the
                // default folder looked up in the database by WpDefaultFolderId.
                var hasDefaultFolder = folder.WpDefaultFolder != null;
                if (hasDefaultFolder) folderName = folder.WpDefaultFolder.FolderName;

                if (string.IsNullOrEmpty(folderName))
                {
                    using (var curDb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                    {
                        WpDefaultFolder folderDefault;
                        if (!hasDefaultFolder)
                        {
                            folderDefault = curDb.WpDefaultFolders.FirstOrDefault(o => o.Id == folder.WpDefaultFolderId);
                            folderName = folderDefault?.FolderName;
                        }
                        else
                        {
                            folderDefault = folder.WpDefaultFolder;
                        }

                        if (string.IsNullOrEmpty(folderName))
                        {
                            // When the folder links to a document, only a document of the current
                            // closing counts. If none is found, the default-document fallback
                            // below is not tried and the empty name is returned.
                            if (folder.WpDocumentId.HasValue)
                            {
                                var document = curDb.WpDocuments.LoadWith(o => o.WpDefaultDocument)
                                                    .FirstOrDefault(o => o.Id == folder.WpDocumentId && o.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
                                if (document != null)
                                {
                                    return document.UserdefinedNameOrDefault;
                                }
                            }
                            else if (folderDefault != null && folderDefault.WpDefaultDocumentId.HasValue)
                            {
                                // Reached only for folders without a document id whose default
                                // folder names a default document; that default document's Name is
                                // returned.
                                var defaultDocument = curDb.WpDefaultDocuments.FirstOrDefault(o => o.Id == folderDefault.WpDefaultDocumentId);
                                if (defaultDocument != null)
                                {
                                    return defaultDocument.Name;
                                }
                            }
                        }
                    }
                }
            }

            return folderName;
        }

        /// <summary>
        /// In-memory variant used by GetFolderName. It falls back from FolderName to the default
        /// folder's name, then to the linked document's name resolved against
        /// wpDefaultDocumentList. It has no ProzessValidierung mapping and no database access.
        /// </summary>
        public string GetUserdefinedFolderNameOrDefault(WpFolder folder, IEnumerable<WpDefaultFolder> wpDefaultFolderList, IEnumerable<WpDocument> wpDocumentsList, IEnumerable<WpDefaultDocument> wpDefaultDocumentList)
        {
            var folderName = folder.FolderName;
            if (string.IsNullOrEmpty(folderName))
            {

                var folderDefault = wpDefaultFolderList.FirstOrDefault(x => x.Id == folder.WpDefaultFolderId);
                if (folderDefault != null) folderName = folderDefault.FolderName;

                if (string.IsNullOrEmpty(folderName))
                {
                    // With a null WpDocumentId no document id matches, so the name stays empty and
                    // is returned as such.
                    var document = wpDocumentsList.FirstOrDefault(x => x.Id == folder.WpDocumentId);

                    if (document != null)
                    {
                        folderName = document.GetUserdefinedNameOrDefault(wpDefaultDocumentList);
                    }
                }
            }

            return folderName;
        }

        #endregion
    }
}
