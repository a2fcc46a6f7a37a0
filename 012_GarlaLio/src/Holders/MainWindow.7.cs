using Holders;

namespace GarlaLio
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Win32;
    using Cyterix.Wpf.Controls;
    using MinoTia;
    using GarlaLio.Controls;
    using GarlaLio.DataAccess;
    using GarlaLio.DataTransfer;
    using GarlaLio.Documents;
    using GarlaLio.Models;
    using GarlaLio.Models.Entities;
    using GarlaLio.Reports;
    using GarlaLio.Windows;
    
    
    internal partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Whether all pages are saved depends on a flag read from embedded data. Any non-zero
        /// value counts as true.
        /// </summary>
        private void ApplyFeatureFlag()
        {
            SaveAllPages(EmbeddedData.ReadInt32(12020) != 0);
        }

        /// <summary>
        /// The window is initialized before the menus, and the shared setup call comes last, after
        /// both.
        /// </summary>
        private void InitializeLayout()
        {
            InitializeWindow();
            InitializeMenus();
            SharedHolder0763.Invoke(this, null, SingletonHolder302.Invoke());
        }

        /// <summary>
        /// Unlike InitializeLayout, this skips InitializeWindow and only rebuilds the menus and
        /// runs the shared setup call.
        /// </summary>
        private void LoadLayout()
        {
            InitializeMenus();
            SharedHolder0763.Invoke(this, null, SingletonHolder302.Invoke());
        }

        private sealed class DocumentMatcher
        {
            public AvalonDock.DocumentContent Content;
            public DocumentMatcher()
            {
            }

            /// <summary>
            /// The call's result is turned into 0 or 1 and compared with an embedded integer. A
            /// match is only possible when that integer is 0 or 1.
            /// </summary>
            internal bool MatchesContent(AvalonDock.DocumentContent content)
            {
                return (SingletonHolder372.Invoke(Content, content) ? 1 : 0) == EmbeddedData.ReadInt32(120328);
            }
        }

        /// <summary>
        /// Carries a page together with a name. The name is passed on only by PrintOrSavePage,
        /// while the save and print actions use just the page.
        /// </summary>
        public class PageRequest
        {
            public GarlaLio.Documents.WpBasicPage Page;
            public string Name;
            public PageRequest(
            string detailsToShow,
            GarlaLio.Documents.WpBasicPage docPageToPrint)
            {
                Name = detailsToShow;
                Page = docPageToPrint;
            }
        }

        /// <summary>
        /// Holds the lambdas for the window's LINQ filters and selectors. The static fields cache
        /// the delegates built from the instance methods on the single Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DelegateCache
        {
            public static readonly DelegateCache Instance = new DelegateCache();
            
            public static System.Func<GarlaLio.Models.Entities.WpSetting, bool> SettingFilter;
            
            public static System.Func<GarlaLio.Models.Entities.WpSetting, string> SettingNameSelector;
            
            public static System.Func<System.Windows.Controls.MenuItem, bool> MenuItemFilter;
            
            public static System.Func<GarlaLio.Models.Entities.WpDocument, int> DocumentSortKey;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowActiveFilter;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowReadyFilter;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowLockedFilter;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowHiddenFilter;
            
            public static System.Func<GarlaLio.Documents.WpBasicPage, bool> PageSaveFilter;
            
            public static System.Func<GarlaLio.Documents.WpBasicPage, bool> PageCloseFilter;
            
            public static System.Func<GarlaLio.Models.Entities.WpDocument, System.Guid> DocumentIdSelector;
            
            public static System.Func<GarlaLio.Documents.WpBasicPage, bool> PagePrintFilter;
            
            public static System.Func<GarlaLio.Documents.WpBasicPage, GarlaLio.Models.Entities.WpDocument> PageDocumentSelector;
            
            public static System.Func<AvalonDock.DocumentContent, bool> ContentPageFilter;
            
            public static System.Func<AvalonDock.DocumentContent, GarlaLio.Documents.WpBasicPage> ContentPageSelector;
            
            public static System.Func<GarlaLio.Documents.WpBasicPage, bool> PageDirtyFilter;
            
            public static System.Predicate<MinoTia.IConfirmable> ConfirmablePredicate;
            
            public static System.Func<MinoTia.SynRichTextBox, bool> RichTextFilter;
            
            public static System.Func<MinoTia.IConfirmable, bool> ConfirmableFilter;
            
            public static System.Action<MinoTia.IConfirmable> ConfirmableAction;
            
            public static System.Func<AvalonDock.DocumentContent, bool> ContentFilter;
            
            public static System.Func<AvalonDock.DocumentContent, GarlaLio.Documents.WpBasicPage> ContentPageMapper;
            
            public static System.Action<MainWindow.PageRequest> SavePageAction;
            
            public static System.Action<MainWindow.PageRequest> PrintPageAction;
            
            public static System.Action<MainWindow.PageRequest> ClosePageAction;
            
            public static System.Func<System.Windows.Controls.MenuItem, bool> MenuItemEnabledFilter;
            
            public static System.Func<System.Windows.Controls.MenuItem, bool> MenuItemVisibleFilter;
            
            public static System.Func<GarlaLio.Models.Entities.WpDocument, bool> DocumentLockedFilter;
            
            public static System.Func<GarlaLio.Models.Entities.WpDocument, int> DocumentOrderSelector;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowSelectedFilter;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowPendingFilter;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowRunningFilter;
            
            public static System.Func<GarlaLio.Controls.WorkflowMenuItem, bool> WorkflowAvailableFilter;
            
            public static System.Func<System.IO.DirectoryInfo, string> DirectoryNameSelector;
            
            public static System.Func<System.IO.FileInfo, string> FileNameSelector;
            
            public static System.Func<AvalonDock.DocumentContent, bool> ContentFilterAlt;
            
            internal bool IsSettingVisible(GarlaLio.Models.Entities.WpSetting setting)
            {
                return ConditionalRiskCheck.Invoke(RosemaryMarker.GetSettingName(setting), StringPool.ReadPackedString(534143));
            }

            internal string GetSettingText(GarlaLio.Models.Entities.WpSetting setting)
            {
                return SingletonHolder772.GetSettingValue(setting);
            }

            internal int GetDocumentOrder(GarlaLio.Models.Entities.WpDocument document)
            {
                return FilterHolder.Invoke(document);
            }

            /// <summary>
            /// The flag is cut down to a byte before the comparison, so only its low eight bits
            /// count.
            /// </summary>
            internal bool IsWorkflowItemActive(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return (byte)ServiceHolder110.Flag(item) == EmbeddedData.ReadInt32(120272);
            }

            internal bool IsWorkflowItemReady(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder1072.Invoke(item);
            }

            internal bool IsWorkflowItemLocked(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder12219.Invoke(item);
            }

            internal bool IsWorkflowItemHidden(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return Holder085.Invoke(item);
            }

            /// <summary>
            /// If ThemeSwitcher matches, GraniteMarker decides. Otherwise a fixed flag from
            /// embedded data is returned, so every page that fails the first check gets the same
            /// answer.
            /// </summary>
            internal bool CanSavePage(GarlaLio.Documents.WpBasicPage page)
            {
                if (ThemeSwitcher.Invoke(page))
                    return GraniteMarker.Invoke(page);
                return EmbeddedData.ReadInt32(120276) != 0;
            }

            /// <summary>
            /// Same shape as CanSavePage, but the fallback flag is read from a separate embedded
            /// entry, so save and close can differ for pages that fail the first check.
            /// </summary>
            internal bool CanClosePage(GarlaLio.Documents.WpBasicPage page)
            {
                if (ThemeSwitcher.Invoke(page))
                    return GraniteMarker.Invoke(page);
                return EmbeddedData.ReadInt32(120280) != 0;
            }

            internal System.Guid GetDocumentId(GarlaLio.Models.Entities.WpDocument document)
            {
                return SingletonHolder0242.GetRequiredGuid(document);
            }

            /// <summary>
            /// Compares the page's document with SharedHolder0322.Entity using the same lookup that
            /// GetPageDocument uses.
            /// </summary>
            internal bool HasEmptyDocumentId(GarlaLio.Documents.WpBasicPage page)
            {
                return InstanceHolder0873.Invoke(SingletonHolder57.Invoke(page), SharedHolder0322.Entity);
            }

            internal GarlaLio.Models.Entities.WpDocument GetPageDocument(GarlaLio.Documents.WpBasicPage page)
            {
                return SingletonHolder57.Invoke(page);
            }

            /// <summary>
            /// Uses the try-cast helper on the content. GetDocumentPage below uses the plain cast
            /// helper instead, so the two are not interchangeable for content that is not a page.
            /// </summary>
            internal GarlaLio.Documents.WpBasicPage GetContentPage(AvalonDock.DocumentContent content)
            {
                return WpBasicPageTryCasts.TryCastToWpBasicPage(Singleton74.Invoke(content));
            }

            /// <summary>
            /// The checks run in the opposite order to CanSavePage and CanClosePage. Here
            /// GraniteMarker decides whether ThemeSwitcher's result is used. The results agree when
            /// both checks are true, but differ when only one is true, because that case falls back
            /// to a different embedded flag.
            /// </summary>
            internal bool CanPrintPage(GarlaLio.Documents.WpBasicPage page)
            {
                if (GraniteMarker.Invoke(page))
                    return ThemeSwitcher.Invoke(page);
                return EmbeddedData.ReadInt32(120284) != 0;
            }

            /// <summary>
            /// Only rich text boxes are compared against the packed string. Every other confirmable
            /// gets the same embedded flag.
            /// </summary>
            internal bool IsConfirmableDirty(MinoTia.IConfirmable confirmable)
            {
                if (RichTextBoxCast.TryCast(confirmable) != null)
                    return StringContains.IsStringEqual(InstanceHolder494.Invoke(RichTextBoxExplicitCast.CastToRichTextBox(confirmable)), StringPool.ReadPackedString(266942));
                return EmbeddedData.ReadInt32(120288) != 0;
            }

            internal bool HasRichTextChanges(MinoTia.SynRichTextBox richTextBox)
            {
                // Same 0/1 comparison as in DocumentMatcher. Any embedded value other than 0 or 1
                // makes this always false.
                return ((StringContains.IsStringEqual(InstanceHolder494.Invoke(richTextBox), StringPool.ReadPackedString(266942)) ? 1 : 0) == EmbeddedData.ReadInt32(120292));
            }

            /// <summary>
            /// Non-controls, and controls for which SessionState is true, return fixed embedded
            /// flags. Only the remaining controls are decided by SingletonHolder074.
            /// </summary>
            internal bool ShouldConfirm(MinoTia.IConfirmable confirmable)
            {
                if (ControlCast.TryCast(confirmable) != null)
                {
                    if (!SessionState.Invoke(ControlCast2.CastToControl(confirmable)))
                        return SingletonHolder074.Invoke(ControlCast2.CastToControl(confirmable));
                    return EmbeddedData.ReadInt32(120296) != 0;
                }
                return EmbeddedData.ReadInt32(120300) != 0;
            }

            internal void SetConfirmed(MinoTia.IConfirmable confirmable)
            {
                SingletonHolder1178.Invoke(confirmable, EmbeddedData.ReadInt32(120304) != 0);
            }

            internal GarlaLio.Documents.WpBasicPage GetDocumentPage(AvalonDock.DocumentContent content)
            {
                return WpBasicPageCasts.CastToWpBasicPage(Singleton74.Invoke(content));
            }

            /// <summary>
            /// Saves the page returned by InstanceHolder10013 for the requested page, not the
            /// requested page itself. Any change that passes request.Page straight through would
            /// skip that lookup.
            /// </summary>
            internal void SaveRequestedPage(MainWindow.PageRequest request)
            {
                GarlaLio.Documents.WpBasicPage page = request.Page;
                GarlaLio.Documents.WpBasicPage target = InstanceHolder10013.Invoke(page);
                SingletonHolder0622.Invoke(target);
            }

            /// <summary>
            /// Pages of the Musterbericht type take the same save route as SaveRequestedPage and
            /// return early. All other pages go to ComponentHolder74 with the request name and a
            /// flag read from embedded data.
            /// </summary>
            internal void PrintOrSavePage(MainWindow.PageRequest request)
            {
                GarlaLio.Documents.WpBasicPage page = request.Page;
                string name = request.Name;
                if (InstanceHolder07810.Invoke(Holder72.Invoke(page), ContentTypeHost.Create(MusterberichtMainPageTypeHelper.GetTypeHandle())))
                {
                    SingletonHolder0622.Invoke(page);
                    return;
                }
                ComponentHolder74.Invoke(page, name, EmbeddedData.ReadInt32(120312) != 0);
            }

            /// <summary>
            /// The finally block runs InstanceHolder0956 on every path: the early return for the
            /// four special page types, the normal print path, and an exception. IndigoMarker sits
            /// inside the try, so the closing call still runs even if IndigoMarker itself throws.
            /// Keep the two calls paired.
            /// </summary>
            internal void PrintPage(MainWindow.PageRequest request)
            {
                try
                {
                    GarlaLio.Documents.WpBasicPage page = request.Page;
                    IndigoMarker.Invoke();
                    // These four page types are handed to SingletonHolder692 together with the
                    // printer. Every other page is first turned into a string by StaticHolder202
                    // and then sent to the printer. A new special type must be added to this
                    // chain, or it will take the string path.
                    if (InstanceHolder07810.Invoke(Holder72.Invoke(page), ContentTypeHost.Create(MusterberichtMainPageTypeHelper.GetTypeHandle()))
                        || InstanceHolder07810.Invoke(Holder72.Invoke(page), ContentTypeHost.Create(ZugeordneteKontenMainPageHandles.GetZugeordneteKontenMainPageTypeHandle()))
                        || InstanceHolder07810.Invoke(Holder72.Invoke(page), ContentTypeHost.Create(ZugeordneteKontenEndgueltigAccess.GetZugeordneteKontenEndgueltigMainPageHandle()))
                        || InstanceHolder07810.Invoke(Holder72.Invoke(page), ContentTypeHost.Create(AnlagenspiegelPageHandles.GetAnlagenspiegelPageTypeHandle())))
                    {
                        SingletonHolder692.Invoke(page, StaticHolder1015.Invoke());
                        return;
                    }
                    GarlaLio.Reports.WpPrinter printer = StaticHolder1015.Invoke();
                    string document = StaticHolder202.Invoke(printer, page, EmbeddedData.ReadInt32(120316) != 0);
                    Holder1342.Invoke(printer, document);
                }
                finally
                {
                    InstanceHolder0956.Invoke();
                }
            }

            internal bool IsMenuItemEnabled(System.Windows.Controls.MenuItem item)
            {
                return LocalShell.Invoke(StringPool.ReadPackedString(534176), StaticHolder1078.Invoke(item));
            }

            /// <summary>
            /// If the first packed-string check fails, the second one decides. If the first
            /// succeeds, the result is a fixed embedded flag rather than the second check.
            /// </summary>
            internal bool IsMenuItemVisible(System.Windows.Controls.MenuItem item)
            {
                if (!LocalShell.Invoke(StringPool.ReadPackedString(534195), StaticHolder1078.Invoke(item)))
                {
                    return LocalShell.Invoke(StringPool.ReadPackedString(534337), StaticHolder1078.Invoke(item));
                };
                return EmbeddedData.ReadInt32(120320) != 0;
            }

            internal bool IsDocumentLocked(GarlaLio.Models.Entities.WpDocument document)
            {
                return Holder0202.Invoke(MainHub.Invoke(document));
            }

            /// <summary>
            /// Same call as GetDocumentOrder. The two sort keys must stay in step.
            /// </summary>
            internal int GetDocumentSortIndex(GarlaLio.Models.Entities.WpDocument document)
            {
                return FilterHolder.Invoke(document);
            }

            /// <summary>
            /// Same byte comparison as IsWorkflowItemActive, but against a different embedded
            /// value.
            /// </summary>
            internal bool IsWorkflowItemPending(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return (byte)ServiceHolder110.Flag(item) == EmbeddedData.ReadInt32(120324);
            }

            /// <summary>
            /// Same call as IsWorkflowItemReady. The filters in each pair share one underlying
            /// check, so changing one changes the meaning of both.
            /// </summary>
            internal bool IsWorkflowItemRunning(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder1072.Invoke(item);
            }

            internal bool IsWorkflowItemSelected(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return InstanceHolder12219.Invoke(item);
            }

            internal bool IsWorkflowItemAvailable(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return Holder085.Invoke(item);
            }

            internal string GetDirectoryName(System.IO.DirectoryInfo directory)
            {
                return ViewportScroller.Invoke(directory);
            }

            internal string GetFileName(System.IO.FileInfo file)
            {
                return ViewportScroller.Invoke(file);
            }
        }

        /// <summary>
        /// Captures the owning window and the event arguments so that a later progress update can
        /// use them. Both fields must be set before UpdateProgress runs.
        /// </summary>
        private sealed class TransferProgressHandler
        {
            public MainWindow Owner;
            public GarlaLio.DataTransfer.TransferStatusEventArgs TransferArgs;
            public TransferProgressHandler()
            {
            }

            internal void UpdateProgress()
            {
                // The progress window may be absent when transfer events arrive. In that case the
                // update is skipped entirely, including the status text set at the end.
                if (Owner._progressWindow != null)
                {
                    Holder17.Invoke(Owner._progressWindow);
                    // The value is read again after the check because it was passed by ref, and
                    // the check could have changed the local. Reading it again makes sure the
                    // value converted by DefaultHolder137 comes from TransferArgs.
                    double? progress = Falcon.Invoke(TransferArgs);
                    // The progress value is only applied when this check passes. The status text
                    // below is set either way.
                    if (SingletonHolder1205.Invoke(ref progress))
                    {
                        GarlaLio.Windows.ProgressInfoWindow window = Owner._progressWindow;
                        progress = Falcon.Invoke(TransferArgs);
                        SharedHolder0173.Invoke(window, DefaultHolder137.Invoke(ref progress));
                    }
                    StaticHolder0027.Invoke(Owner._progressWindow, InstanceHolder0837.Invoke(TransferArgs));
                }
            }
        }
    }
}
