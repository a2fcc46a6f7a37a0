/*
 * Handles saving and setup for a page. Entity state changes set the isPageDirty field, while
 * SaveAll and SavePage use PageChanges.IsDirty() to decide whether to run StartAsyncInitialisation
 * on the dispatcher. ApplySubsidiaryFilters collects the chosen subsidiaries from each subsidiary
 * selector and hands them to SubsidiariesToHiddenUiElement. That method XML-serializes them into
 * the blob of a document value keyed by the selector's Tag, and writes to the database only when
 * the bytes changed. InitPage runs a fixed sequence of field, signature and input setup steps.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.SqlServer.Management.Common;
using MinoTia;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Models;
using GarlaLio.Windows;
using GarlaLio.Windows.ChangesWindow;
using Attachment = GarlaLio.Models.Entities.Attachment;
using EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState;
using Image = System.Windows.Controls.Image;

#endregion

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {
        #region FUNCTIONS
        /// <summary>
        /// Only ever sets the flag to true; nothing here resets it to false.
        /// </summary>
        private void WpBasicPage_EntityStateChanged(object sender, EntityStateChangedEventArgs entityStateChangedEventArgs)
        {
            // Any state other than Detached marks the page as dirty.
            if (entityStateChangedEventArgs.NewState != EntityState.Detached) isPageDirty = true;
        }

        /// <summary>
        /// When child pages exist, only the children are saved and this page's own SavePage is
        /// skipped; with no children, this page saves itself.
        /// </summary>
        public virtual void SaveAll()
        {
            if (Pages.Any())
            {
                foreach (var page in Pages)
                {
                    page.SavePage();
                 }
            }
            else SavePage();

        }

        /// <summary>
        /// Always allows saving on close here; being virtual, subclasses can override this.
        /// </summary>
        public virtual bool CanSaveOnClose()
        {
            return true;
        }

        /// <summary>
        /// The local dirty check comes from PageChanges, not from the isPageDirty field set by the
        /// entity state handler.
        /// </summary>
        public virtual void SavePage()
        {
            // Save page specified changes
            var isPageDirty = PageChanges.IsDirty();

            if (isPageDirty)
            {
                Action savingAction = StartAsyncInitialisation;

                // Invoke blocks the caller until StartAsyncInitialisation has run on the page's
                // dispatcher thread.
                Dispatcher.Invoke(DispatcherPriority.Normal, savingAction);
            }
        }

        #endregion

        #region FEATURES

        #region HELPER FUNCTIONS

        protected void ApplySubsidiaryFilters()
        {
            var subsidiariesComponents = UIHelper.FindLogicalChildren<SubsidiarySelector>(this);
            foreach (var subsidiarySelector in subsidiariesComponents)
            {
                if (subsidiarySelector != null)
                {
                    // The Tag serves as the persistence key; a non-string or blank Tag makes the
                    // next call return without doing anything.
                    var tagString = subsidiarySelector.Tag as string;
                    var ucac = subsidiarySelector.DataContext as ComponentAuditorSelectorViewModel;
                    if (ucac != null)
                    {
                        // This query is deferred, so the IsChecked values are read only when
                        // SubsidiariesToHiddenUiElement enumerates it.
                        var choosenSubs = ucac.AllSelections.Where(x => x.IsChecked);
                        SubsidiariesToHiddenUiElement(choosenSubs, tagString, saveImmediately: true);
                    }
                    else
                    {
                        var ucssvm = subsidiarySelector.DataContext as SimpleSelectorViewModel;
                        if (ucssvm != null)
                        {
                            // The selector's choice: after a reload AllSelections holds new, unchecked
                            // entries while SelectedEntities keeps the stored choice.
                            var choosenSubs = ucssvm.SelectedEntities;
                            SubsidiariesToHiddenUiElement(choosenSubs, tagString, saveImmediately: true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stores the subsidiaries as an XML byte blob on the document value for persistenceId.
        /// With saveImmediately, it also persists that value, but only if the blob actually
        /// changed.
        /// </summary>
        protected void SubsidiariesToHiddenUiElement(IEnumerable<Subsidiary> subsidiaries, string persistenceId, bool saveImmediately = false)
        {
            // Check if the custom key is empty or null
            if (string.IsNullOrWhiteSpace(persistenceId)) return;
            // Find the hidden input element
            bool changes = false;
            // Values are stored into the value of the page's document stored under the key (the list
            // the page's result and the selectors read); if none exists yet, the page's result adds it.
            var hiddenElement = WpDocument == null ? null : WpDocument.WpDocumentValues.FirstOrDefault(x => x.PersistenceId == persistenceId) ?? Result.GetOrCreate(persistenceId);
            // With no WpDocument, hiddenElement is null, so nothing is stored or saved.
            if (hiddenElement != null)
            {
                
                {
                    // Serialize the list of Subsidiary objects into a byte array
                    using var memoryStream = new MemoryStream();
                    try
                    {
                        // The serializer is built for the runtime list type, List<Subsidiary>, so
                        // the blob holds a serialized list of the same element type.
                        var serializer = new XmlSerializer(subsidiaries.ToList().GetType());
                        serializer.Serialize(memoryStream, subsidiaries.ToList());
                        var byteArray = memoryStream.ToArray();

                        // If the hidden element exists, update its value
                        if (hiddenElement.ControlValueBlob == null || hiddenElement is { ControlValueBlob: not null } && !hiddenElement.ControlValueBlob.SequenceEqual(byteArray))
                        {
                            // The blob is replaced only when it was null or its bytes differ, so
                            // an unchanged selection leaves changes false and triggers no database
                            // write.
                            changes = true;
                            hiddenElement.ControlValueBlob = byteArray;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A serialization failure is only logged; changes stays false and nothing
                        // is saved.
                        Logger.Error(ex);
                    }
                }

                if (saveImmediately && changes)
                {
                    // Opens a separate database connection for this one save; the using
                    // declaration disposes it at the end of the block.
                    using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
                    db.Save(hiddenElement);
                }
            }
        }


        /// <summary>
        /// A CLR wrapper that lets handlers attach to the routed PageSaveQuietEvent through this
        /// page.
        /// </summary>
        public event RoutedEventHandler PageSaveQuiet
        {
            add { AddHandler(PageSaveQuietEvent, value); }
            remove { RemoveHandler(PageSaveQuietEvent, value); }
        }

        public void RaisePageSaveQuietEvent()
        {
            // The event is raised with this page as its source.
            var newEventArgs = new RoutedEventArgs(WpBasicPage.PageSaveQuietEvent);
            RaiseEvent(newEventArgs);
        }
        
        public virtual void InitPage()
        {
            Logger.Debug($"Init Page {this}");
            Logger.Debug("Page PrepareSearch");
            // Prepares the search on every tab whose content is a UcMultiSearch before any fields
            // are read.
            UIHelper.FindLogicalChildren<TabItem>(this).Where(x => x.Content is UcMultiSearch).ToList().ForEach(x => (x.Content as UcMultiSearch)?.PrepareSearch());
            Logger.Debug("Page GetFieldsChanges");
            // The signature subscription happens before field changes are loaded and before
            // SyncSignatureHours runs below.
            SubscribeToDocumentSignature();
            GetFieldsChanges();
            // A null key, or one that AsBool cannot turn into true, counts as false and takes the
            // else branch.
            if (ApplicationHelper.GetCurrentProfile().Key != null && (ApplicationHelper.GetCurrentProfile().Key.AsBool() ?? false))
            {
                WireInputHandlers();
            }
            else
            {
                // Searches this page's ancestors for the used-hours input and hides it when input
                // handlers are not wired.
                var usedHoursInput = UIHelper.TryFindParent<GarlaLio.Documents.Helpers.UsedHoursInput>(this);
                if (usedHoursInput != null)
                    usedHoursInput.Visibility = Visibility.Hidden;
            }
            // Unfolds every group box before the fields are initialised.
            UIHelper.FindLogicalChildren<SynGroupBox>(this).ToList().ForEach(x => x.IsUnfolded = true);
            InitPageFields();
            SyncSignatureHours();

            // Rich text boxes are subscribed only after InitPageFields, so values set during
            // initialisation come before the subscription.
            UIHelper.FindLogicalChildren<SynRichTextBox>(this).ToList().ForEach(SubscribeRichTextBoxChanges);
            InitValInputs();
            InitIntInputs();
            Logger.Debug($"Init Page END {this}");
        }
        #endregion
        #endregion

    }
}
