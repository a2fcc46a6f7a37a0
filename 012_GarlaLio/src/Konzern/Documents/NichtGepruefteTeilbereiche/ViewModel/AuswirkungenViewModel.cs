/*
 * Builds two trees of item view models, one for the balance sheet and one for profit and loss,
 * from a flat list of documents, and lets the user rename items, delete items and edit three
 * free-criteria column headers. LoadTrees must run first, because the delete command, the header
 * setters and SavePage all read the root collections it fills. The header texts are read lazily
 * from the report document into cache fields and written back to it when changed. Deleting marks
 * documents as deleted in the database at once; other edits are kept in memory until SavePage
 * stores every changed document and value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GongSolutions.Wpf.DragDrop;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    public partial class AuswirkungenViewModel<T> : ViewModelBase where T : AuswirkungenItemViewModel, new()
    {
        /// <summary>
        /// Each command is created on first access and then reused.
        /// </summary>
        private RelayCommand _editFreeCriteria1HeaderCommand;
        private RelayCommand _editFreeCriteria2HeaderCommand;
        private RelayCommand _editFreeCriteria3HeaderCommand;
        private RelayCommand<T> _editCommand;
        private RelayCommand<T> _deleteCommand;
        /// <summary>
        /// Report document: it holds the free-criteria header values, supplies ReportTitle, and is
        /// always included in SavePage.
        /// </summary>
        private readonly WpDocument _wpDocument;
        /// <summary>
        /// Flat list the trees are built from; the delete cascade also looks up children here by
        /// ParentId rather than walking the tree.
        /// </summary>
        private readonly IList<WpDocument> _currentDocuments;
        private ObservableCollection<T> _bilanzTreeRoot;
        private ObservableCollection<T> _guvTreeRoot;
        /// <summary>
        /// A null or empty cache means not loaded yet, so the getters re-read the document value
        /// whenever the cache is empty.
        /// </summary>
        private string _freeCriteria1HeaderCache;
        private string _freeCriteria2HeaderCache;
        private string _freeCriteria3HeaderCache;
        private readonly IDropTarget _treeDropHandler = new TreeDropHandler<T>();
        private readonly string _contextId;

        public AuswirkungenViewModel(string contextId, WpDocument wpDocument, IList<WpDocument> currentDocuments)
        {
            _contextId = contextId;
            _wpDocument = wpDocument;
            _currentDocuments = currentDocuments;
        }

        /// <summary>
        /// Trims the bound header text and falls back to the default constant when it is blank. For
        /// example, "  Region " becomes "Region" and "   " becomes FreeCriteria1Header's default;
        /// the assignment goes through the setter, which writes only on a real change.
        /// </summary>
        public RelayCommand EditFreeCriteria1HeaderCommand =>
            _editFreeCriteria1HeaderCommand ?? (_editFreeCriteria1HeaderCommand = new RelayCommand(() =>
            {
                var header = FreeCriteria1Header?.Trim();

                if (string.IsNullOrEmpty(header))
                {
                    header = AuswirkungenConstants.FreeCriteria1Header;
                }

                FreeCriteria1Header = header;
            }));

        public RelayCommand EditFreeCriteria2HeaderCommand =>
            _editFreeCriteria2HeaderCommand ?? (_editFreeCriteria2HeaderCommand = new RelayCommand(() =>
            {
                var header = FreeCriteria2Header?.Trim();

                if (string.IsNullOrEmpty(header))
                {
                    header = AuswirkungenConstants.FreeCriteria2Header;
                }

                FreeCriteria2Header = header;
            }));

        public RelayCommand EditFreeCriteria3HeaderCommand =>
            _editFreeCriteria3HeaderCommand ?? (_editFreeCriteria3HeaderCommand = new RelayCommand(() =>
            {
                var header = FreeCriteria3Header?.Trim();

                if (string.IsNullOrEmpty(header))
                {
                    header = AuswirkungenConstants.FreeCriteria3Header;
                }

                FreeCriteria3Header = header;
            }));

        /// <summary>
        /// Trims the item's header in place; a header that is blank after trimming is left exactly
        /// as it was.
        /// </summary>
        public RelayCommand<T> EditCommand => _editCommand ?? (_editCommand = new RelayCommand<T>(x =>
        {
            var header = x.Header;
            var trimmedHeader = header.Trim();

            if (string.IsNullOrEmpty(trimmedHeader))
            {
                return;
            }

            x.Header = trimmedHeader;
        }));

        /// <summary>
        /// The database commit happens before the view model is removed from the tree. An item
        /// without a document is ignored and stays in the tree.
        /// </summary>
        public RelayCommand<T> DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand<T>(x =>
        {
            using var wpc = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            var wpd = x.WpDocument;

            if (wpd == null)
            {
                return;
            }

            DeleteWpDocumentRecursive(wpc, wpd);
            wpc.SaveChanges();

            // Level Drei documents form the profit and loss tree in LoadTrees, so the item is
            // searched for there; every other level belongs to the balance sheet tree.
            if (wpd.Level == (int) Document2Level.Drei)
            {
                RemoveItemRecursive(GuvTreeRoot.First(), x);
            }
            else
            {
                RemoveItemRecursive(BilanzTreeRoot.First(), x);
            }
        }));

        public string ReportTitle => _wpDocument.Name;

        /// <summary>
        /// Depth-first: descendants are marked Deleted and attached before their parent.
        /// Descendants are found only among _currentDocuments, so a child missing from that list is
        /// not deleted.
        /// </summary>
        private void DeleteWpDocumentRecursive(WpSoftDatabase wpc, WpDocument wpDocument)
        {
            if (wpDocument != null)
            {
                var docs = _currentDocuments.Where(x => (x.ParentId == wpDocument.Id)).ToList();

                if (docs.Any())
                {
                    foreach (var wpd in docs)
                    {
                        DeleteWpDocumentRecursive(wpc, wpd);
                    }
                }

                wpDocument.EntityState = EntityState.Deleted;
                wpc.Attach(wpDocument);
            }
        }

        /// <summary>
        /// If the item is a direct child of parent, it is removed there and the search stops on
        /// that branch; otherwise every child is searched. Each removal only changes a child's own
        /// collection, never the parent.Children collection being enumerated.
        /// </summary>
        private void RemoveItemRecursive(AuswirkungenItemViewModel parent, T item)
        {
            if (parent.Children.Contains(item))
            {
                parent.Children.Remove(item);
            }
            else
            {
                var enumerator = parent.Children.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var aiivm = enumerator.Current;
                    RemoveItemRecursive(aiivm, item);
                }
            }
        }

        /// <summary>
        /// Pushes the current visibility flags for criteria 2 and 3 into every node of the two item
        /// subtypes, recursively. A null parent, from an empty root collection, does nothing.
        /// </summary>
        private void CreateCustomText(AuswirkungenItemViewModel parent)
        {
            if (parent == null)
                return;

            var aiivm = parent as AuswirkungenIItemViewModel;

            if (aiivm != null)
            {
                aiivm.ShowCriteria2 = FreeCriteria2HeaderIsVisible;
                aiivm.ShowCriteria3 = FreeCriteria3HeaderIsVisible;
            }
            else
            {
                var aiiivm = parent as AuswirkungenIIItemViewModel;

                if (aiiivm != null)
                {
                    aiiivm.ShowCriteria2 = FreeCriteria2HeaderIsVisible;
                    aiiivm.ShowCriteria3 = FreeCriteria3HeaderIsVisible;
                }
            }

            var enumerator = parent.Children.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var item = enumerator.Current;
                CreateCustomText(item);
            }
        }

        /// <summary>
        /// Each child gets its parent's level plus one; for example, the root at 0 gives children
        /// at 1 and grandchildren at 2. A child's subtree is built completely before the child is
        /// added to its parent, and siblings keep the order of childrenDocuments.
        /// </summary>
        private void CreateDocument(List<WpDocument> allDocuments, T parentViewModel,
            List<WpDocument> childrenDocuments)
        {
            if (childrenDocuments == null)
                return;

            var level = parentViewModel.Level + 1;

            foreach (var childWpDocument in childrenDocuments)
            {
                var newViewModelItem = new T {WpDocument = childWpDocument, Level = level};

                var childWpViewModel = newViewModelItem as AuswirkungenIItemViewModel;

                if (childWpViewModel != null)
                {
                    childWpViewModel.ShowCriteria2 = FreeCriteria2HeaderIsVisible;
                    childWpViewModel.ShowCriteria3 = FreeCriteria3HeaderIsVisible;
                }
                else
                {
                    var childWpViewModelIII = newViewModelItem as AuswirkungenIIItemViewModel;
                    if (childWpViewModelIII != null)
                    {
                        childWpViewModelIII.ShowCriteria2 = FreeCriteria2HeaderIsVisible;
                        childWpViewModelIII.ShowCriteria3 = FreeCriteria3HeaderIsVisible;
                    }
                }

                // Grandchildren are looked up in allDocuments, so only documents in the filtered
                // list passed by LoadTrees can appear in the tree.
                var linkedDocuments = allDocuments.Where(x => (x.ParentId == childWpDocument.Id)).ToList();
                CreateDocument(allDocuments, newViewModelItem, linkedDocuments);
                parentViewModel.Children.Add(newViewModelItem);
            }
        }

        /// <summary>
        /// Iterative depth-first walk using an explicit stack. A node's document is yielded when
        /// its own state is not Unchanged or when any of its values has a state ordered after
        /// Unchanged in the enum. Because children are pushed in order, the last child is popped
        /// first.
        /// </summary>
        private static IEnumerable<WpDocument> GetDocumentsRecursive(AuswirkungenItemViewModel x)
        {
            var stack = new Stack<AuswirkungenItemViewModel>(new[] {x});

            while (stack.Any())
            {
                var next = stack.Pop();

                if (next.WpDocument.EntityState != EntityState.Unchanged ||
                    next.WpDocument.WpDocumentValues.Any(v => v.EntityState > EntityState.Unchanged))
                {
                    yield return next.WpDocument;
                }

                foreach (var subItem in next.Children)
                    stack.Push(subItem);
            }
        }

        /// <summary>
        /// Stores the changed documents from both trees plus the report document, whatever the
        /// report document's state. After each document, only its values with a state after
        /// Unchanged are saved. Both root collections must hold an element, because First throws on
        /// an empty sequence.
        /// </summary>
        public void SavePage()
        {
            using var wpc = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            // Copying into a List runs the lazy iterators fully before any save happens.
            var linkedDocuments = new List<WpDocument>(GetDocumentsRecursive(BilanzTreeRoot.First())
                .Concat(GetDocumentsRecursive(GuvTreeRoot.First())));
            
            linkedDocuments.Add(_wpDocument);
            
            foreach (var doc in linkedDocuments)
            {
                wpc.Save(doc);
                var values = doc.WpDocumentValues;

                var valuesList = values.Where(x => x.EntityState > EntityState.Unchanged);

                foreach (var value in valuesList)
                {
                    wpc.Save(value);
                }
            }
        }

        /// <summary>
        /// Plain auto-style property: assigning it raises no change notification.
        /// </summary>
        public ObservableCollection<T> BilanzTreeRoot
        {
            get => _bilanzTreeRoot;
            set => _bilanzTreeRoot = value;
        }

        public ObservableCollection<T> GuvTreeRoot
        {
            get => _guvTreeRoot;
            set => _guvTreeRoot = value;
        }

        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public bool IsDirty => false;

        /// <summary>
        /// Lazily loaded from the report document; if no value is stored, the default constant is
        /// cached instead.
        /// </summary>
        public string FreeCriteria1Header
        {
            get
            {
                if (string.IsNullOrEmpty(_freeCriteria1HeaderCache))
                {
                    var wpDdv = _wpDocument.GetValue(DocumentDefinitionConstants.FreeCriteria1Header, false);
                    if (wpDdv != null)
                    {
                        _freeCriteria1HeaderCache = wpDdv.ControlValue;
                    }
                    else
                    {
                        _freeCriteria1HeaderCache = AuswirkungenConstants.FreeCriteria1Header;
                    }
                }

                return _freeCriteria1HeaderCache;
            }
            set
            {
                // The visibility flags depend on this header, so their change notifications are
                // raised too, and the new flags are copied down both trees.
                if (value != _freeCriteria1HeaderCache)
                {
                    var wpDdv = _wpDocument.GetValue(DocumentDefinitionConstants.FreeCriteria1Header);
                    wpDdv.ControlValue = value;
                    _freeCriteria1HeaderCache = value;

                    RaisePropertyChanged(() => FreeCriteria1Header);
                    RaisePropertyChanged(() => FreeCriteria2HeaderIsVisible);
                    RaisePropertyChanged(() => FreeCriteria3HeaderIsVisible);

                    CreateCustomText(BilanzTreeRoot.FirstOrDefault());
                    CreateCustomText(GuvTreeRoot.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Hidden when criteria 1 is empty or equals FreeCriteriaWAG; for example, choosing that
        /// value for criteria 1 also hides criteria 3 through the next flag.
        /// </summary>
        public bool FreeCriteria2HeaderIsVisible =>
            !string.IsNullOrEmpty(FreeCriteria1Header) &&
            string.Equals(FreeCriteria1Header, AuswirkungenConstants.FreeCriteriaWAG) == false;

        public string FreeCriteria2Header
        {
            get
            {
                if (string.IsNullOrEmpty(_freeCriteria2HeaderCache))
                {
                    var wpDdv = _wpDocument.GetValue(DocumentDefinitionConstants.FreeCriteria2Header, false);
                    if (wpDdv != null)
                    {
                        _freeCriteria2HeaderCache = wpDdv.ControlValue;
                    }
                    else
                    {
                        _freeCriteria2HeaderCache = AuswirkungenConstants.FreeCriteria2Header;
                    }
                }

                return _freeCriteria2HeaderCache;
            }
            set
            {
                if (value != _freeCriteria2HeaderCache)
                {
                    var wpDdv = _wpDocument.GetValue(DocumentDefinitionConstants.FreeCriteria2Header);
                    wpDdv.ControlValue = value;
                    _freeCriteria2HeaderCache = value;

                    RaisePropertyChanged(() => FreeCriteria2Header);
                    RaisePropertyChanged(() => FreeCriteria2HeaderIsVisible);
                    RaisePropertyChanged(() => FreeCriteria3HeaderIsVisible);

                    CreateCustomText(BilanzTreeRoot.FirstOrDefault());
                    CreateCustomText(GuvTreeRoot.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Visible only when criteria 1 and criteria 2 are both non-empty and neither equals
        /// FreeCriteriaWAG.
        /// </summary>
        public bool FreeCriteria3HeaderIsVisible => !string.IsNullOrEmpty(FreeCriteria1Header) &&
                                                    !string.Equals(FreeCriteria1Header, AuswirkungenConstants.FreeCriteriaWAG) &&
                                                    !string.IsNullOrEmpty(FreeCriteria2Header) &&
                                                    string.Equals(FreeCriteria2Header, AuswirkungenConstants.FreeCriteriaWAG) ==
                                                    false;

        public string FreeCriteria3Header
        {
            get
            {
                if (String.IsNullOrEmpty(_freeCriteria3HeaderCache))
                {
                    var wpDdv = _wpDocument.GetValue(DocumentDefinitionConstants.FreeCriteria3Header, false);
                    if (wpDdv != null)
                    {
                        _freeCriteria3HeaderCache = wpDdv.ControlValue;
                    }
                    else
                    {
                        _freeCriteria3HeaderCache = AuswirkungenConstants.FreeCriteria3Header;
                    }
                }

                return _freeCriteria3HeaderCache;
            }
            set
            {
                // No visibility flag depends on criteria 3, so only its own change is raised and
                // the trees are not updated.
                if (value != _freeCriteria3HeaderCache)
                {
                    var wpDdv = _wpDocument.GetValue(DocumentDefinitionConstants.FreeCriteria3Header);
                    wpDdv.ControlValue = value;
                    _freeCriteria3HeaderCache = value;
                    RaisePropertyChanged(() => FreeCriteria3Header);
                }
            }
        }

        /// <summary>
        /// Expects the MenuV and GuV default documents to be in _currentDocuments, since their Ids
        /// are read without a null check. The balance sheet root gets the HeaderId caption and
        /// takes Level Eins to Zwo documents sorted by level then position. The profit and loss
        /// root gets no header and takes Level Drei documents sorted by position. Each tree is set
        /// as a new single-root collection.
        /// </summary>
        public void LoadTrees()
        {
            var docBilanz = _currentDocuments.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.MenuV);
            var treeDoc = new T();
            treeDoc.WpDocument = docBilanz;
            treeDoc.Level = 0;
            treeDoc.Header = AuswirkungenConstants.HeaderId;
            var docs = _currentDocuments
                .Where(x => x.Level >= (int) Document2Level.Eins && x.Level <= (int) Document2Level.Zwo)
                .OrderBy(x => x.Level).ThenBy(x => x.Position).ToList();
            CreateDocument(docs, treeDoc, docs.Where(x => x.ParentId == docBilanz.Id).ToList());
            BilanzTreeRoot = new ObservableCollection<T> {treeDoc};

            var docGuv = _currentDocuments.FirstOrDefault(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.GuV);
            treeDoc = new T();
            treeDoc.WpDocument = docGuv;
            treeDoc.Level = 0;
            docs = _currentDocuments.Where(x => x.Level == (int) Document2Level.Drei).OrderBy(x => x.Position)
                .ToList();
            CreateDocument(docs, treeDoc, docs.Where(x => x.ParentId == docGuv.Id).ToList());
            GuvTreeRoot = new ObservableCollection<T> {treeDoc};
        }

        public IDropTarget TreeDropHandler
        {
            get { return _treeDropHandler; }
        }
    }
}
