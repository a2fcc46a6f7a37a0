using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using log4net;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using Unity;
using MinoTia;
using GarlaLio.Converters;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Helpers;
using GarlaLio.Helpers.Menus;
using GarlaLio.Models.Entities;
using GarlaLio.Presentation.Converters;
using WpSoft.Properties;
using GarlaLio.Reports;
using GarlaLio.Services.Attachments;
using GarlaLio.Services.Attachments.Actions;
using GarlaLio.Services.Attachments.Printing;
using GarlaLio.Services.Attachments.Updating;
using GarlaLio.Windows;
using GarlaLio.Windows.ChangesWindow;
using System.Threading.Tasks;
using GarlaLio.Extensions;
using GarlaLio.Models;
using GarlaLio.Services.Attachments.Opening;
using GarlaLio.Windows.TagWindow;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Printing;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.SqlServer.Management.Common;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using Attachment = GarlaLio.Models.Entities.Attachment;
using EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState;
using Image = System.Windows.Controls.Image;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System.Data.Common;
using GarlaLio.Helpers.Query;
using System.IO.Compression;
using System.Globalization;
using LinqToDB;
using System.Collections;
using System.Xml;
using Microsoft.Win32;
using GarlaLio.Events;
using GarlaLio.Events.Attachments;
using GarlaLio.Models.Attachments;

