/*
 * Holds the helper objects that the data-transfer window uses as event handlers and predicates. A
 * background worker fetches database names off the UI thread. On completion it builds a filtered
 * database list, binds it to the source combo box, picks a selection and asks the window to
 * restore its earlier selection. Small filter classes test check boxes by enabled state, tag item
 * and checked state, or compare the Guids of documents and annual statements; most fall back to an
 * embedded flag when they cannot decide. A status closure routes transfer messages to the shared
 * progress window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Holders;
using GarlaLio;
using GarlaLio.DataTransfer;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.MVVM;
using GarlaLio.Models.Entities;
namespace GarlaLio.Windows
{
    public partial class DatentransferWindow : System.Windows.Window
    {
        private sealed partial class StatusEventClosure
        {
            /// <summary>
            /// Routes one status event by its code. One embedded code replaces the progress
            /// window's current message, another adds the text as an error line, and any other code
            /// adds it as a normal line. StatusArgs and Owner are dereferenced here, so both must
            /// be set before the call.
            /// </summary>
            internal void OnTransferStatus()
            {
                if ((int)StatusArgs.Status == EmbeddedData.GetInt(121384))
                {
                    ProgressMessage.SetMessage(Owner.progressWindow, StatusArgs.Msg);
                    return;
                }
                bool isError = (int)StatusArgs.Status == EmbeddedData.GetInt(121388);
                if (isError) Owner.progressWindow.AddErrorMessage(StatusArgs.Msg); else Owner.progressWindow.AddMessage(StatusArgs.Msg);
            }
        }

        private sealed class FirstDocumentCheckFilter
        {
            public Guid documentId;

            /// <summary>
            /// A check box is judged by its item only when it is enabled and its tag is a
            /// DocumentItem; the result is then whether that item matches documentId. A disabled
            /// box or any other tag yields the embedded fallback flag.
            /// </summary>
            internal bool IsDocumentChecked(CheckBox checkBox)
            {
                if (ElementEnabledReader.IsEnabled(checkBox))
                {
                    DocumentItem item = TagReader.GetTag(checkBox) as DocumentItem;
                    if (item != null)
                    {
                        return item.MatchesId(documentId);
                    }
                }
                return EmbeddedData.GetInt(121392) != 0;
            }
        }

        private sealed class IdFilter
        {
            public Guid targetDocumentId;

            /// <summary>
            /// Uses the same test as the filter above, but against targetDocumentId: enabled box
            /// and DocumentItem tag compare ids, anything else returns the embedded fallback flag.
            /// </summary>
            internal bool IsTargetDocumentChecked(CheckBox checkBox)
            {
                if (ElementEnabledReader.IsEnabled(checkBox))
                {
                    DocumentItem item = TagReader.GetTag(checkBox) as DocumentItem;
                    if (item != null)
                    {
                        return item.MatchesId(targetDocumentId);
                    }
                }
                return EmbeddedData.GetInt(121396) != 0;
            }
        }

        private sealed class CheckedFilter
        {
            public bool? checkedState;

            /// <summary>
            /// When checkedState has a value, the box must be in exactly that state or the fallback
            /// flag is returned. With no expected state, only the tag decides.
            /// </summary>
            internal bool MatchesCheckedState(CheckBox checkBox)
            {
                if (NullableHasValue.HasValue(ref checkedState))
                {
                    bool? isChecked = ToggleButtonCheckedReader.GetIsChecked(checkBox);
                    bool expected = NullableBoolReader.GetValueOrDefault(ref checkedState);
                    // Both sides of the non-short-circuit & are evaluated; the test passes only
                    // for a non-null IsChecked equal to expected, so an indeterminate box never
                    // passes.
                    if (!(NullableFallback.GetValueOrDefault(ref isChecked) == expected & NullableHasValue.HasValue(ref isChecked)))
                    {
                        return EmbeddedData.GetInt(121400) != 0;
                    }
                }
                // Past the state test, a DocumentItem tag passes exactly when its IsFlagged is
                // set.
                DocumentItem item = TagReader.GetTag(checkBox) as DocumentItem;
                if (item != null)
                {
                    return item.IsFlagged;
                }
                return EmbeddedData.GetInt(121400) != 0;
            }
        }

        private sealed class DocumentMatch
        {
            public DocumentItem owner;

            /// <summary>
            /// A legacy entry whose TargetWpDoc is not the null entity matches when its Guid equals
            /// the Guid of owner.Document. An entry pointing at the null entity gets the fallback
            /// flag instead.
            /// </summary>
            internal bool MatchesDocument(LegacyDocumentInfo info)
            {
                if (!object.Equals(info.TargetWpDoc, NullEntity.Entity))
                {
                    return GuidEquality.AreEqual(EntityIdReader.GetRequiredGuid(info.TargetWpDoc), EntityIdReader.GetRequiredGuid(owner.Document));
                }
                return EmbeddedData.GetInt(121404) != 0;
            }
        }

        private sealed class AnnualStatementFilter
        {
            public IEnumerable<Guid> documentIds;
            public Func<Jahresabschluss, bool> statementPredicate;

            /// <summary>
            /// True when any of the client's annual statements has its Guid in documentIds; an
            /// empty statement list gives false. The predicate is created on the first call and
            /// reused afterwards, and a predicate assigned beforehand takes its place.
            /// </summary>
            internal bool HasAnnualStatement(Mandant client)
            {
                List<Jahresabschluss> statements = client.Jahresabschluesse;
                if (statementPredicate == null)
                {
                    statementPredicate = ContainsDocumentId;
                }
                return statements.Any(statementPredicate);
            }

            internal bool ContainsDocumentId(Jahresabschluss statement)
            {
                return documentIds.Contains(EntityIdReader.GetRequiredGuid(statement));
            }
        }

        private sealed class DocumentIdFilter
        {
            public Guid documentId;

            /// <summary>
            /// Matches a document whose own Guid equals the captured documentId.
            /// </summary>
            internal bool MatchesDocumentId(WpDocument document)
            {
                return GuidEquality.AreEqual(EntityIdReader.GetRequiredGuid(document), documentId);
            }
        }

        private sealed class DocumentFilter
        {
            public WpDocument document;

            /// <summary>
            /// Compares the other document's Guid with the parent id of the captured document. When
            /// the captured document has no parent id, the fallback flag is returned without any
            /// comparison.
            /// </summary>
            internal bool IsSameDocument(WpDocument other)
            {
                Guid otherId = EntityIdReader.GetRequiredGuid(other);
                Guid? sourceId = DocumentParentId.GetParentId(document);
                if (!NullableHasValue.HasValue(ref sourceId))
                {
                    return EmbeddedData.GetInt(121408) != 0;
                }
                return GuidEquality.AreEqual(otherId, NullableValue.GetValue(ref sourceId));
            }
        }

        private sealed class InitializeWorker
        {
            public List<string> names;
            public DatentransferWindow window;

            /// <summary>
            /// Runs on the worker thread and only stores the names; all control updates wait for
            /// OnWorkCompleted, which BackgroundWorker raises after this returns.
            /// </summary>
            internal void OnDoWork(object sender, DoWorkEventArgs e)
            {
                names = WpSingleton.GetDatabaseNames();
            }

            internal void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // If names was never filled, the combo box is left untouched.
                if (names != null)
                {
                    List<WpSoftDb> databases = new List<WpSoftDb>();
                    int currentIndex = EmbeddedData.GetInt(121412);
                    int selectedIndex;
                    for (int i = EmbeddedData.GetInt(121416); i < CollectionCounter.GetCount(names); i += EmbeddedData.GetInt(121424))
                    {
                        string name = IndexedItemReader.GetItem(names, i);
                        // Each name must be the name of a WpSoftDbType member.
                        WpSoftDbType dbType = (WpSoftDbType)Enum.Parse(typeof(WpSoftDbType), name);
                        try
                        {
                            // A type is kept only when it does not exceed the server type in enum
                            // order. It must also either equal one embedded type while group mode
                            // is active, or group mode must be inactive.
                            if (dbType <= ProgramContext.GetCurrentContext().ServerDbType)
                            {
                                if (GroupModeActiveCheck.IsKonzernModusActive(ProgramContext.GetCurrentContext()) && dbType == (WpSoftDbType)EmbeddedData.GetInt(121420) || GroupModeInactiveCheck.IsKonzernModusInactive(ProgramContext.GetCurrentContext()))
                                {
                                    ListAdder.Add(databases, new WpSoftDb(dbType));
                                    // Example: if the client type is the third entry accepted,
                                    // currentIndex becomes 2.
                                    if (dbType.Equals(ProgramContext.GetCurrentContext().ClientDbType))
                                    {
                                        // The remembered index is the position in the filtered
                                        // database list, just after the entry was added.
                                        currentIndex = CollectionCounter.GetCount(databases) - 1;
                                    }
                                }
                            }
                        }
                        catch (ArgumentException ex)
                        {
                            // An ArgumentException raised inside the try block is logged when
                            // error logging is enabled, and the loop moves on to the next name.
                            if (LogErrorLevel.IsErrorEnabled(Logger))
                            {
                                ErrorLogWriter.Write(Logger, ex);
                            }
                        }
                    }
                    // When settings name a client data file and every listed database passes
                    // IsDatabaseType, one more entry of an embedded type is appended. An empty
                    // list also passes this check.
                    if (!string.IsNullOrEmpty(ClientDataFileReader.GetClientDataFile(SettingsAccess.GetSettings())))
                    {
                        if (databases.All(DelegateCache.Instance.IsDatabaseType))
                        {
                            ListAdder.Add(databases, new WpSoftDb((WpSoftDbType)EmbeddedData.GetInt(121428)));
                        }
                    }
                    ElementDataContext.Set(window.sourceComboBox, databases);
                    // The default selection is counted back from the end of the list by an
                    // embedded offset.
                    selectedIndex = CollectionCounter.GetCount(databases) - EmbeddedData.GetInt(121432);
                    // The remembered client index replaces the default only when SkipExisting is
                    // set and the index has moved past its embedded starting value.
                    if (window.SkipExisting && currentIndex >= EmbeddedData.GetInt(121436))
                    {
                        selectedIndex = currentIndex;
                    }
                    // An index below the embedded bound leaves the box unselected and
                    // RestoreSelection uncalled. When it is called, the selection is always set
                    // first.
                    if (selectedIndex >= EmbeddedData.GetInt(121440))
                    {
                        SelectedIndexSetter.SetSelectedIndex(window.sourceComboBox, selectedIndex);
                        window.RestoreSelection();
                    }
                }
            }
        }

        private sealed class CheckBoxSyncClosure
        {
            public CheckBox checkBox;

            /// <summary>
            /// Both methods copy the captured box's IsChecked onto the target, including an
            /// indeterminate null, so the target mirrors the source whichever event triggers them.
            /// </summary>
            internal void SetCheckedState(CheckBox target)
            {
                ToggleButtonCheckedSetter.SetIsChecked(target, ToggleButtonCheckedReader.GetIsChecked(checkBox));
            }

            internal void SetUncheckedState(CheckBox target)
            {
                ToggleButtonCheckedSetter.SetIsChecked(target, ToggleButtonCheckedReader.GetIsChecked(checkBox));
            }
        }

        private sealed class DocumentCollector
        {
            public List<WpDocument> collectedDocuments;

            /// <summary>
            /// Passes each legacy entry together with the shared collectedDocuments list to
            /// FindTarget, so the results for many entries can gather in one list.
            /// </summary>
            internal void CollectDocument(LegacyDocumentInfo info)
            {
                LegacyDocumentTarget.FindTarget(info, collectedDocuments);
            }
        }

        private sealed partial class ImportWorker
        {
            /// <summary>
            /// The owning window whose members an import run works against.
            /// </summary>
            public DatentransferWindow Owner;
            public WpDocumentsTree DocumentsTree;
            public Func<WpDocument, bool> documentFilter;
            /// <summary>
            /// Tells whether this run is the first load.
            /// </summary>
            public bool IsInitialLoad;
            public List<WpDocument> Documents;
            public StackPanel ContentPanel;
            public StackPanel ButtonPanel;
            /// <summary>
            /// Callback stored for the end of the import.
            /// </summary>
            public Action OnCompleted;
        }
    }
}
