/*
 * Builds a WPF page where the user ticks document rows and exports the documents behind the ticked
 * rows into a PDF file. Each checkbox in CheckBoxContainer carries a RowTag, and that tag's
 * Documents list is what gets printed. The draft and attachment checkboxes change which attachment
 * rows are enabled, and they store flags that are copied onto the printer. PrintPage first checks
 * whether CurrentJahresabschluss is locked, then sets the printer flags. It then either opens the
 * print dialog, whose callback reaches PrintDocuments through PrintDirectly, or calls
 * PrintDocuments directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using EO.Pdf;
using GalaSoft.MvvmLight.Messaging;
using LinqToDB;
using log4net;
using Microsoft.Win32;
using MinoTia;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Documents
{
    public partial class DruckauswahlZMPage: WpBasicPage
    {
        #region fields

        /// <summary>
        /// The logger name comes from the declaring type through reflection, so it still fits if
        /// the class is renamed.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This value is shared by every instance. Each constructor call adds 4 for each of its 38
        /// rows, so the first page numbers its rows 81, 85, … 229 and leaves 233 behind. A second
        /// page then starts at 233.
        /// </summary>
        private static int position = 81;

        /// <summary>
        /// Holds the fixed set of default-document rows built in the constructor, each identified
        /// by WpDefaultDocumentId.
        /// </summary>
        private readonly List<RowTag> rowTags;
        /// <summary>
        /// Lists every id passed to getPosition, including ids that match no row. Repeated ids are
        /// added again.
        /// </summary>
        private readonly List<Guid> positionedDocumentIds;
        /// <summary>
        /// Copied onto the printer as MaterializeMergedFipuChanges. It is cleared whenever
        /// attachments are selected.
        /// </summary>
        private bool selectDraft;
        /// <summary>
        /// Copied onto the printer as MergeToOnePdf in PrintPage.
        /// </summary>
        private bool selectAttachments;
        /// <summary>
        /// While false, PrintPage goes through WindowDialogDrucken. While true, it skips the dialog
        /// and exports at once.
        /// </summary>
        private bool uiBlocked;

        #endregion fields

        #region constructors

        public DruckauswahlZMPage()
        {
            // `(position += 4) - 4` yields the value from before the increment. For example, with
            // position at 81 the first row gets 81 and the field moves on to 85. These tags are
            // created with empty Documents lists.
            rowTags = new List<RowTag>
            {
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulHauptteil, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilDeckblatt, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulBilanz, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulGuV, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulAnhang, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulLagebericht, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulBestaetigungsvermerk, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulVermoegensLage, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulErtragsLage, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulFinanzLage, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulWesentlicheVertraege, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulPruefungHGrG53, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport1, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport2, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport3, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport4, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport5, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport6, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport7, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport8, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport9, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport10, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport11, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport12, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport13, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport14, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport15, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport16, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport17, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport18, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport19, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport20, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse, Position = (position += 4) - 4},
                new RowTag {WpDefaultDocumentId = WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen, Position = (position += 4) - 4}
            };
            // This list must exist before InitializeComponent, because XAML-wired handlers may run
            // during initialization.
            positionedDocumentIds = new List<Guid>();
            InitializeComponent();
        }

        #endregion constructors

        #region properties

        protected override bool HasAttachmentBox => true;

        protected virtual bool MergeToOnePdf => false;

        #endregion properties

        #region methods

        /// <summary>
        /// Sets the row's Position to the given value and returns the next free slot 4 higher. For
        /// example, getPosition(ZahlenmodulBilanz, 10) sets that row to 10 and returns 14. An id
        /// with no row leaves position unchanged and returns 10.
        /// </summary>
        private int getPosition(Guid document, int position)
        {
            positionedDocumentIds.Add(document);
            RowTag rowTag = rowTags.FirstOrDefault(_ => _.WpDefaultDocumentId == document);
            if (rowTag != null)
            {
                rowTag.Position = position;
                position = position + 4;
            }
            return position;
        }



        /// <summary>
        /// Copies the sender's new value to every other SynRadioCheckBox in the container that is
        /// enabled and visible. Disabled rows, such as attachment rows locked by the draft option,
        /// keep their state.
        /// </summary>
        private void selectAllCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            foreach (SynRadioCheckBox item in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>())
            {
                if (item != sender && item.IsEnabled && item.Visibility == Visibility.Visible)
                {
                    item.IsChecked = e.NewValue;
                }
            }
        }

        /// <summary>
        /// Only rows whose tag has an AttachmentId are touched. Turning draft on checks these rows
        /// and disables them. Turning it off only re-enables them and leaves them checked.
        /// </summary>
        private void selectDraftCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            selectDraft = e.NewValue;
            IEnumerable<SynRadioCheckBox> enumerable = from x in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>()
                where (x.Tag as RowTag) != null
                select x;
            foreach (SynRadioCheckBox item in enumerable)
            {
                if (item.Tag is RowTag rowTag && rowTag.AttachmentId.HasValue)
                {
                    if (selectDraft)
                    {
                        // Inside this branch selectDraft is true, so the row is always checked
                        // here.
                        item.IsChecked = selectDraft == true;
                    }
                    item.IsEnabled = selectDraft == false;
                }
            }
        }

        /// <summary>
        /// Selecting attachments clears the draft flag and its checkbox, and it re-enables all
        /// attachment rows explicitly. Their checked state is left as it is.
        /// </summary>
        private void SelectAttachmentsCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            selectAttachments = e.NewValue;
            if (selectAttachments)
            {
                selectDraft = false;
                DraftCheckBox.IsChecked = false;
                foreach (SynRadioCheckBox item in from x in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>()
                    where (x.Tag as RowTag) != null
                    select x)
                {
                    if (item.Tag is RowTag rowTag && rowTag.AttachmentId.HasValue)
                    {
                        item.IsEnabled = true;
                    }
                }
            }
            // The draft option stays unavailable for as long as attachments are selected.
            DraftCheckBox.IsEnabled = !selectAttachments;
        }

        /// <summary>
        /// When the statement is locked, only a message is shown and nothing is exported.
        /// </summary>
        public override void PrintPage()
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("PrintPage");
            }
            if (WpSingleton.Instance.CurrentJahresabschluss.IsLocked)
            {
                SynMessageBox.Show(Res.Documents_PageLocked, "Druck", Window.GetWindow(this), SynMessageBoxIcons.Hand);
            }
            else
            {

                // The rows are read here only to hand them to the dialog. PrintDocuments reads the
                // checkboxes again when it runs.
                List<RowTag> list = (from x in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>()
                                    where x.IsChecked && x.Tag is RowTag
                                    select (x.Tag as RowTag)).ToList();
                WpPrinter printer = GarlaLio.Documents.Helpers.PrintSignatures.GetSelectedPrinter();
                // GetSelectedPrinter hands out a new printer; both flags are set on every print and no
                // earlier page's choice carries over.
                printer.MaterializeMergedFipuChanges = selectDraft;
                printer.MergeToOnePdf = selectAttachments;
                if (!uiBlocked)
                {
                    // The callback ignores context and index and passes only the printer on, so
                    // export always goes through PrintDocuments.
                    WindowDialogDrucken windowDialogDrucken = new WindowDialogDrucken(printer, (p, context, index) => PrintDirectly(p), list, 1);

                    windowDialogDrucken.ShowDialog();
                    return;
                }
                PrintDocuments(printer);
            }
        }

        /// <summary>
        /// Entry point for the dialog callback. It delegates to PrintDocuments with the printer it
        /// receives.
        /// </summary>
        public override void PrintDirectly(WpPrinter printer)
        {
            PrintDocuments(printer);
        }

        /// <summary>
        /// Collects the documents of all currently checked rows in container order, asks for a file
        /// name, writes all documents into one PDF and opens that file. Rows with empty Documents
        /// lists add nothing.
        /// </summary>
        private void PrintDocuments(WpPrinter printer)
        {
            List<WpDocument> list = new List<WpDocument>();
            foreach (RowTag item in (from x in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>()
                                     where x.IsChecked && x.Tag is RowTag
                                     select (x.Tag as RowTag)).ToList())
            {
                list.AddRange(item.Documents);
            }
            if (list.Any())
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = Res.Documents_SaveAsPdf_Title;
                saveFileDialog.Filter = Res.Documents_SaveAsPdf_Filename_Filter;
                SaveFileDialog saveFileDialog2 = saveFileDialog;
                bool? dialogResult = saveFileDialog2.ShowDialog();
                // A cancelled or dismissed dialog returns null or false. In both cases the export
                // ends without any message.
                if (!dialogResult.HasValue || !dialogResult.Value)
                {
                    return;
                }
                string fileName = saveFileDialog2.FileName;
                try
                {
                    // A null printer falls back to a new selected printer. The draft flag is applied
                    // again, since this path may be entered without PrintPage.
                    WpPrinter printer1 = printer ?? GarlaLio.Documents.Helpers.PrintSignatures.GetSelectedPrinter();
                    printer1.MaterializeMergedFipuChanges = selectDraft;
                    // The third argument is passed as null here.
                    printer1.PagesToPdf(fileName, list, null);

                    // Starts the file through the shell, so it opens in whatever application is
                    // registered for its type.
                    System.Diagnostics.Process.Start(fileName);

                    return;
                }
                catch (Exception ex)
                {
                    // Any failure in the PDF write or in opening the file is logged, and an error
                    // box is shown. It is not rethrown.
                    Logger.Error(ex);

                    SynMessageBox.Show(Holders.StringPool.ReadPackedString(0x12B51), Holders.StringPool.ReadPackedString(26102), Window.GetWindow(this), SynMessageBoxIcons.Hand);
                    return;
                }
            }
            // Reached only when no checked row contributed any document.
            SynMessageBox.Show(Holders.StringPool.ReadPackedString(0x12B66), Holders.StringPool.ReadPackedString(26102), Window.GetWindow(this), SynMessageBoxIcons.Exclamation);
        }

        #endregion methods

        /// <summary>
        /// The tag attached to each row checkbox. It links the row to a default document,
        /// optionally to an attachment, and to the documents that get printed.
        /// </summary>
        public class RowTag
        {
            public Guid WpDefaultDocumentId { get; set; }

            /// <summary>
            /// When this is set, the draft and attachment handlers treat the row as an attachment
            /// row.
            /// </summary>
            public Guid? AttachmentId { get; set; }
            /// <summary>
            /// Starts empty, and the whole list is added to the export for a checked row.
            /// </summary>
            public List<WpDocument> Documents = new List<WpDocument>();

            public bool IsAttachment => AttachmentId.HasValue;

            /// <summary>
            /// The sort slot assigned in the constructor, which getPosition can overwrite.
            /// </summary>
            public int Position { get; set; }

            /// <summary>
            /// Creates a row for exactly one document.
            /// </summary>
            public RowTag(WpDocument doc)
            {
                Documents.Add(doc);
            }

            /// <summary>
            /// Used for the default rows. Documents starts empty and WpDefaultDocumentId is set by
            /// the initializer.
            /// </summary>
            public RowTag()
            {
            }
        }
    }
}
