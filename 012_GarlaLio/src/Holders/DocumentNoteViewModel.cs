/*
 * Builds a list of the current year-end closing's documents that carry notes, and opens one note
 * for editing at a time. The constructor binds OpenNoteCommand to OpenNote and subscribes to
 * NoteChangedEvent, so each note change reruns LoadDocuments. LoadDocuments queries documents and
 * notes, then hands each group of root documents to FillDocumentCollection. FillDocumentCollection
 * calls the recursive AddDocumentNotes, which puts notes in order and inserts a header node ahead
 * of each child document whose subtree had notes. The note window reference is static, so every
 * instance shares it.
 */
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

namespace Holders
{
    internal partial class DocumentNoteViewModel : GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente.AuflistungDerDateianhangsDokumenteViewModel
    {
        private ICommand openNoteCommand;
        /// <summary>
        /// Static, so opening a note from any instance replaces the window opened by any other
        /// instance.
        /// </summary>
        private static EditNoteWindow currentNoteWindow;

        /// <summary>
        /// Resolved when the field is initialised, before the constructor body runs, so the service
        /// locator must already be configured.
        /// </summary>
        private readonly IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        public DocumentNoteViewModel()
        {
            RegisterPrintHandler();
        }

        public ICommand OpenNoteCommand
        {
            get { return openNoteCommand; }
            internal set { openNoteCommand = value; }
        }


        // The base registration (InitializeCommands) has already run in the base constructor.
        private void RegisterPrintHandler()
        {
            // Goes through NoteCommandSetter because the command property's setter is internal.
            NoteCommandSetter.SetOpenNoteCommand(this, DelegateCommandFactory.CreateCommand(new Action<NoteViewModel>(OpenNote)));
            var aggregator = eventAggregator;

            // Without an aggregator nothing subscribes, and the lists are not refreshed when a
            // note changes.
            if (aggregator != null)
            {
                SubscriptionToken token = EventSubscriber.Subscribe(aggregator.GetEvent<NoteChangedEvent>(), new Action<NoteChangedEvent>(OnNoteChanged));
            }
        }


        private void OnNoteChanged(NoteChangedEvent noteChangedEvent)
        {
            // Every NoteChangedEvent reloads both lists in full, whatever the event carries.
            LoadDocuments();
        }


        private void OpenNote(NoteViewModel noteViewModel)
        {
            ShowNoteWindow(noteViewModel);
        }


        private void ShowNoteWindow(NoteViewModel noteViewModel)
        {
            // Size and location start from stored defaults and are replaced only when an earlier
            // note window exists.
            System.Windows.Size size = default(System.Windows.Size);
            SizeInitializer.Initialize(ref size, EmbeddedData.ToDoubleValue(72088), EmbeddedData.ToDoubleValue(72096));
            System.Windows.Point location = default(System.Windows.Point);
            PointInitializer.Initialize(ref location, EmbeddedData.ToDoubleValue(72104), EmbeddedData.ToDoubleValue(72112));

            // An open window passes its current size and position to the new one and is then
            // closed, so the new window appears where the user left the old one.
            if (currentNoteWindow != null)
            {
                WidthAssigner.SetWidth(ref size, ElementWidthReader.GetWidth(currentNoteWindow));
                SizeHeightSetter.SetHeight(ref size, ElementHeightReader.GetHeight(currentNoteWindow));
                PointXSetter.SetX(ref location, WindowLeftReader.GetLeft(currentNoteWindow));
                PointYSetter.SetY(ref location, WindowTopReader.GetTop(currentNoteWindow));
                WindowCloser.Close(currentNoteWindow);
            }

            EditNoteWindow editNoteWindow = EditNoteWindowFactory.Create();

            VisibilitySetter.SetVisibility(editNoteWindow, (Visibility)EmbeddedData.GetInt(72120));
            WindowOwnerSetter.SetOwner(editNoteWindow, MainWindowReader.GetMainWindow(CurrentApplication.Get()));
            // The new window receives the note's document value.
            EditNoteWindowDocumentValue.Assign(editNoteWindow, NoteDocumentValue.Get(noteViewModel.Note));
            // The window gets the same aggregator, so events it publishes can reach the
            // OnNoteChanged subscription.
            EditNoteWindowEventAggregator.SetEventAggregator(editNoteWindow, eventAggregator);

            // Stored before sizing, so the next call can read this window's bounds and close it.
            currentNoteWindow = editNoteWindow;

            // The size is applied only when both width and height exceed their stored thresholds;
            // otherwise the window keeps the size it was created with.
            if (SizeWidthReader.GetWidth(ref size) > EmbeddedData.ToDoubleValue(72124))
            {
                if (SizeHeight.GetHeight(ref size) > EmbeddedData.ToDoubleValue(72132))
                {
                    currentNoteWindow.Width = SizeWidthReader.GetWidth(ref size);
                    WindowHeight.SetHeight(currentNoteWindow, SizeHeight.GetHeight(ref size));
                }
            }

            // Position follows the same rule: both coordinates must exceed their thresholds, or
            // the window keeps its default placement.
            if (PointXReader.GetX(ref location) > EmbeddedData.ToDoubleValue(72140))
            {
                if (PointYReader.GetY(ref location) > EmbeddedData.ToDoubleValue(72148))
                {
                    WindowLeftSetter.SetLeft(currentNoteWindow, PointXReader.GetX(ref location));
                    WindowTopSetter.SetTop(currentNoteWindow, PointYReader.GetY(ref location));
                }
            }
        }