// Members of WpBasicPage that nothing calls and that need names existing nowhere in this build; kept out of the build.
namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        // from WpBasicPage.cs
		/// <summary>
		/// Ob der Anhang mit der AttachmentBox angezeigt werden soll. Diese Anzeige hängt von der Anzahl
		/// der Kinderelemente im Strukturbaum ab.
		/// </summary>
		bool ShowAttachmentBox
		{
			get
			{
				if (AttachmentBoxHelper.IsAttachedToAttachmentBox(this))
				{
					// Even a page attached to an attachment box shows the box only in
					// administrator or pathologist mode.
					return Settings.Default.AdministratorOperatingMode || Settings.Default.PathologistOperatingMode;
				}
				else
				{
					return false;
				}
			}
		}

        // from WpBasicPage.cs
		/// <summary>
		/// Gets a value indicating whether the settings demands saving print attachments by tab.
		/// </summary>
		/// <value><c>true</c> if the settings demands saving print attachments by tab; otherwise, <c>false</c>.</value>
		public bool SavePrintAttachmentsByTab
		{
			get
			{
				// Both conditions must hold: administrator mode, and page-wise print attachment
				// saving. In every other mode this property is false.
				if (Settings.Default.AdministratorOperatingMode && string.Equals(Settings.Default.PrintAttachmentSaving, PrintAttachmentSaving.Page, StringComparison.CurrentCulture))
				{
					// The value is looked up on this page or its ancestors. When no ancestor sets
					// it, the result is null and the property falls back to false.
					bool? cacheValue = UIHelper.GetPropertyValueFromParent(this, DesignTimeProperties.SavePrintAttachmentByTab);
					if (cacheValue.HasValue)
					{
						return cacheValue.Value;
					}
				}

				return false;
			}
		}

        // from WpBasicPage.SignatureAndAttachments.cs
        protected void SynRichtextBox_FilesDropped(object sender, List<string> filesList)
        {
            SynRichTextBox synRichTextBox = sender as SynRichTextBox;
            // Rich-text boxes without a persistence id cannot be tied to an attachment context, so
            // drops onto them are ignored.
            string contextId2 = (string)synRichTextBox?.GetValue(DocumentPersistenceManager.PersistenceIdProperty);

            if (contextId2 == null)
            {
                return;
            }
            // The attachment is tagged with a context built from the document definition and the
            // box's persistence id, which lets the box later find its own attachments.
            contextId2 = ContextIdHelper.BuildContextId2(DocumentDefinition.ContextId, "AttachmentReloadUsed", contextId2);

            WpBasicPage page = this.TryFindParent<WpBasicPage>() ?? this;
            SynAttachmentBox synAttachmentBox = page.FindLogicalChildren<SynAttachmentBox>().FirstOrDefault();

            if (synAttachmentBox == null)
            {
                return;
            }
            attachmentActionManager.OnNewAttachmentCandidatesReceived(page,
            synAttachmentBox, filesList, contextId2);

            // Once files are attached to the field, its text is locked.
            synRichTextBox.IsReadOnly = true;
        }

        // from WpBasicPage.SignatureAndAttachments.cs
        private void SynRichtextBox_OpenAttachmentWindowClicked(object sender, EventArgs e)
        {
            SynRichTextBox synRichTextBox = sender as SynRichTextBox;

            if (synRichTextBox == null)
            {
                return;
            }
            string contextId2 = ContextIdHelper.BuildContextId2(DocumentDefinition.ContextId, "AttachmentReloadUsed",
                (string)synRichTextBox.GetValue(DocumentPersistenceManager.PersistenceIdProperty));

            // The field stays read-only while at least one attachment still refers to its context,
            // and becomes editable again once none is left.
            bool shouldBeReadOnly = AreThereAttachmentsForContextId2(contextId2);
            synRichTextBox.IsReadOnly = shouldBeReadOnly;
        }

        // from WpBasicPage.Saving.cs
        protected bool OpenAttachmentWindow(string contextId)
        {
            var attachWindow = new AttachmentWindow();
            
            // Falls back to this page when it is not nested inside another WpBasicPage.
            var win = UIHelper.TryFindParent<WpBasicPage>(this) ?? this;
            
            var targetBox = UIHelper.FindLogicalChildren<SynAttachmentBox>(attachWindow).FirstOrDefault();
            var sourceBox = UIHelper.FindLogicalChildren<SynAttachmentBox>(win).FirstOrDefault();

            // Without an attachment box in the new window nothing is changed and the method
            // reports false.
            if (targetBox == null) return false;

            targetBox.EventAggregator = EventAggregator;

            ConfigureAttachmentBoxPersistence(targetBox, win, MakePersistenceKey(contextId));

            // Hide the remove button for this specific attachment box
            targetBox.ShowRemoveButton = false;

            targetBox.AttachmentContextId = contextId;

            // Freeze changes across pages
            var frozenAttachments = new Dictionary<Guid, bool>();
            // Each attachment's current visibility is recorded before it is changed, so it can be
            // put back once the dialog closes. An AttachmentId appearing twice in the list would
            // make Add throw.
            foreach (var item in targetBox.AttachmentList.Items)
            {
                var q = item as Attachment;
                if (q != null)
                {
                    frozenAttachments.Add(q.AttachmentId, q.IsVisible);
                    // Only attachments whose ContextId2 equals contextId stay visible
                    // while the dialog is open; all others are hidden.
                    q.IsVisible = contextId == q.ContextId2;
                }
            }

            // ShowDialog blocks until the window closes, so everything below runs after the user
            // has finished with the attachments.
            attachWindow.ShowDialog();
            targetBox.AttachmentList.SelectedItem = null;

            // Attach or replace handlers (use unambiguous names)
            targetBox.AttachmentActionChanged -= AttachmentBox_AttachmentActionChanged;
            targetBox.RequestPageReAttach = AddDroppedFiles;
            targetBox.AttachmentSelectionChanged = RemoveAttachments;

            int countContextAttachments = 0;
            // Fix attachments after changes
            foreach (var item in sourceBox.AttachmentList.Items)
            {
                var q = item as Attachment;
                if (contextId == q?.ContextId2)
                {
                    countContextAttachments++;
                }

                if (q != null)
                {
                    if (frozenAttachments.ContainsKey(q.AttachmentId))
                    {
                        q.IsVisible = frozenAttachments[q.AttachmentId];
                    }
                }
            }

            // Returns true only if the source box holds at least one attachment for this context
            // after the dialog has closed.
            return countContextAttachments > 0;
        }

        // from WpBasicPage.PostInitAndClosing.cs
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

        // from WpBasicPage.PostInitAndClosing.cs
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

        // from WpBasicPage.PostInitAndClosing.cs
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

        // from WpBasicPage.PostInitAndClosing.cs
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

        // from WpBasicPage.Helpers.cs
        /// <summary>
        /// Returns null when the formula is blank or the computed percentage is null. NaN is only
        /// the starting value: with a formula present it is always replaced by the computed result.
        /// </summary>
        private string BuildPercentageLabel(string calculationFormula, double? Ratingwert)
        {
            double? Result = double.NaN;
            if (!string.IsNullOrWhiteSpace(calculationFormula))
            {
                 
                Result = ComputeDocumentPercentage(Ratingwert);
                
            }

            if (!string.IsNullOrWhiteSpace(calculationFormula))
            {
                if (Result.HasValue)
                {
                    string ret;
                    // Zero, negative or NaN percentages compare false here and produce the "no
                    // rating evaluation" text instead of the formatted percentage.
                    if (Result > 0)
                    {
                        ret = $"{Constants.FormelBeginn} {calculationFormula}";

                        var w = percentConverter.Convert(Result, typeof(string), "", CultureInfo.CurrentCulture);


                        ret = $"{ret} {Constants.Ratingevaluierung} {w}";



                        ret = $"{ret}{Constants.FormelEnde}";


                        // The stored result is appended only when a PD value exists for this
                        // statement and its string is not blank.
                        var resultString = this.GetCalculatedValueByType((int)Enums.CalculatedValueType.PD)?.ValueString;


                        if (!string.IsNullOrWhiteSpace(resultString))
                        {
                            ret = $"{ret} {Constants.Ergebnis} {resultString}.";

                            // The stored string is parsed back through the same percent converter
                            // so both sides compare as doubles. The cast throws if ConvertBack
                            // does not return a double.
                            var result = (double)percentConverter.ConvertBack(resultString, typeof(double), "", CultureInfo.CurrentCulture);

                            // The three checks share one condition. When the stored result is at
                            // least the rating percentage, they splice extra sentences and a
                            // period between the fixed situation texts.
                            if (result >= Result)
                            {
                                ret = $"{ret} {Constants.MitESituation2}";
                            }

                            ret = $"{ret} {Constants.MitESituation3}";
                            if (result >= Result)
                            {
                                ret = $"{ret}. ";
                            }
                            ret = $"{ret}{Constants.MitESituation}";
                            if (result >= Result)
                            {
                                ret = $"{ret} {Constants.MitESituation1}";
                            }
                        }
                    }
                    else
                    {
                        ret = $"{Constants.FormelBeginn} {calculationFormula}";

                        ret = $"{ret} {Constants.KeineRatingEvaluierung} ";

                        ret = $"{ret}{Constants.KeineWahrscheinlichkeit}";

                        ret = $"{ret}{Constants.FormelEnde}";
                    }
                    return ret;
                }
            }
            return null;
        }

        // from WpBasicPage.PostInitAndClosing.cs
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

    }
}
