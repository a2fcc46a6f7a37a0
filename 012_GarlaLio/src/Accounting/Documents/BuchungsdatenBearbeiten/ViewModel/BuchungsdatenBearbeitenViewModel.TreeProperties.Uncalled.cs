// ════════════════════════════════════════════════════════════════════════════════
// BuchungsdatenBearbeiten.ViewModel
// ════════════════════════════════════════════════════════════════════════════════

using log4net;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GongSolutions.Wpf.DragDrop;
using GongSolutions.Wpf.DragDrop.Utilities;
using CommonServiceLocator;
using Unity;
using Cyterix.Wpf.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using MinoTia.Algorithm;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : GarlaLio.MVVM.ViewModel.ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        /// <summary>
        /// Maps the tab index of the assignment view to tree types and tree ranges, and from those
        /// drives which tree, accounts list and tag information the view model exposes.
        /// TabIndexToTreeType turns tabs 0 to 9 into their tree type and throws
        /// NotSupportedException for any other index. TreeTypeToTabIndex and TreeRangeFromTreeType
        /// undo it by offset from the Sky tree type, so the round trip only holds while the enum
        /// keeps those members at offsets 0 to 7, 10 and 11. Changing CurrentTreeIndex raises the
        /// dependent notifications and, when the tree range changes, adjusts deleted assignments in
        /// the other trees. The remaining properties expose selection and year-dependent state for
        /// binding.
        /// </summary>
        public static WpTreeType TabIndexToTreeType(int idx)
        {
            switch (idx)
            {
                case 0:
                    return WpTreeType.StandardAccountsForTargetAssignmentDocumentGooSky;
                case 1:
                    return WpTreeType.StandardAccountsForTargetAssignmentDocumentGooBronze;
                case 2:
                    return WpTreeType.StandardAccountsForTargetAssignmentDocumentGooSilver;
                case 3:
                    return WpTreeType.StandardAccountsForTargetAssignmentDocumentGooGold;
                case 4:
                    return WpTreeType.StandardAccountsForTargetAssignmentDocumentGooPlatinum;
                case 5:
                    return WpTreeType.StandardAccountsForTargetAssignmentDocumentStandardTaxes;
                case 6:
                    return WpTreeType.StandardAccountsForTargetAssignmentDocumentGooExpenseStatement;
                case 7:
                    return WpTreeType.DavonVermerkeForTargetAssignmentDocument;
                case 8:
                    return WpTreeType.VermoegensUndErtragslageForZielbestimmungsdokument;
                case 9:
                    return WpTreeType.GeschaeftsfuehrungsverguetungUeberHoldingAccountsForTargetAssignmentDocument;
                default:
                    throw new NotSupportedException(string.Format("Invalid tab index {0}", idx));
            }
        }

        public static int TreeTypeToTabIndex(WpTreeType treeType)
        {
            // Offsets 8 and 9 have no tab and fall into the default branch, so those tree types
            // throw here.
            switch (treeType - WpTreeType.StandardAccountsForTargetAssignmentDocumentGooSky)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                case 4:
                    return 4;
                case 5:
                    return 5;
                case 6:
                    return 6;
                case 7:
                    return 7;
                case 10:
                    return 8;
                case 11:
                    return 9;
                default:
                    throw new NotSupportedException(string.Format("TreeType {0} not supported", treeType.ToString()));
            }
        }

        public static int TreeRangeFromTreeType(WpTreeType treeType)
        {
            // Ranges group the tabs: the seven standard trees give 0, DavonVermerke gives 1, and
            // the last two types give 2. For example, offset 6 gives range 0 and offset 10 gives
            // range 2.
            switch (treeType - WpTreeType.StandardAccountsForTargetAssignmentDocumentGooSky)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    return 0;
                case 7:
                    return 1;
                case 10:
                case 11:
                    return 2;
                default:
                    throw new NotSupportedException(string.Format("TreeType {0} not supported", treeType.ToString()));
            }
        }


        public bool IsGrundsatzVorjahrVisible
        {
            get
            {
                // On the Bronze tab this column is shown only for a previous-year statement; on
                // every other tab it stays visible.
                if (CurrentTreeIndex == TreeTypeToTabIndex(WpTreeType.StandardAccountsForTargetAssignmentDocumentGooBronze))
                    return IsPreviousJahresabschluss;
                else
                    return true;
            }
        }
        public bool IsGrundsatzAktuellesJahrVisible
        {
            get
            {
                // On the Silver tab this column is shown only for a current-year statement; on
                // every other tab it stays visible.
                if (CurrentTreeIndex == TreeTypeToTabIndex(WpTreeType.StandardAccountsForTargetAssignmentDocumentGooSilver))
                    return IsCurrentJahresabschluss;
                else
                    return true;
            }
        }
        public int CurrentTreeIndex
        {
            get
            {
                return currentTreeIndex;
            }
            set
            {
                // Setting the same index again does nothing, so no notifications and no tree
                // adjustment happen.
                if (value != currentTreeIndex)
                {
                    int oldIndex = currentTreeIndex;
                    currentTreeIndex = value;
                    // Every property derived from the index is re-announced so bindings re-read
                    // the tree, tree type, accounts list and column visibility.
                    RaisePropertyChanged("CurrentTreeIndex");
                    RaisePropertyChanged("AccountsList");
                    RaisePropertyChanged("CurrentTree");
                    RaisePropertyChanged("CurrentTreeType");
                    RaisePropertyChanged("IsGrundsatzVorjahrVisible");
                    RaisePropertyChanged("IsGrundsatzAktuellesJahrVisible");
                    RefreshTargetAssignmentTitleImpl();

                    // Both the old and the new index go through TabIndexToTreeType, so an index
                    // outside 0 to 9 throws here after the notifications above have already been
                    // raised.
                    int oldTreeRange = TreeRangeFromTreeType(TabIndexToTreeType(oldIndex));
                    int newTreeRange = TreeRangeFromTreeType(TabIndexToTreeType(CurrentTreeIndex));
                    // Only a change of range triggers the adjustment: moving from tab 2 to tab 4
                    // stays in range 0 and skips it, while moving from tab 6 to tab 7 goes from
                    // range 0 to 1 and runs it.
                    if (oldTreeRange != newTreeRange)
                    {
                        foreach (WpTree tree in m_Trees)
                        {
                            // The tree now shown is left alone; in each other tree the assignment
                            // items matched by IsAssignmentDeleted are passed to
                            // CopyParentChildNodes with false.
                            if (tree.TreeType != CurrentTreeType)
                            {
                                IEnumerable<WpDocAssignmentTreeItem> treeItems = tree.FindAllTreeItems<WpDocAssignmentTreeItem>().Where(IsAssignmentDeleted);
                                tree.CopyParentChildNodes(treeItems, false);
                            }
                        }
                        // The items list is refreshed and the import flag re-announced once, after
                        // all trees are processed.
                        ItemsList.Refresh();
                        RaisePropertyChanged(nameof(IsUpdateImportEnabled));
                    }
                }
            }
        }
        public WpTree CurrentTree
        {
            get
            {
                // Indexes m_Trees by tab index, so the order of m_Trees must match the tab order
                // used by TabIndexToTreeType.
                return m_Trees[CurrentTreeIndex];
            }
        }

        public WpTreeType CurrentTreeType
        {
            get
            {
                return TabIndexToTreeType(CurrentTreeIndex);
            }
        }

        public ITreeItem SelectedTreeItem
        {
            get
            {
                // Returns the first selected item of the current tree, or null when nothing is
                // selected there.
                return CurrentTree.FindSelectedTreeItems<ITreeItem>().FirstOrDefault();
            }
        }

        private TreeViewTagInformation CurrentTreeTag
        {
            get
            {
                WpTreeType treeType = CurrentTreeType;
                // The StandardTaxes, ExpenseStatement and DavonVermerke trees have no tag
                // information and yield null, so callers must handle null.
                switch (treeType)
                {
                    case WpTreeType.StandardAccountsForTargetAssignmentDocumentGooSky:
                        return m_SkyTreeView;
                    case WpTreeType.StandardAccountsForTargetAssignmentDocumentGooBronze:
                        return m_BronzeTreeView;
                    case WpTreeType.StandardAccountsForTargetAssignmentDocumentGooSilver:
                        return m_SilverTreeView;
                    case WpTreeType.StandardAccountsForTargetAssignmentDocumentGooGold:
                        return m_GoldTreeView;
                    case WpTreeType.StandardAccountsForTargetAssignmentDocumentGooPlatinum:
                        return m_PlatinumTreeView;
                    case WpTreeType.VermoegensUndErtragslageForZielbestimmungsdokument:
                        return m_VermoegensAndErtragslageTreeView;
                    case WpTreeType.GeschaeftsfuehrungsverguetungUeberHoldingAccountsForTargetAssignmentDocument:
                        return m_GeschaeftsfuehrungshonorareHiddenTargetAssignmentTreeView;
                    default:
                        return null;
                }
            }
        }
        public WpDocTreeItem SelectedTreeDocOrSingleRoot
        {
            get
            {
                ITreeItem item = SelectedTreeItem;
                // Without a selection it falls back to the WpDocTreeItem of the current tree, but
                // only when exactly one is found; with none or several the result stays null.
                if (item == null)
                {
                    var roots = CurrentTree.FindAllTreeItems<WpDocTreeItem>().ToList();
                    if (roots.Count == 1)
                        item = roots.First();
                }
                // A selected item that is not a WpDocTreeItem also yields null through the as
                // cast.
                return item as WpDocTreeItem;
            }
        }
        public object ListSelectedItem
        {
            get
            {
                return listSelectedItem;
            }
            set
            {
                // Compares object references, so assigning an equal but different object still
                // counts as a change.
                if (listSelectedItem != value)
                {
                    listSelectedItem = value;
                    RaisePropertyChanged("SelectedListItems");
                    RefreshTargetAssignmentTitleImpl();
                }
            }
        }

        public IList<WpDocAssignmentTreeItem> SelectedListItems
        {
            get
            {
                // When the all-selected flag is set, every assignment item of the list is returned
                // in breadth-first order, regardless of the UI selection.
                if (AllListItemSelected)
                {
                    return ItemsList.FindAllTreeItems<WpDocAssignmentTreeItem>(TreeTraversal.BreadthFirst).ToList();
                }
                else
                {
                    // Otherwise only the currently selected assignment items are returned; each
                    // read builds a new list.
                    return ItemsList.FindSelectedTreeItems<WpDocAssignmentTreeItem>().ToList();
                }
            }
        }

        public bool AllListItemSelected
        {
            get { return allListItemSelectedFlag; }
            // The setter raises no change notification, so bindings on SelectedListItems are not
            // refreshed by setting this flag.
            set { allListItemSelectedFlag = value; }
        }

        public WpTree AccountsList
        {
            get
            {
                // DavonVermerke uses its own list, the two range-2 tree types share the
                // VermoegensErtragslage list, and every other tree type uses the standard list.
                if (CurrentTreeType == WpTreeType.DavonVermerkeForTargetAssignmentDocument)
                {
                    return DavonVermerkeAccountsList;
                }
                else if (CurrentTreeType == WpTreeType.VermoegensUndErtragslageForZielbestimmungsdokument || CurrentTreeType == WpTreeType.GeschaeftsfuehrungsverguetungUeberHoldingAccountsForTargetAssignmentDocument)
                {
                    return VermoegensErtragslageAccountsList;
                }
                else
                {
                    return StandardAccountsList;
                }

            }
        }
        public bool IsPreviousJahresabschluss
        {
            get
            {
                // A statement counts as previous year when its number is below the mandant's
                // number; if the mandant number is null the lifted comparison yields false, and
                // the document is treated as current year.
                return JahresabschlussHelper.GetNummer(Dokument.Jahresabschluss) < JahresabschlussHelper.GetNummer(Dokument.Mandant);
            }
        }
        public bool IsCurrentJahresabschluss
        {
            get
            {
                // Always the exact opposite of IsPreviousJahresabschluss.
                return (IsPreviousJahresabschluss == false) ? true : false;
            }
        }
        public bool IsUpdateImportEnabled
        {
            get
            {
                // Year-end documents never allow updating the import.
                if (IsJahresabschlussDocument())
                    return false;
                else
                {
                    var val = JahresabschlussHelper.GetNummer(Dokument.Mandant);
                    // Enabled only when the mandant has a number greater than 1: a number of 2
                    // enables it, while 1 or no number disables it.
                    if (val.HasValue)
                    {
                        val = JahresabschlussHelper.GetNummer(Dokument.Mandant);
                        return val.Value > 1;
                    }
                    else
                        return false;
                }
            }
        }
        public string Jahr
        {
            get
            {
                var jahr = MandantHelper.GetMandantJahreswechsel(Dokument.Mandant);
                // Stays as this placeholder when the mandant has no year-change date.
                string ret = "Jahr: ___";
                if (jahr.HasValue)
                {
                    // Previous-year statements get the "Vb." prefix, current ones "Jahr"; the
                    // document number and the four-digit year of the change date follow with no
                    // separators between them.
                    if (IsPreviousJahresabschluss)
                    {
                        string vorbemerkung = "Vb.";
                        string jahresabschluss = JahresabschlussHelper.GetNummer(Dokument);
                        ret = string.Concat(vorbemerkung, jahresabschluss, jahr.Value.ToString("yyyy"));
                    }
                    else
                    {
                        string allgJahr = "Jahr";
                        string jahresabschluss = JahresabschlussHelper.GetNummer(Dokument);
                        ret = string.Concat(allgJahr, jahresabschluss, jahr.Value.ToString("yyyy"));
                    }
                }
                return ret;
            }
        }
        public string BuchungsdatenBearbeitenTitle
        {
            get
            {
                // The title follows IsCurrentJahresabschluss, which is the negation of the
                // previous-year check.
                if (IsCurrentJahresabschluss)
                    return "Jahresabschluss(WP) - bearbeiten";
                else
                    return "Jahresabschluss vorher(WP) - bearbeiten";
            }
        }
        private int? BilanzgewinnLimit
        {
            get
            {
                // Searches only while nothing is cached; the Id of the first account in the
                // "Bilanz Gewinn" category is cached for later reads.
                if (!bilanzgewinnLimitCache.HasValue && ZielbestimmungsdokumentDokument != null)
                {
                    WpDocTreeItem item = ZielbestimmungsdokumentDokument.FindAllTreeItems<WpDocTreeItem>()
                        .FirstOrDefault(t => t.Zielbestimmungsdokumentkonto.ExportMappingsKategorie == "Bilanz Gewinn");
                    // When no such account exists the cache stays null, so the search repeats on
                    // every read.
                    if (item != null)
                        bilanzgewinnLimitCache = item.Zielbestimmungsdokumentkonto.Id;
                }
                return bilanzgewinnLimitCache;

            }
            set
            {
                // Setting null clears the cache and makes the next read search the document again.
                bilanzgewinnLimitCache = value;
            }
        }

        private bool IsGewinnVerlustVortragUsed
        {
            get
            {
                bool used = false;
                // Without the document the answer is false.
                if (KaptialRueckkennzahlenDokument != null)
                {
                    WpDocTreeItem item = KaptialRueckkennzahlenDokument.FindAllTreeItems<WpDocTreeItem>()
                        .FirstOrDefault(t => t.Zielbestimmungsdokumentkonto.ExportMappingsKategorie == "Bilanzgewinn ausschütbar Ergebnisvortrag");
                    if (item != null)
                    {
                        // Counts as used only when the balance converted to decimal is at least
                        // 1.0; for example 0.99 gives false and 1.00 gives true. With no matching
                        // account it stays false.
                        used = StandardConvert.ToDecimal(item.Zielbestimmungsdokumentkonto.Saldo0) >= 1.0M ? true : false;
                    }
                }
                return used;
            }
        }
    
        public object TreeViewSelectedItem
        {
            get
            {
                return treeSelectedItem;
            }
            set
            {
                // Compares references; on a change the notifications prompt bindings to re-read
                // SelectedTreeItem and SelectedTreeDocOrSingleRoot, which are computed from the
                // current tree's own selection rather than from this stored value.
                if (treeSelectedItem != value)
                {
                    treeSelectedItem = value;
                    RaisePropertyChanged("SelectedTreeItem");
                    RaisePropertyChanged("SelectedTreeDocOrSingleRoot");
                    RefreshTargetAssignmentTitleImpl();
                }
            }
        }
    }
}