        /// <summary>
        /// Each root collects its own and its descendants' entries in a scratch list first, so a
        /// root adds nothing unless AddDocumentNotes reports notes; with includeRoot a leaf header
        /// for the root goes first.
        /// </summary>
        private void FillDocumentCollection(ObservableCollection<object> collection, List<WpDocument> rootDocuments, List<WpDocument> documents, List<Note> notes, bool includeRoot)
        {
            foreach (var childDoc in rootDocuments)
            {
                var childList = ObjectListFactory.Create();
                var found = AddDocumentNotes(childDoc, childList, documents, notes);

                if (found)
                {
                    if (includeRoot)
                    {
                        var leaf = new LeafNodeViewModel();
                        DocumentNodeDocument.SetDocument(leaf, childDoc);
                        DocumentNodeTitle.SetTitle(leaf, DocumentDisplayName.GetUserdefinedNameOrDefault(childDoc));
                        ObjectCollectionAdder.Add(collection, leaf);
                    }

                    foreach (var o in childList)
                    {
                        ObjectCollectionAdder.Add(collection, o);
                    }
                }
            }

            // When no root contributed anything, a placeholder node for the current document and a
            // null entry are added, so the list is never empty.
            if (CollectionCounter.GetCount(collection) == 0)
            {
                var emptyNode = new DocumentNodeViewModel();
                DocumentNodeDocument.SetDocument(emptyNode, CurrentDocumentHolder.CurrentDocument);
                DocumentNodeTitle.SetTitle(emptyNode, StringPool.GetString2(317726));
                ObjectCollectionAdder.Add(collection, emptyNode);
                ObjectCollectionAdder.Add(collection, NullValue.Value);
            }
        }

        private bool AddDocumentNotes(WpDocument document, List<object> items, List<WpDocument> documents, List<Note> notes)
        {
            // The result starts from a stored flag and is raised once notes are found here or
            // below.
            bool found = EmbeddedData.GetInt(72384) != 0;

            // For the null entity, or when items is null, the initial flag is returned unchanged
            // and nothing is added.
            if (!object.Equals(document, NullEntity.Entity))
            {
                if (items != null)
                {
                    // Direct children are the documents whose parent id equals this document's id,
                    // ordered by Position; a stored flag decides documents with no parent.
                    var childDocuments = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(documents, doc =>
                    {
                        Guid? parentGuid = DocumentParentId.GetParentId(doc);
                        Guid documentGuid = EntityIdReader.GetRequiredGuid(document);
                        if (!NullableHasValue.HasValue(ref parentGuid))
                        {
                            return EmbeddedData.GetInt(126712) != 0;
                        }
                        return GuidEquality.AreEqual(NullableValue.GetValue(ref parentGuid), documentGuid);
                    }), doc =>
                    {
                        return DocumentPosition.GetPosition(doc);
                    }));

                    // Notes belong to this document when their document value's document id
                    // matches its id.
                    var documentNotes = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(notes, note =>
                    {
                        return GuidEquality.AreEqual(DocumentValueDocumentId.GetDocumentId(NoteDocumentValue.Get(note)), EntityIdReader.GetRequiredGuid(document));
                    }));

