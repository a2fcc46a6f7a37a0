/*
 * Keeps a page's signature block and its document state in step with what the user does on the
 * page. The signature control is always the first one found in the page's logical tree, and the
 * used-hours value comes from GetUsersUsedHoursInput. Changes in the rich text editor copy the
 * hours into the signature, and changes to content checkboxes mark the page dirty and rerun
 * PostInitPage. Closing clears the qualification globals for documents that are not finished, and
 * IsNeedsConfirmationFree reports whether the page has no pending confirmations.
 */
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

        public double? TotalAssets
        {
            get { return printScale; }
            set { printScale = value; }
        }

        private void SyncSignatureHours()
        {
            // Only the first signature control is updated, and nothing changes unless both it and
            // the hours input exist.
            var content = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();
            var used = GetUsersUsedHoursInput();

            if (content != null)
            {
                if (used != null)
                {
                    content.HoursSpend = used.usedHoursTextBox.Text;
                }
            }
        }

        /// <summary>
        /// No page of this program is a Parsen page.
        /// </summary>
        public bool IsParsenPage()
        {
            return false;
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

            // The parent tab control is looked up again for each check, and nothing here runs when
            // the page is not hosted in one.
            if (MinoTia.UIHelper.TryFindParent<TabControl>(this) != null)
            {
                if (WpTabControlHelper.IsPatientPICsOrProcedure(MinoTia.UIHelper.TryFindParent<TabControl>(this)))
                {
                    bool demo = WpTabControlHelper.IsPatientOfFirstLineProcedure(MinoTia.UIHelper.TryFindParent<TabControl>(this));
                }

            }
        }

        /// <summary>
        /// Only changes to Modified are handled. Here a missing hours input sets HoursSpend to
        /// null, whereas SyncSignatureHours leaves the old value in place.
        /// </summary>
        private void SynRichTextBoxPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, nameof(SynRichTextBox.Modified)))
            {
                var content = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();

                if (content != null)
                {
                    content.HoursSpend = GetUsersUsedHoursInput()?.usedHoursTextBox.Text;
                }
            }
        }

        private void PageContentSynCheckBoxChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // The dirty flag is set before PostInitPage runs, so it stays set even if
            // post-initialisation throws.
            this.IsPageDirty = true;
            this.PostInitPage();
        }

        protected void RevertIsFinished()
        {
            // Both the finished and the approved boxes are unchecked on the first signature
            // control, and a page without one is left as it is.
            var content = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();
            if (content != null)
            {
                content.isFinishedCheckBox.IsChecked = false;
                content.isApprovedCheckBox.IsChecked = false;
            }
        }

        public virtual void ClosePage()
        {
            // The items of the parent tab control are refreshed only when the page sits inside
            // one.
            MinoTia.UIHelper.TryFindParent<TabControl>(this)?.Items.Refresh();

            // The active qualification patient and document are reset only when a qualification
            // document is closed unfinished. Pages are cleared afterwards in every case.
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

        protected bool IsNeedsConfirmationFree()
        {
            // The result starts as false, so if the search throws, the error is logged and the
            // result stays false.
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
                // When an hours input exists, it must also be modified. For example, if no editor
                // needs confirmation (true) but the hours input is present and unmodified, the
                // result is false.
                result &= uihours.IsModified;
            }

            return result;
        }

        public virtual bool CheckCanBeFinished()
        {
            // The base page never blocks finishing, and derived pages can override this to add
            // their own conditions.
            return true;
        }

    }
}

namespace GarlaLio.Commands
{
    using GarlaLio.Documents;

    /// <summary>
    /// Called by WpBasicPage.PostInitPage only while AppConstants.HasLecdHemlet is set, which nothing in the program does.
    /// </summary>
    public static class OmZetConclusionCommand
    {
        public static void OverwriteLtsAndTsTableData(WpBasicPage page)
        {
            throw new System.NotSupportedException("The LTS/TS conclusion tables are not part of this program.");
        }
    }
}
