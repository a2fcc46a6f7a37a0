/*
 * Extends MainWindow with a page-saving switch driven by embedded data, a matcher for dock
 * contents, a request type that pairs a page with a name, and a singleton holding static delegate
 * fields and instance methods. Those instance methods match the signatures of several of the
 * fields: document keys, workflow item checks, confirmable and rich-text checks, menu item checks
 * and the PageRequest actions. The Holders namespace adds thin static wrappers that each forward
 * to one page member or return one type handle, and PrintOrSavePage calls through them.
 */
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
        /// Passes true to SaveAllPages when the embedded integer is any nonzero value and false
        /// when it is zero.
        /// </summary>
        private void ApplyFeatureFlag()
        {
            SaveAllPages(EmbeddedData.ReadInt32(12020) != 0);
        }

        /// <summary>
        /// Holds a DocumentContent that must be set in Content before MatchesContent is called.
        /// </summary>
        private sealed class DocumentMatcher
        {
            public AvalonDock.DocumentContent Content;
            public DocumentMatcher()
            {
            }

            internal bool MatchesContent(AvalonDock.DocumentContent content)
            {
                // The equality result is turned into 1 or 0 and compared with an embedded integer,
                // so the stored number decides whether a match means equal or unequal contents;
                // any value other than 0 or 1 makes every call return false.
                return (object.Equals(Content, content) ? 1 : 0) == EmbeddedData.ReadInt32(120328);
            }
        }

        /// <summary>
        /// Bundles one page with a name so both can travel through a single
        /// Action&lt;PageRequest&gt; delegate.
        /// </summary>
        public class PageRequest
        {
            public GarlaLio.Documents.WpBasicPage Page;
            public string Name;
            public PageRequest(
            string detailsToShow,
            GarlaLio.Documents.WpBasicPage docPageToPrint)
            {
                // The constructor stores detailsToShow as Name and docPageToPrint as Page, and
                // neither is checked for null.
                Name = detailsToShow;
                Page = docPageToPrint;
            }
        }

        [global::System.Serializable]
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// The instance methods read no instance state, so this one shared object serves only
            /// as a target for them.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();
            
            /// <summary>
            /// Every delegate field here is static and starts as null, and this file assigns none
            /// of them, so each must be filled before it is invoked.
            /// </summary>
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
            
            /// <summary>
            /// SavePageAction, PrintPageAction and ClosePageAction share the PageRequest signature
            /// that PrintOrSavePage has.
            /// </summary>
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
            
            /// <summary>
            /// Returns the same DocumentPosition value as GetDocumentSortIndex, so either one gives
            /// the same ordering key.
            /// </summary>
            internal int GetDocumentOrder(GarlaLio.Models.Entities.WpDocument document)
            {
                return DocumentPosition.GetPosition(document);
            }

            internal bool IsWorkflowItemActive(GarlaLio.Controls.WorkflowMenuItem item)
            {
                // The visibility is narrowed to its low 8 bits, then widened back to int to be
                // compared with the embedded integer.
                return (byte)VisibilityReader.GetVisibility(item) == EmbeddedData.ReadInt32(120272);
            }

            internal System.Guid GetDocumentId(GarlaLio.Models.Entities.WpDocument document)
            {
                return EntityIdReader.GetRequiredGuid(document);
            }

            /// <summary>
            /// A confirmable that casts to a rich text box is judged by whether its Tag equals a
            /// pooled string; every other confirmable gets the same fixed answer from embedded
            /// data.
            /// </summary>
            internal bool IsConfirmableDirty(MinoTia.IConfirmable confirmable)
            {
                if (RichTextBoxCast.TryCast(confirmable) != null)
                    return object.Equals(TagReader.GetTag(RichTextBoxExplicitCast.CastToRichTextBox(confirmable)), StringPool.ReadPackedString(266942));
                return EmbeddedData.ReadInt32(120288) != 0;
            }

            internal bool HasRichTextChanges(MinoTia.SynRichTextBox richTextBox)
            {
                // Uses the same Tag test as IsConfirmableDirty, but the 1 or 0 outcome is compared
                // with an embedded integer, so the stored number can invert the meaning.
                return ((object.Equals(TagReader.GetTag(richTextBox), StringPool.ReadPackedString(266942)) ? 1 : 0) == EmbeddedData.ReadInt32(120292));
            }

            /// <summary>
            /// Pages of the Musterbericht type take the same save route as SaveRequestedPage and
            /// return early. All other pages go to PdfPageSaver with the request name and a
            /// flag read from embedded data.
            /// </summary>
            internal void PrintOrSavePage(MainWindow.PageRequest request)
            {
                // The request is read without a null check, so a null request throws here.
                GarlaLio.Documents.WpBasicPage page = request.Page;
                string name = request.Name;
                // The branch is chosen by comparing the page's runtime type with the
                // MusterberichtMainPage type rebuilt from the handle that the Holders helper
                // returns.
                if (TypeEquality.AreEqual(RuntimeTypeReader.GetRuntimeType(page), Type.GetTypeFromHandle(MusterberichtMainPageTypeHelper.GetTypeHandle())))
                {
                    // For these pages the request name and the embedded flag are never used.
                    PagePreview.PrintPreview(page);
                    return;
                }
                // The request name is passed on as the file name, together with a flag that is
                // true for any nonzero embedded value.
                PdfPageSaver.Save(page, name, EmbeddedData.ReadInt32(120312) != 0);
            }

            internal bool IsMenuItemEnabled(System.Windows.Controls.MenuItem item)
            {
                // Enabled only when the item's header equals one pooled string.
                return InstanceEquality.AreEqual(StringPool.ReadPackedString(534176), MenuItemHeaderReader.GetHeader(item));
            }

            internal bool IsMenuItemVisible(System.Windows.Controls.MenuItem item)
            {
                // A header that differs from the first pooled string is visible only if it equals
                // a second pooled string; a header that equals the first one skips that test and
                // takes its answer from embedded data.
                if (!InstanceEquality.AreEqual(StringPool.ReadPackedString(534195), MenuItemHeaderReader.GetHeader(item)))
                {
                    return InstanceEquality.AreEqual(StringPool.ReadPackedString(534337), MenuItemHeaderReader.GetHeader(item));
                };
                return EmbeddedData.ReadInt32(120320) != 0;
            }

            internal int GetDocumentSortIndex(GarlaLio.Models.Entities.WpDocument document)
            {
                return DocumentPosition.GetPosition(document);
            }

            /// <summary>
            /// Works like IsWorkflowItemActive and differs only in the embedded integer that the
            /// narrowed visibility is compared with.
            /// </summary>
            internal bool IsWorkflowItemPending(GarlaLio.Controls.WorkflowMenuItem item)
            {
                return (byte)VisibilityReader.GetVisibility(item) == EmbeddedData.ReadInt32(120324);
            }

        }
    }
}