                    // A document with neither children nor notes sets the result from a stored
                    // flag.
                    if (System.Linq.Enumerable.Any(childDocuments) || System.Linq.Enumerable.Any(documentNotes))
                    {
                        foreach (var note in documentNotes)
                        {
                            if (!found)
                            {
                                found = EmbeddedData.GetInt(72388) != 0;
                            }

                            // This document's own notes are added ahead of any child documents.
                            CollectionAdder.Add(items, CreateNoteViewModel(note));
                        }

                        foreach (var item in childDocuments)
                        {
                            // The count is taken before recursing so the child's header lands
                            // ahead of its content: with 2 notes already listed and 3 entries
                            // added by the child, the node goes in at index 2.
                            var pos = ListCount.Get(items);
                            bool childrenHaveNotes = AddDocumentNotes(item, items, documents, notes);

                            // A child whose subtree reports no notes gets no header node.
                            if (childrenHaveNotes)
                            {
                                found = childrenHaveNotes;
                                // Tells the node whether the child has children of its own,
                                // checked over all loaded documents rather than only those with
                                // notes.
                                var hasElements = System.Linq.Enumerable.Any(documents, doc =>
                                {
                                    Guid? parentGuid = DocumentParentId.GetParentId(doc);
                                    Guid itemGuid = EntityIdReader.GetRequiredGuid(item);
                                    if (!NullableHasValue.HasValue(ref parentGuid))
                                    {
                                        return EmbeddedData.GetInt(126716) != 0;
                                    }
                                    return GuidEquality.AreEqual(NullableValue.GetValue(ref parentGuid), itemGuid);
                                });

                                var node = new DocumentNodeViewModel();
                                DocumentNodeDocument.SetDocument(node, item);
                                DocumentNodeTitle.SetTitle(node, DocumentDisplayName.GetUserdefinedNameOrDefault(item));
                                DocumentNodeChildren.SetHasChildren(node, hasElements);
                                IndexedItemInserter.Insert(items, pos, node);
                            }
                        }
                    }
                    else
                    {
                        found = EmbeddedData.GetInt(72392) != 0;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Loads the current year's documents and their notes and fills the general and
        /// numbering-module lists with the documents that carry notes, as the attachment list's
        /// Init does with attachments.
        /// </summary>
        public void LoadDocuments()
        {
            // Both lists are cleared first, so an exception in the query leaves them empty, not
            // stale.
            GmDocuments.Clear();
            ZmDocuments.Clear();
            using (var db = new GarlaLio.Models.WpSoftDatabase(GarlaLio.WpSingleton.Instance.DbContext.ConnectionString))
            {
                Guid jahresabschlussId = GarlaLio.WpSingleton.Instance.CurrentJahresabschluss.Id;
                // Loads the current closing's documents with their default documents, leaving out
                // one Mapping value.
                var documents = LinqToDB.LinqExtensions.LoadWith(db.WpDocuments, wp => wp.WpDefaultDocument).Where(wp => wp.JahresabschlussId == jahresabschlussId && wp.Mapping != 7).ToList();
                // Notes are matched to the closing through their document value's document.
                var notes = LinqToDB.LinqExtensions.LoadWith(db.Notes, n => n.WpDocumentValue).Where(n => n.WpDocumentValue.WpDocument.JahresabschlussId == jahresabschlussId).ToList();
                // General roots are parentless documents not based on the Zahlenmodul default
                // document, ordered by Position.
                var gmRoot = documents.Where(wd => !wd.ParentWpDocumentId.HasValue && wd.WpDefaultDocumentId != GarlaLio.Interface.Constants.WpDefaultDocumentGuid.Zahlenmodul).OrderBy(wd => wd.Position).ToList();
                FillDocumentCollection(GmDocuments, gmRoot, documents, notes, true);
                // The Zahlenmodul list is filled only while group mode is inactive; otherwise it
                // stays empty after the clear above.
                if (GarlaLio.WpSingleton.Instance.IsKonzernModusInactive)
                {
                    var zmRoot = documents.Where(wd => !wd.ParentWpDocumentId.HasValue && wd.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.Zahlenmodul).OrderBy(wd => wd.Position).ToList();
                    // Zahlenmodul roots get no header node of their own, only their notes and
                    // child headers.
                    FillDocumentCollection(ZmDocuments, zmRoot, documents, notes, false);
                }
            }
        }

        private NoteViewModel CreateNoteViewModel(Note note)
        {
            var avm = new NoteViewModel(note);
            return avm;
        }
    }

    /// <summary>
    /// Lets the view model assign its command through the property's internal setter.
    /// </summary>
    internal sealed class NoteCommandSetter
    {
        internal static void SetOpenNoteCommand(DocumentNoteViewModel viewModel, System.Windows.Input.ICommand command) { viewModel.OpenNoteCommand = command; }
    }
}
