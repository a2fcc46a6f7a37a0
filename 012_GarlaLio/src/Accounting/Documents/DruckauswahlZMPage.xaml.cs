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

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly GenericAttachmentManager manager = GenericAttachmentManager.GetInstance();
        private static int position = 81;

        private readonly List<RowTag> rowTags;
        private readonly List<Guid> positionedDocumentIds;
        private bool selectDraft;
        private bool selectAttachments;

        #endregion fields

        #region constructors

        public DruckauswahlZMPage()
        {
            // Each entry reads the static counter and then advances it by 4, so the first page
            // built gets positions 81, 85, 89 and so on. Because the counter is static, a second
            // page continues from where the first stopped.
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
            positionedDocumentIds = new List<Guid>();
            InitializeComponent();
        }

        #endregion constructors

        #region properties

        protected override bool HasAttachmentBox => true;

        protected virtual bool MergeToOnePdf => false;

        /// <summary>
        /// True only when the setting exists for the current product and is true. A missing setting
        /// counts as off.
        /// </summary>
        private bool IsErlaeuterungsbericht => WpSettingsManager.GetInstance().containsSetting("Wp.Zahlenmodul.Chapters.Erlaeuterungsbericht", LicenseManager.ProdGuid)
            && WpSettingsManager.GetInstance().getSetting<bool>("Wp.Zahlenmodul.Chapters.Erlaeuterungsbericht", LicenseManager.ProdGuid) == true;

        #endregion properties

        #region methods

        protected virtual void SetCheckBoxText()
        {
            DraftLabel.Text = Service.TranslationManager.Text("SELECT_DRAFT");
            AttachmentsLabel.Text = Service.TranslationManager.Text("SELECT_ALL_ATTACHMENTS");
        }

        /// <summary>
        /// When the setting is absent, the document is placed in the next free slot and the
        /// advanced counter is returned. When the setting is present, its stored value replaces the
        /// row's position and the counter is returned unchanged, so later documents are not shifted
        /// by it.
        /// </summary>
        private int CalculatePosition(WpSettingsManager settings, string settingName, Guid document, int position)
        {
            if (!settings.containsSetting(settingName))
            {
                return getPosition(document, position);
            }
            int? setting = settings.getSetting<int>(settingName);
            if (setting.HasValue)
            {
                RowTag rowTag = rowTags.FirstOrDefault(_ => _.WpDefaultDocumentId == document);
                if (rowTag != null)
                {
                    rowTag.Position = setting.Value;
                }
            }
            return position;
        }

        /// <summary>
        /// Records the document as positioned even if it has no row. The counter only advances by 4
        /// when a matching row exists, so unknown documents do not leave gaps.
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

        private void loadAttachments(WpSettingsManager settings)
        {
            if (IsErlaeuterungsbericht)
            {
                RowTag parent = null;
                // Only visible group boxes are searched, so a hidden cover-page row never receives
                // the explanatory chapters.
                foreach (SynGroupBox item in from x in CheckBoxContainer.FindLogicalChildren<SynGroupBox>() where x.Visibility == Visibility.Visible select x)
                {
                    SynRadioCheckBox synRadioCheckBox = item.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault();
                    // The row holding the explanatory cover page becomes the parent. The chapters
                    // loaded below are appended to its Documents, so they print together with that
                    // row.
                    if (synRadioCheckBox?.Tag is RowTag rowTag && rowTag.Documents.Any((WpDocument x) => x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilDeckblatt))
                    {
                        parent = rowTag;
                        break;
                    }
                }
                // Without a visible cover-page row there is nowhere to attach the chapters, so
                // nothing is loaded.
                if (parent == null)
                {
                    return;
                }
                using (WpSoftDatabase db = Service.DbService.GetDb())
                {
                    Expression<Func<WpDocument, object>> loadWith = (WpDocument x) => x.WpDefaultDocument;
                    // Ordering by the stored Position keeps the chapters in document order once
                    // they are appended after the cover page.
                    List<WpDocument> list = (from x in db.WpDocuments.LoadWith(loadWith)
                                             where x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id && (x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAnlagen
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva
                                                         || x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV)
                                             orderby x.Position
                                             select x).ToList();
                    // The abbreviation chapter is kept only when the license-dependent flag exists
                    // and is true. If the flag is missing, it is treated as false.
                    if (!(settings.containsSetting("Wp:Lizenzabhaengig", LicenseManager.ProdGuid)
                        && settings.getSetting<bool>("Wp:Lizenzabhaengig", LicenseManager.ProdGuid) == true))
                    {
                        list.RemoveAll((WpDocument x) => x.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAbkuerzungsverzeichnis);
                    }
                    // An empty result leaves the parent's document list untouched.
                    if (list.Any())
                    {
                        parent.Documents.AddRange(list);
                    }
                }
            }
        }

        /// <summary>
        /// Levels 0 and 1 only set the header of an existing group box. Any other level also binds
        /// the tag to that box's first checkbox. A disabled row is collapsed, so the bulk handlers
        /// skip it.
        /// </summary>
        public void AddRow(object tag, string name, int level, bool isEnabled)
        {
            SynGroupBox node;
            if (level == 0)
            {
                node = (SynGroupBox)this.FindLogicalChildByTag(Service.TranslationManager.Text(29897));
            }
            else if (level == 1)
            {
                node = (SynGroupBox)this.FindLogicalChildByTag(Service.TranslationManager.Text(29927));
            }
            else
            {
                node = (SynGroupBox)this.FindLogicalChildByTag(Service.TranslationManager.Text("rbDefaultDocument"));
                // First() throws if the group box holds no checkbox.
                SynRadioCheckBox synRadioCheckBox = node.FindLogicalChildren<SynRadioCheckBox>().First();
                synRadioCheckBox.Tag = tag;
                if (!isEnabled)
                {
                    synRadioCheckBox.IsEnabled = isEnabled;
                    synRadioCheckBox.Visibility = Visibility.Collapsed;
                }
            }
            node.SetValue(HeaderedContentControl.HeaderProperty, name);
        }

        private void selectAllCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            foreach (SynRadioCheckBox item in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>())
            {
                // Only enabled, visible checkboxes follow the select-all box. Collapsed or
                // disabled rows keep their state, and the sender is skipped.
                if (item != sender && item.IsEnabled && item.Visibility == Visibility.Visible)
                {
                    item.IsChecked = e.NewValue;
                }
            }
        }

        /// <summary>
        /// Only rows with an attachment are affected. Turning drafts on checks and locks them;
        /// turning drafts off unlocks them but leaves them checked.
        /// </summary>
        private void selectDraftCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            selectDraft = e.NewValue;
            IEnumerable<SynRadioCheckBox> enumerable = from x in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>()
                where (x.Tag as RowTag) != null
                select x;
            foreach (SynRadioCheckBox item in enumerable)
            {
                // Rows without an AttachmentId are never touched by the draft selection.
                if (item.Tag is RowTag rowTag && rowTag.AttachmentId.HasValue)
                {
                    if (selectDraft)
                    {
                        item.IsChecked = selectDraft == true;
                    }
                    item.IsEnabled = selectDraft == false;
                }
            }
        }

        /// <summary>
        /// Selecting attachments clears the draft choice and unlocks any attachment rows it had
        /// locked. The draft box stays disabled for as long as attachments are selected.
        /// </summary>
        private void SelectAttachmentsCheckBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            selectAttachments = e.NewValue;
            if (selectAttachments)
            {
                // The field is reset alongside the checkbox, so PrintPage reads a consistent draft
                // state even if the checkbox raises no change event.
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
            // Draft and attachment selection are mutually exclusive while attachments are on.
            DraftCheckBox.IsEnabled = !selectAttachments;
        }

        public override void PrintPage()
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("PrintPage");
            }
            if (pageIsLocked())
            {
                SynMessageBox.Show("Druck", LanguageResource.PageLocked, this.Container, SynMessageBoxIcons.Hand);
            }
            else
            {

                // A row is printed only if its checkbox is checked and carries a RowTag.
                // Header-only group boxes have no tag and are skipped.
                List<RowTag> list = (from x in CheckBoxContainer.FindLogicalChildren<SynRadioCheckBox>()
                                    where x.IsChecked && x.Tag is RowTag
                                    select (x.Tag as RowTag)).ToList();
                WpPrinter printer = WpPrinter.GetInstance();
                // The printer is a shared instance, so both flags are set on every print and no
                // earlier page's choice carries over.
                printer.MaterializeMergedFipuChanges = selectDraft;
                printer.MergeToOnePdf = selectAttachments;
                // With the UI free, the print dialog takes over and calls back through
                // PrintDirectly. Otherwise the documents are saved straight to a file.
                if (!uiBlocked)
                {
                    WindowDialogDrucken windowDialogDrucken = WindowDialogDrucken.Get(printer, this.PrintDirectly, list, list.Count);

                    windowDialogDrucken.ShowDialog();
                    return;
                }
                PrintDocuments(printer);
            }
        }

        public override void PrintDirectly(WpPrinter printer)
        {
            Task();
        }

        /// <summary>
        /// Collects the documents of all checked rows in the order the checkboxes appear in the
        /// container. A row's chapters follow its own documents.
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
            // If nothing is selected, no file dialog opens and only the exclamation message is
            // shown.
            if (list.Any())
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = LanguageResource.DMSSaveDialogTitle;
                saveFileDialog.Filter = LanguageResource.DMSSaveDialogFilter;
                SaveFileDialog saveFileDialog2 = saveFileDialog;
                bool? dialogResult = saveFileDialog2.ShowDialog();
                // A cancelled or closed dialog returns null or false. Both end without printing.
                if (!dialogResult.HasValue || !dialogResult.Value)
                {
                    return;
                }
                string fileName = saveFileDialog2.FileName;
                try
                {
                    // A null printer falls back to the shared instance. The draft flag is applied
                    // again, since this path may be entered without PrintPage.
                    WpPrinter printer1 = printer ?? WpPrinter.GetInstance();
                    printer1.MaterializeMergedFipuChanges = selectDraft;
                    printer1.print(fileName, list, null);

                    // Opens the saved file with the application associated with its extension. An
                    // error here is reported the same way as a print failure.
                    System.Diagnostics.Process.Start(fileName);

                    return;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);

                    SynMessageBox.Show(Service.TranslationManager.Text(0x12B51), Service.TranslationManager.Text(26102), this.Container, SynMessageBoxIcons.Hand);
                    return;
                }
            }
            SynMessageBox.Show(Service.TranslationManager.Text(0x12B66), Service.TranslationManager.Text(26102), this.Container, SynMessageBoxIcons.Exclamation);
        }

        #endregion methods

        /// <summary>
        /// Tag object bound to a row's checkbox. It holds the documents printed when the row is
        /// checked and the position used to order the row.
        /// </summary>
        public class RowTag
        {
            public Guid WpDefaultDocumentId { get; set; }

            /// <summary>
            /// A value here marks the row as an attachment, which the draft and attachment
            /// selections act on.
            /// </summary>
            public Guid? AttachmentId { get; set; }
            /// <summary>
            /// Mutable so that explanatory chapters can be appended to the cover-page row after
            /// construction.
            /// </summary>
            public List<WpDocument> Documents = new List<WpDocument>();

            public bool IsAttachment => AttachmentId.HasValue;

            public int Position { get; set; }

            public RowTag(WpDocument doc)
            {
                Documents.Add(doc);
            }

            public RowTag()
            {
            }
        }
    }
}