namespace Holders
{
    // Proxies that need classes kept out of the build until the main window comes in (written here so
    // that they come in with it).
    internal sealed class MusterberichtMainPageTypeHelper
    {
        /// <summary>
        /// Returns the handle for MusterberichtMainPage so that PrintOrSavePage can rebuild that
        /// type with Type.GetTypeFromHandle.
        /// </summary>
        internal static System.RuntimeTypeHandle GetTypeHandle() { return typeof(GarlaLio.Accounting.Reports.Musterbericht.MusterberichtMainPage).TypeHandle; }
    }

    /// <summary>
    /// Any other page is saved as a PDF file the user picks (WpBasicPage.SaveAsPdf).
    /// </summary>
    internal sealed class PdfPageSaver
    {
        /// <summary>
        /// Forwards its arguments in order to SaveAsPdf, with no logic of its own.
        /// </summary>
        internal static void Save(GarlaLio.Documents.WpBasicPage page, string fileName, bool onlyFinishedDocuments) { page.SaveAsPdf(fileName, onlyFinishedDocuments); }
    }

    internal sealed class PagePathReader
    {
        /// <summary>
        /// Returns the page's PathToPage unchanged.
        /// </summary>
        internal static GarlaLio.Helpers.Menus.MenuPath GetPathToPage(GarlaLio.Documents.WpBasicPage page) { return page.PathToPage; }
    }

    internal sealed class PagePathSetter
    {
        /// <summary>
        /// Overwrites the page's PathToPage with the given path.
        /// </summary>
        internal static void SetPathToPage(GarlaLio.Documents.WpBasicPage page, GarlaLio.Helpers.Menus.MenuPath path) { page.PathToPage = path; }
    }

    /// <summary>
    /// A Musterbericht main page is printed its own way: its preview is the PDF it builds.
    /// </summary>
    internal sealed class PagePreview
    {
        /// <summary>
        /// Forwards to the page's own PrintPreview, with no other logic.
        /// </summary>
        internal static void PrintPreview(GarlaLio.Documents.WpBasicPage page) { page.PrintPreview(); }
    }
}
