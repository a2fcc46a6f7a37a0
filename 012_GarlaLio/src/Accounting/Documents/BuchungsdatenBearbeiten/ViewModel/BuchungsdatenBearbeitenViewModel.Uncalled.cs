using GongSolutions.Wpf.DragDrop;
using GongSolutions.Wpf.DragDrop.Utilities;
using log4net;
using Microsoft.Win32;
using MiteRio;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Commands;
using GarlaLio.DataAccess;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;
using Microsoft.Practices.Prism.Regions;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.AccountingImport.ViewModels;


namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, ITreeViewSelectedItemManager, IPersistentViewModel
    {
        #region constant properties

        private static readonly log4net.ILog Log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
        readonly Dictionary<string, WpDocument> documentsByNumber = new Dictionary<string, WpDocument>();
        readonly Dictionary<string, WpDocument> documentsByName = new Dictionary<string, WpDocument>();
        readonly Dictionary<Guid, WpDocumentValue> documentValuesById = new Dictionary<Guid, WpDocumentValue>();
        readonly Dictionary<Guid, List<WpDocumentValue>> documentValuesByGroup = new Dictionary<Guid, List<WpDocumentValue>>();
        readonly Dictionary<string, string> labelTexts = new Dictionary<string, string>();
        readonly List<WpDocument> documentList = new List<WpDocument>();
        private readonly WpTreeDragAndDrop dragAndDrop = new WpTreeDragAndDrop();

        private WpTree bilanzAktivTree;
        private WpTree bilanzPassivTree;
        private WpTree guVTree;
        private WpTree debitorTree;
        private WpTree kreditorTree;
        private WpTree notAssignedTree;
        private WpTree davonVermerkeTree;
        private WpTree virtualSumTree;
        private WpTree vermoegenslageTree;
        private WpTree ertragslageTree;
        private TreeViewTagInformation bilanzAktivTreeTag;
        private TreeViewTagInformation bilanzPassivTreeTag;
        private TreeViewTagInformation guVTreeTag;
        private TreeViewTagInformation debitorTreeTag;
        private TreeViewTagInformation kreditorTreeTag;
        private TreeViewTagInformation vermoegenslageTreeTag;
        private TreeViewTagInformation ertragslageTreeTag;
        private List<WpTree> indexedTrees;
        private int currentTreeIndex;
        private object listSelectedItem;
        private bool allListItemSelectedFlag;
        private int? bilanzgewinnLimitCache;

        private DelegateCommand<Window> closeCommand;
        private DelegateCommand collapseTreeCommandCache;
        private DelegateCommand editTreeViewSelectedItemCommand;
        private DelegateCommand deleteCommand;
        private DelegateCommand openTemplateCommandCache;
        private DelegateCommand expandAllCommand;
        private DelegateCommand collapseAllCommand;
        private DelegateCommand printCommand;
        private DelegateCommand exportCommand;
        private DelegateCommand assignCommand;
        private DelegateCommand<string> transferIndividualCommandCache;
        private DelegateCommand moveAllToListCommandCache;
        private DelegateCommand moveDownCommand;
        private DelegateCommand copyCommand;
        private DelegateCommand pasteCommand;
        private DelegateCommand applyCommand;
        private DelegateCommand<string> selectTreeCommand;
        private DelegateCommand<string> editTreeCommand;
        private DelegateCommand<string> dropCommand;
        private DelegateCommand<string> searchCommand;
        private DelegateCommand<string> filterTextCommand;
        private DelegateCommand<string> exportTreeCommand;
        private List<WpDocAssignmentTreeItem> assignmentItems;
        private DelegateCommand deleteListAccountCommand;
        private DelegateCommand deleteAssignmentCommand;
        private DelegateCommand mergeListAccountCommand;

        #endregion

        #region viewmodel properties

        public ObservableCollection<DocumentMenuItemViewModel> UnassignedChangeItems
        {
            get
            {
                List<DocumentMenuItemViewModel> list = new List<DocumentMenuItemViewModel>();
                // Documents without a parent are the ones not yet assigned. Each read builds a new
                // collection from the repository, so bindings see the current state but lose the
                // previous instance.
                foreach ( WpDocument doc in Repository.Documents.Where( d => d.ParentDocumentId == null ) )
                {
                    DocumentMenuItemViewModel item = new DocumentMenuItemViewModel( MenuItemContext, doc );
                    list.Add( item );
                }
                return new ObservableCollection<DocumentMenuItemViewModel>( list );
            }
        }
        private WpTreeItemMoveHelper TreeMoveHelper
        {
            get
            {
                // Created on first use and then reused for the lifetime of this view model.
                if ( treeMoveHelper == null )
                {
                    treeMoveHelper = new WpTreeItemMoveHelper();
                }
                return treeMoveHelper;
            }
        }
        private WpTreeItemMoveHelper treeMoveHelper;


        public WpTree BilanzAktivTree { get { return bilanzAktivTree; } private set { bilanzAktivTree = value; } }
        public WpTree BilanzPassivTree { get { return bilanzPassivTree; } private set { bilanzPassivTree = value; } }
        public WpTree GuVTree { get { return guVTree; } private set { guVTree = value; } }
        public WpTree DebitorTree { get { return debitorTree; } private set { debitorTree = value; } }
        public WpTree KreditorTree { get { return kreditorTree; } private set { kreditorTree = value; } }
        public WpTree NotAssignedTree { get { return notAssignedTree; } private set { notAssignedTree = value; } }
        public WpTree DavonVermerkeTree { get { return davonVermerkeTree; } private set { davonVermerkeTree = value; } }
        public WpTree VirtualSumTree { get { return virtualSumTree; } private set { virtualSumTree = value; } }
        public WpTree VermoegenslageTree { get { return vermoegenslageTree; } private set { vermoegenslageTree = value; } }
        public WpTree ErtragslageTree { get { return ertragslageTree; } private set { ertragslageTree = value; } }
        public TreeViewTagInformation BilanzAktivTreeTag { get { return bilanzAktivTreeTag; } private set { bilanzAktivTreeTag = value; } }
        public TreeViewTagInformation BilanzPassivTreeTag { get { return bilanzPassivTreeTag; } private set { bilanzPassivTreeTag = value; } }
        public TreeViewTagInformation GuVTreeTag { get { return guVTreeTag; } private set { guVTreeTag = value; } }
        public TreeViewTagInformation DebitorTreeTag { get { return debitorTreeTag; } private set { debitorTreeTag = value; } }
        public TreeViewTagInformation KreditorTreeTag { get { return kreditorTreeTag; } private set { kreditorTreeTag = value; } }
        public TreeViewTagInformation VermoegenslageTreeTag { get { return vermoegenslageTreeTag; } private set { vermoegenslageTreeTag = value; } }
        public TreeViewTagInformation ErtragslageTreeTag { get { return ertragslageTreeTag; } private set { ertragslageTreeTag = value; } }
        public List<WpTree> IndexedTrees { get { return indexedTrees; } private set { indexedTrees = value; } }

        public bool IsErtragsLageIndivVisible
        {
            get
            {
                // When Elage is ready and the virtual sum tree is empty, the individual layout is
                // always visible. Once sums exist, it is shown only if a document of the
                // ErtragsLageIndiv type is present in the repository.
                if ( WpElageUtilities.IsElageReady( this ) )
                {
                    if ( VirtualSumTree.SubItems.Any() )
                    {
                        return Repository.Documents.Any( d => d.DocumentTypeId == ( int )DocumentTypeIds.ErtragsLageIndiv );
                    }
                    return true;
                }
                // Without Elage, visibility depends only on whether the virtual sum tree has any
                // entries, so VirtualSumTree must be set before this getter is read.
                return VirtualSumTree.SubItems.Any();
            }
        }

        public bool IsVermoegensLageIndivVisible
        {
            get
            {
                // Same rule as the earnings layout, but it checks for a VermoegensLageIndiv
                // document instead.
                if ( WpElageUtilities.IsElageReady( this ) )
                {
                    if ( VirtualSumTree.SubItems.Any() )
                    {
                        return Repository.Documents.Any( d => d.DocumentTypeId == ( int )DocumentTypeIds.VermoegensLageIndiv );
                    }
                    return true;
                }
                return VirtualSumTree.SubItems.Any();
            }
        }

        public bool IsInfoButtonVisible
        {
            get
            {
                // Without Elage, the info button appears only while the selected asset/earnings
                // tree is the earnings layout; both sides are cast to int so the tag and the
                // document type id compare by number.
                if ( !WpElageUtilities.IsElageReady( this ) )
                {
                    return ( ( int )VermoegensErtragslageTreeElageTag == ( int )DocumentTypeIds.ErtragsLageIndiv );
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Decides whether the Elage sums view starts visible, taking config before the user's
        /// stored tree state.
        /// </summary>
        private bool ShowElageSums
        {
            get
            {
                // The config flag wins over the stored setting: when it is present and true, the
                // sums view is shown whatever the user last saved. A false or unparsable flag does
                // not hide it, it just falls through to the setting.
                if ( WpUtilities.Current.ContainsAppConfigValue( AppConfigConstants.WP_SHOW_ELAGE_SUMS_BY_DEFAULT, AppConfigSections.AnnualReport ) )
                {
                    bool? temp = WpHelperBase.ToNullableBool( WpUtilities.Current.GetAppConfigValue( AppConfigConstants.WP_SHOW_ELAGE_SUMS_BY_DEFAULT, AppConfigSections.AnnualReport ) );
                    {
                        if ( temp == true )
                        {
                            return true;
                        }
                    }
                }
                if ( WpUtilities.Current.ContainsSetting( SettingNames.ElageSummenTreeState ) )
                {
                    // ContainsSetting was checked first, so a matching entry is expected to exist
                    // here; its Value may still be blank, which counts as off.
                    var elageSetting = WpUtilities.Current.Settings.FirstOrDefault( s => s.Key == SettingNames.ElageSummenTreeState );
                    if ( !String.IsNullOrWhiteSpace( elageSetting.Value ) )
                    {
                        // The stored value must parse as a 16-bit integer; any other text makes
                        // Convert.ToInt16 throw out of this getter. Only the values 1 and 3 switch
                        // the sums view on, so 0, 2 or any other number leave it off.
                        short value = Convert.ToInt16( elageSetting.Value );
                        if ( value == 1 || value == 3 )
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
    
        #region constant properties
        public WpTree StandardAccountsList;
        public WpTree DavonVermerkeAccountsList;
        public WpTree VermoegensErtragslageAccountsList;
        private object treeSelectedItem;
        #endregion
        #region viewmodel properties
        #endregion
    }
}
