using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MinoTia;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Query;
using GarlaLio.Models.Entities;
using System.IO.Compression;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {
        public List<string> PercentageDocumentAssets
        {
            get { return percentageAssetList; }
            set { percentageAssetList = value; }
        }

        /// <summary>
        /// Shares its backing field with printScale, so setting either one changes both.
        /// </summary>
        public double? TotalAssets
        {
            get { return printScale; }
            set { printScale = value; }
        }

        /// <summary>
        /// Null whenever document percentages are switched off. Otherwise the result depends only
        /// on TotalAssets and the bucket info.
        /// </summary>
        public double? DocumentPercentage
        {
            get
            {
                double? documentPercentage = default;
                if (!AppConstants.HasDocumentPercentages)
                {
                    documentPercentage = null;
                    return documentPercentage;
                }

                documentPercentage = null;

                return ComputeDocumentPercentage(documentPercentage);
            }
        }

        protected void InitDmsRichtextBoxFileDrop()
        {

            // The flag is set before any of the later checks. The setup therefore runs at most
            // once per page, even when no drop-enabled box is found.
            if (this.IsParsenPage() && EntityTools.IsHCPAlfacontiDefaultUnit(this) && !_dmsRichtextBoxFileDropInitialized)
            {

                _dmsRichtextBoxFileDropInitialized = true;

                var richtextBoxes = UIHelper.FindLogicalChildren<SynRichTextBox>(this).Where(x => x.AcceptsFileDrop).ToList();

                if (richtextBoxes.Count() == 0)
                {
                    return;
                }
                var doc = this;
                var attachmentBox = UIHelper.FindLogicalChildren<SynAttachmentBox>(doc).FirstOrDefault();

                // When this page has no attachment box, the parent WpBasicPage is searched
                // instead. doc may then be null.
                if (attachmentBox == null)
                {
                    doc = UIHelper.TryFindParent<WpBasicPage>(this);
                    attachmentBox = (doc != null) ? UIHelper.FindLogicalChildren<SynAttachmentBox>(doc).FirstOrDefault() : null;
                }

                List<string> extensions = null;

                if (attachmentBox != null)
                {
                    ObservableCollection<Attachment> attachments;
                    if (doc == null)
                    {
                        attachments = null;
                    }
                    else
                    {
                        WpDocument wpDocument = doc.WpDocument;
                        if (wpDocument == null)
                        {
                            attachments = null;
                        }
                        else
                        {
                            attachments = wpDocument.Attachments;
                        }
                    }
                    var attachs = attachments;

                    if (attachs != null)
                    {
                        if (attachs.Count > 0)
                        {
                            extensions = attachs.Where(x => x != null).Select(x => x.FileExtension).ToList();
                        }
                    }
                }

                // Folders are only filled in when still null, so a folder set earlier is kept.
                // Both default to DocumentTemp\{DocumentId}\Images or Xaml.
                richtextBoxes.ForEach(x =>
                  {
                      x.ImagesFolder = x.ImagesFolder ?? Path.Combine(AppConstants.DocumentTemp, $"{WpDocument.DocumentId}", "Images");
                      x.XamlFolder = x.XamlFolder ?? Path.Combine(AppConstants.DocumentTemp, $"{WpDocument.DocumentId}", "Xaml");
                  });
            }
        }

        /// <summary>
        /// Hours are copied only when both the signature panel and the hours input exist.
        /// </summary>
        private void SyncSignatureHours()
        {
            var content = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();
            var used = GetUsersUsedHoursInput();

            if (content != null)
            {
                if (used != null)
                {
                    content.HoursSpend = used.HoursSpend;
                }
            }
        }

        public virtual void PostInitPage()
        {
            if (AppConstants.HasLecdHemlet)
            {
                if (!this.IsParsenPage())
                {
                    Commands.OmZetConclusionCommand.OverwriteLtsAndTsTableData(this);
                }
            }

            if (GeneralHelper.GetParentTabControl(this) != null)
            {
                if (WpTabControlHelper.IsPatientPICsOrProcedure(GeneralHelper.GetParentTabControl(this)))
                {
                    bool demo = WpTabControlHelper.IsPatientOfFirstLineProcedure(GeneralHelper.GetParentTabControl(this));
                }

            }
        }

        private void SynRichTextBoxPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, nameof(SynRichTextBox.Modified)))
            {
                var content = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();

                if (content != null)
                {
                    content.HoursSpend = UIHelper.GetHoursSpend(this);
                }
            }
        }

        /// <summary>
        /// A checkbox change marks the document as changed and reruns the post-init logic.
        /// </summary>
        private void PageContentSynCheckBoxChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            this.IsPageDirty = true;
            this.PostInitPage();
        }

        /// <summary>
        /// Clears the approved state along with finished, so approval never remains on an
        /// unfinished page.
        /// </summary>
        protected void RevertIsFinished()
        {
            var content = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();
            if (content != null)
            {
                content.isFinishedCheckBox.IsChecked = false;
                content.isApprovedCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// The tab control is refreshed before the pages are cleared.
        /// </summary>
        public virtual void ClosePage()
        {
            WpTabControlHelper.RefreshTabControl(GeneralHelper.GetParentTabControl(this));

            // The active qualification ids are reset only when closing an unfinished qualification
            // document.
            if (this.WpDocument.Status != DocumentStatuses.Finished)
            {
                if (this.WpDocument.IsQualification)
                {
                    AppConstants.ActiveQualifyPatientNr = 0;
                    AppConstants.ActiveQualifyDocumentId = 0;
                }
            }

            Pages?.Clear();
        }

        /// <summary>
        /// Only runs when the page has a note. Page filtering is applied only to cleaned pages that
        /// have a rich-text box on this page.
        /// </summary>
        public void CleanUpNotes()
        {
            if (this.HasNote)
            {
                QueryBuilder builder = new QueryBuilder(AppConstants.ActiveDocumentPage.ActivePage);
                try
                {
                    List<Tuple<string, bool>> cleandPages = builder.UpdateCleanUpFlag(AppConstants.ActiveDocumentPage.ActivePage.PageId, this.WpDocument.Pages, this.GetTags());
                    foreach (var cleandPage in cleandPages)
                    {
                        if (UIHelper.FindLogicalChildren<SynRichTextBox>(this).Any(x => x.PageId == cleandPage.Item1))
                        {
                            builder.DocumentPageFilterOn(this.WpDocument.Pages, this.GetTags(), cleandPage.Item1);
                        }
                    }
                    DelayedNotifyPropertyChanged(() => HasNote);
                }
                finally
                {
                    builder?.Dispose();
                }

            }
        }

        /// <summary>
        /// True only when no rich-text box needs confirmation and, if an hours input exists, it has
        /// been modified.
        /// </summary>
        protected bool IsNeedsConfirmationFree()
        {
            bool result = false;
            try
            {
                result = UIHelper.FindLogicalChildren<SynRichTextBox>(this).Any(s => s.NeedsConfirmation) == false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
            }
            UsedHoursInput uihours = GetUsersUsedHoursInput();
            if(uihours != null)
            {
                result &= uihours.IsModified;
            }

            return result;
        }

        /// <summary>
        /// Returns false as soon as a non-standard note is found. In that case the check list is
        /// left untouched and both grids stay disabled.
        /// </summary>
        protected bool AreAllTasksDone(WpDocumentSignature documentSignature, bool updateLayout = true)
        {
            // Refreshes the layout so the logical-children search sees the current controls.
            if (updateLayout)
            {
                this.UpdateLayout();
            }

            var nonNodeObjectdet = false;
            try
            {
                nonNodeObjectdet = UIHelper.FindLogicalChildren<SynRichTextBox>(this).Any(s => s.IsNonStandardNoteDetected);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
            }
     

            if (nonNodeObjectdet)
            {
                documentSignature.AreAllTasksDone = false;
                documentSignature.openTasksGrid.IsEnabled = false;
                documentSignature.confirmAllGrid.IsEnabled = false;
                return false;
            }
            else
            {
                documentSignature.openTasksGrid.IsEnabled = true;
            }
            // "Documentreferentie" is added when the hours are invalid, or valid but unmodified.
            // Only valid, modified hours pass. Nothing is added when there is no hours input.
            var refObj = GetUsersUsedHoursInput();


            if (refObj != null)
            {
                if (!refObj.IsValid)
                {
                    // The check list is not cleared here, so repeated calls can add the entry
                    // again.
                    documentSignature.CheckManager.CheckList.Add("Documentreferentie");
                }
            }

            if (refObj != null)
            {
                if (refObj.IsValid)
                {
                    if (!refObj.IsModified)
                    {
                        documentSignature.CheckManager.CheckList.Add("Documentreferentie");
                    }
                }
            }

            // Filter runs only when the checks fail.
            if(!documentSignature.CheckManager.IsOkToContinue)
            {
                documentSignature.CheckManager.Filter();
            }

            documentSignature.AreAllTasksDone = documentSignature.CheckManager.IsOkToContinue;

            return documentSignature.CheckManager.IsOkToContinue;
        }

        /// <summary>
        /// Default allows finishing. Derived pages override this to add their own conditions.
        /// </summary>
        public virtual bool CheckCanBeFinished()
        {
            return true;
        }

        /// <summary>
        /// Returns the share rounded to three decimals, for example 45 / 60 = 0.75. A TotalAssets
        /// of zero yields Infinity or NaN rather than an exception, because this is double
        /// division.
        /// </summary>
        private double? ComputeDocumentPercentage(double? documentPercentage)
        {
            double? docPercentage = this.TotalAssets;
            if (docPercentage.HasValue)
            {
                // For a finished document the bucket ratio is skipped and only the
                // documentPercentage argument can produce a value.
                if (this.WpDocument.Status != DocumentStatuses.Finished)
                {
                    docPercentage = this.WpDocument.GetTotalBucketInfo();
                    if (docPercentage.HasValue)
                    {
                        var totalBucketInfo = this.WpDocument.GetTotalBucketInfo();
                        docPercentage = this.TotalAssets;
                        var c = (totalBucketInfo.Value / docPercentage.Value);
                        c = Math.Round(c, 3);
                        return c;
                    }
                }
            }

            docPercentage = this.TotalAssets;
            if (docPercentage.HasValue)
            {
                if (documentPercentage.HasValue)
                {
                    var percentage = documentPercentage.Value;
                    docPercentage = this.TotalAssets;
                    var d = percentage / docPercentage.Value;
                    d = Math.Round(d, 3);
                    return d;
                }
            }

            return null;
        }
    }
}
