/*
 * Shows, read-only in order, the documents picked for impacts I, II, III and VI on the sibling
 * relevance page, and decides whether this page's result can be finished. InitPage subscribes to
 * AuswirkungenChangedEvent so the list is rebuilt on every impact change, builds it once, sets
 * which result area is visible, and hooks each SynRadioCheckBox found among the page's logical
 * children. Checkbox toggles and key presses in the result statement both lead to
 * CheckCanBeFinished, which rebuilds the open tasks on documentSignature and sets CanBeFinished
 * from them.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Documents;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche
{
    /// <summary>
    /// Interaktionslogik für PruefungshandlungenRelevanteTeilbereichePage.xaml
    /// </summary>
    public partial class PruefungshandlungenRelevanteTeilbereichePage : ContextBasicPage
    {
        /// <summary>
        /// RefreshSelection clears and refills this same instance rather than assigning a new
        /// collection.
        /// </summary>
        private ObservableCollection<WpDocument> auswirkungenSelection = new ObservableCollection<WpDocument>();

        public ObservableCollection<WpDocument> AuswirkungenSelection
        {
            get { return auswirkungenSelection; }
            private set { auswirkungenSelection = value; }
        }

        public void RefreshSelection()
        {
            using (var ctx = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                AuswirkungenSelection.Clear();

                // If the parent holds no RelevanzTeilbereichPage, the list stays empty and the
                // selection group box is hidden.
                var page = ((IEnumerable)ParentPage.Pages).OfType<RelevanzTeilbereichPage>().FirstOrDefault();
                if (page != null)
                {
                    // The documents selected for the impacts I, II, III and VI on the relevance page.
                    var auswirkungen = page.AuswirkungenISelection
                                           .Concat(page.AuswirkungenIISelection)
                                           .Concat(page.AuswirkungenIIISelection)
                                           .Concat(page.AuswirkungenVISelection)
                                           .ToList();
                    var auswirkungenOrdered = new List<WpDocument>();
                    foreach(var document in page.FlatListOrdered)
                    {
                        if (auswirkungen.Any(ad => ad.Id == document.Id))
                        {
                            if (!auswirkungenOrdered.Any(d => d.Id == document.Id))
                                auswirkungenOrdered.Add(document);
                        }
                    }
                    auswirkungenOrdered.ForEach(AuswirkungenSelection.Add);
                }

                // Plain auto-property with no change notification; it is set only here.
                AuswirkungenVisible = AuswirkungenSelection.Any();

                selectionGroupBox.Visibility = AuswirkungenVisible.ToVisibility();
            }
        }

        public override void InitPage()
        {
            var eventAggregator = EventAggregator;
            if (eventAggregator != null)
                eventAggregator.GetEvent<AuswirkungenChangedEvent>().Subscribe(c => RefreshSelection());

            RefreshSelection();

            UpdateDependencies();

            // The checkboxes are collected into a list before handlers are attached.
            foreach (var checkbox in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList())
            {
                checkbox.ValueChanged += Dependencies_ValueChanged;
            }
        }

        public bool AuswirkungenVisible
        {
            get;
            set;
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            UpdateDependencies();
        }

        private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-checked on every key so that typing a reason removes the missing-reason task at
            // once.
            documentSignature.CanBeFinished = CheckCanBeFinished();
        }

        /// <summary>
        /// Aktualisiert die Sichtbarkeit der Ergebnisbereiche
        /// </summary>
        public void UpdateDependencies()
        {
            // Hidden, unlike Collapsed, keeps the layout space of the area that is not shown.
            if (IsRelevanz)
            {
                primaryResultElement.Visibility = Visibility.Hidden;
                secondaryResultGroupBox.Visibility = Visibility.Visible;
            }
            else
            {
                primaryResultElement.Visibility = Visibility.Visible;
                secondaryResultGroupBox.Visibility = Visibility.Hidden;
            }

            documentSignature.CanBeFinished = CheckCanBeFinished();
        }

        public override bool CheckCanBeFinished()
        {
            // The open tasks are cleared first so that messages from an earlier check are not
            // kept.
            documentSignature.ClearOpenTasks();

            // A subarea that is not relevant always yields an open task, so the page cannot be
            // finished in that state.
            if (!IsRelevanz)
            {
                documentSignature.AddOpenTask(StringsKo.TeilbereichNichtRelevant);
            }
            else
            {
                // IsChecked is nullable; comparing with true treats null as unchecked, so one of
                // the two result options must be ticked.
                if (extraOptionCheckBox.IsChecked != true && alternativeOptionCheckBox.IsChecked != true)
                {
                    documentSignature.AddOpenTask(Res.ErrorResultStatement);
                }

                // The pairs first/fourth and second/sixth are mutually exclusive and report the
                // same message.
                if (firstOptionCheckBox.IsChecked == true && fourthOptionCheckBox.IsChecked == true)
                {
                    documentSignature.AddOpenTask(Res.SelectExactlyOneElement);
                }

                if (secondOptionCheckBox.IsChecked == true)
                {
                    if (sixthOptionCheckBox.IsChecked == true)
                    {
                        documentSignature.AddOpenTask(Res.SelectExactlyOneElement);
                    }
                }

                // A negative evaluation needs a written reason in the statement box.
                if (alternativeOptionCheckBox.IsChecked == true)
                {
                    if (resultStatementBox.IsEmpty())
                    {
                        documentSignature.AddOpenTask(Res.MissingReasonOfNegativeEvaluation);
                    }
                }
            }

            return !documentSignature.HasOpenTasks;
        }

        public PruefungshandlungenRelevanteTeilbereichePage()
        {
            InitializeComponent();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the event handled suppresses the default line scrolling; a positive delta
            // pages up, zero or negative pages down.
            e.Handled = true;

            if (e.Delta > 0)
            {
                pageScrollViewer.PageUp();
            }
            else
            {
                pageScrollViewer.PageDown();
            }
        }
    }
}
