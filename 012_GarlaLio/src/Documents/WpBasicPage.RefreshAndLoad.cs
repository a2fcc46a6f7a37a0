/*
 * Keeps a page and its parent page in sync when notes, enablement, tab selection, loaded results
 * or subsidiary selections change. Note and state changes are raised as delayed property
 * notifications on this page and also on ParentPage when there is one, so bindings on the main
 * page update as well. LoadPage resets the result's intended state, hides certain groups on pages
 * open for update, raises a state change for pages in unchanged groups, then clears the dirty flag
 * and marks the page initialised. LoadSelections fills each subsidiary selector from the result
 * and subscribes to its selection, so every selection change reloads fields, clears the dirty flag
 * and rechecks the first button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Microsoft.Practices.Prism.Events;
using MinoTia;
using GarlaLio.DataAccess;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using GarlaLio.Services.Attachments.Updating;
using System.Xml.Serialization;
using System.IO;
using Unity;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {
        #region Event Handler
        /// <summary>
        /// Ignores events for other pages. HasNote is raised on this page, and HasMainPageNote is
        /// raised on ParentPage when set, otherwise on this page itself.
        /// </summary>
        private void OnNoteChanged(NoteChangedEvent obj)
        {
            if (obj.Page == this)
            {
                DelayedNotifyPropertyChanged(() => HasNote);
                WpBasicPage mainPage = this;
                if (ParentPage != null)
                {
                    mainPage = ParentPage;
                }
                mainPage?.DelayedNotifyPropertyChanged(() => HasMainPageNote);
            }
        }

        private void WpBasicPage_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Calls the tab handler with a null sender, so the attachment update is skipped and
            // only the first button's visibility is recomputed.
            SubPagesContainer_SelectedItemChanged(null, null);
        }

        /// <summary>
        /// Public way to recompute the first button's visibility; like the enablement handler, it
        /// passes a null sender, so no attachment update runs.
        /// </summary>
        public void CheckNextButtonVisibility()
        {
            SubPagesContainer_SelectedItemChanged(null, null);
        }

        /// <summary>
        /// Nothing sets it, so a tab change never asks the attachment service to update a generic review.
        /// </summary>
        protected bool IsGenericUeberpruefungAvailable { get; set; }

        /// <summary>
        /// Does nothing until firstButton exists. The attachment update needs all three: a main
        /// page, IsGenericUeberpruefungAvailable, and a TabControl as sender. The button is visible
        /// only on a page without ParentPage.
        /// </summary>
        private void SubPagesContainer_SelectedItemChanged(object sender, EventArgs e)
        {
            if (firstButton != null)
            {
                if (IsMainPage && IsGenericUeberpruefungAvailable)
                {
                    TabControl tabControl = sender as TabControl;
                    if (tabControl != null)
                    {
                        attachmentUpdatingService?.UpdateGenericUeberpruefung(this);
                    }
                }
                firstButton.Visibility = ParentPage == null ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion
        #region State and result methods
        #region RefreshResult
        /// <summary>
        /// Reloads only the displayed fields from the current result and does not load the result
        /// again.
        /// </summary>
        public virtual void RefreshResult()
        {
            if (Logger.IsDebugEnabled)
                Logger.Debug("Entered RefreshResult for Page " + this?.GetType().Name);
            LoadFieldsFromResult();
            if (Logger.IsDebugEnabled)
                Logger.Debug("Leaving RefreshResult for Page " + this?.GetType().Name);
        }

        /// <summary>
        /// With enforceLoad true, LoadResult runs before ApplyResult, so the applied values come
        /// from freshly loaded data. With false, the result already held is applied.
        /// </summary>
        public virtual void RefreshResult(bool enforceLoad)
        {
            if (Logger.IsDebugEnabled)
                Logger.Debug("Entered RefreshResult for Page " + this?.GetType().Name);
            if (enforceLoad)
            {
                LoadResult();
            }
            ApplyResult();
            if (Logger.IsDebugEnabled)
                Logger.Debug("Leaving RefreshResult for Page " + this?.GetType().Name);
        }
        #endregion
        #region Preparing the page
        /// <summary>
        /// A disabled page skips the whole reset, keeps its dirty flag, and is still marked
        /// initialised at the end.
        /// </summary>
        public virtual void LoadPage()
        {
            Logger.Debug("Entered LoadPage for Page " + this?.GetType().Name);
            if (IsEnabled)
            {
                if (GetResult() != null)
                {
                    GetResult()?.SetIntendedState(MainResult.ResultState.Undefined);
                }
                if (IsAvailableForUpdate(this))
                {
                    // These named groups are collapsed only on pages that IsAvailableForUpdate
                    // accepts; on other pages their visibility is left unchanged.
                    var groups = UIHelper.FindLogicalChildren<SynGroupBox>(this)
                        .Where(g => g.Name == "missingPluginGroup" || g.Name == "NachtraeglichP203" || g.Name == "NachtraeglichP206").ToList();
                    groups?.ForEach(g => g.Visibility = Visibility.Collapsed);
                }

                // RaisePageStateChanged runs before IsPageDirty is reset, so listeners are
                // told about the page state while it is still marked as changed.
                if (ChangedWpBasicPage.GetUnchangedPageGroups().Any(this.IsPageInList))
                {
                    RaisePageStateChanged();
                }
                IsPageDirty = false;
            }

            // The page counts as initialised once loaded; the main pages' handlers wait for this.
            IsPageInitialized = true;
            Logger.Debug("Leaving LoadPage for Page " + this?.GetType().Name);
        }

        /// <summary>
        /// Subscribed in LoadSelections. After the fields are reloaded from the result, the dirty
        /// flag is cleared, so a selection change alone does not leave the page marked as changed.
        /// </summary>
        protected void SubsidiarySelector_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadFieldsFromResult();
            IsPageDirty = false;
            CheckNextButtonVisibility();
        }
        #endregion
        #endregion
        #region Utility Methods
        #region Konzern
        #region Konzern Helpers
        /// <summary>
        /// Deserializes a SubsidiaryCollection from the XML bytes. For null input, a
        /// deserialization error (logged) or a missing list, it returns a new empty list, so
        /// callers never receive null.
        /// </summary>
        protected static List<Subsidiary> GetSubsidiaries(byte[] hiddenUIElement)
        {

            if (hiddenUIElement != null)
            {
                try
                {
                    using (var stm = new MemoryStream(hiddenUIElement))
                    {
                        var serializer = new XmlSerializer(typeof(SubsidiaryCollection));
                        var subsidiaries = serializer.Deserialize(stm) as SubsidiaryCollection;
                        if (subsidiaries != null)
                        {
                            if (subsidiaries.Subsidiaries != null)
                            {
                                return subsidiaries.Subsidiaries;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }

            return new List<Subsidiary>();
        }

        /// <summary>
        /// Only selectors whose DataContext is a SimpleSelectorViewModel are handled. Subsidiaries
        /// are looked up by the selector's PageName and Group and are added only when at least one
        /// is found. The CollectionChanged subscription is made either way, and each call to this
        /// method adds one more subscription.
        /// </summary>
        protected void LoadSelections()
        {
            foreach (var subsidiarySelector in UIHelper.FindLogicalChildren<SubsidiarySelector>(this))
            {
                if (subsidiarySelector != null)
                {
                    if (subsidiarySelector.DataContext != null)
                    {
                        SimpleSelectorViewModel selector = subsidiarySelector.DataContext as SimpleSelectorViewModel;
                        if (selector != null)
                        {
                            string selectionPage = subsidiarySelector.PageName;
                            var subsidiaries = Result.GetAvailableSubsidiariesOnWpBasicPage(selectionPage, this, subsidiarySelector.Group).ToList();
                            if (subsidiaries.Any())
                            {
                                selector.AddSubsidiaryCollection(new ObservableCollection<Subsidiary>(subsidiaries));
                            }
                            selector.SelectedEntities.CollectionChanged += SubsidiarySelector_CollectionChanged;
                        }
                    }
                }
            }
        }

        #endregion
        #endregion
        #region Version management
        private void RaisePageStateChanged()
        {
            RaisePageStateChanged(null);
        }
        /// <summary>
        /// On a sub-page, the parent is ParentPage and the page's own finished and approved flags
        /// are raised. The main-page flags are always raised. A changedPage gets its own
        /// notifications unless it is the parent, so the parent is not notified twice. The
        /// parameterless overload passes null, so only this page is notified.
        /// </summary>
        private void RaisePageStateChanged(WpBasicPage changedPage)
        {
            var parentPage = this;
            if (ParentPage != null)
            {
                parentPage = ParentPage;
                DelayedNotifyPropertyChanged(() => IsPageFinished);
                DelayedNotifyPropertyChanged(() => IsPageApproved);
            }

            DelayedNotifyPropertyChanged(() => IsMainPageFinished);
            DelayedNotifyPropertyChanged(() => IsMainPageApproved);

            if (changedPage != null)
            {
                if (changedPage != parentPage)
                {
                    changedPage.DelayedNotifyPropertyChanged(() => IsPageFinished);
                    changedPage.DelayedNotifyPropertyChanged(() => IsPageApproved);
                }
            }
        }
        #endregion

        protected UsedHoursInput GetUsersUsedHoursInput()
        {
            // Null when the page has none, which WireInputHandlers tolerates.
            return FindNamedOrOnly<UsedHoursInput>("usersUsedHours");
        }

        /// <summary>
        /// Binds the control to UsedHoursResult and copies Hours and UsedHours into its text boxes
        /// before the handlers are attached. The lambdas capture the control, so each call attaches
        /// another pair of handlers.
        /// </summary>
        private void WireInputHandlers()
        {
            Logger.Debug("Entered WireInputHandlers for Page");
            UsedHoursInput usedHours = GetUsersUsedHoursInput();
            if (usedHours != null)
            {
                usedHours.Result = UsedHoursResult;
                usedHours.hoursTextBox.Text = UsedHoursResult.Hours;
                usedHours.usedHoursTextBox.Text = UsedHoursResult.UsedHours;
                usedHours.UsedHoursChanged += (sender, e) => OnUsedHoursChanged(usedHours);
                usedHours.remarkTextBox.TextChanged += (sender, e) => OnUsedHoursTextChanged(usedHours);
            }
            Logger.Debug("Leaving WireInputHandlers for Page");
        }
        #endregion
    }
}
