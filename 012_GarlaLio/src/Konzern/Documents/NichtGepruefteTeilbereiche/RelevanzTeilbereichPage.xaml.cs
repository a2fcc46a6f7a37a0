/*
 * A WPF wizard page for four impact areas (I, II, III and VI). For each area it offers check boxes
 * and a document selection, and it can open the matching default document. InitPage attaches
 * Dependencies_ValueChanged to every SynRadioCheckBox on the page. That handler and LoadPage both
 * rerun UpdateDependencies, which derives IsNoValidationRequired and sets which text boxes and
 * result controls are shown. CheckCanBeFinished clears the signature control's open tasks and
 * refills them from the current state, so the wizard may finish only when none are added.
 */
using log4net;
using LinqToDB;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Services;
using GarlaLio.Services.Attachments.Opening;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche
{
    public partial class RelevanzTeilbereichPage : ContextBasicPage
    {
        #region Felder

        /// <summary>
        /// Resolved once in the constructor and used only by Button_Click to open the document it
        /// looked up.
        /// </summary>
        private readonly IDocumentOpeningService _documentOpeningService;

        #endregion


        #region Konstruktor

        public RelevanzTeilbereichPage()
        {
            this._documentOpeningService = ServiceLocator.Current.GetInstance<IDocumentOpeningService>();

            // Created before InitializeComponent and before any call to UpdateDependencies or
            // CheckCanBeFinished, both of which call Any() on these collections and need them
            // non-null; they start empty.
            AuswirkungenISelection = new ObservableCollection<WpDocument>();
            AuswirkungenIISelection = new ObservableCollection<WpDocument>();
            AuswirkungenIIISelection = new ObservableCollection<WpDocument>();
            AuswirkungenVISelection = new ObservableCollection<WpDocument>();

            InitializeComponent();
        }

        /// <summary>Flags of the page nothing else sets, so they keep their defaults.</summary>
        public bool IsNoValidationRequired { get; set; }
        /// <summary>
        /// When true, UpdateDependencies shows the result controls and checks both alternative
        /// boxes, and CheckCanBeFinished runs its detailed checks instead of adding the fixed
        /// not-relevant task.
        /// </summary>
        public bool IsWesentlichkeitMaterialittsschwelleUesm { get; set; }

        /// <summary>Shows a hint about the last change on the page.</summary>
        private void SetInfoText(string text)
        {
            InfoTextBlock.Text = text;
        }

        #endregion

        /// <summary>
        /// One selection per impact area. An area counts in UpdateDependencies only when its
        /// dependency box is checked and its list has at least one document.
        /// </summary>
        public ObservableCollection<WpDocument> AuswirkungenISelection { get; private set; }
        public ObservableCollection<WpDocument> AuswirkungenIISelection { get; private set; }
        public ObservableCollection<WpDocument> AuswirkungenIIISelection { get; private set; }
        public ObservableCollection<WpDocument> AuswirkungenVISelection { get; private set; }

        // The documents in tree order; nothing in the program fills it, so it keeps its empty default.
        public List<WpDocument> FlatListOrdered = new List<WpDocument>();


        #region Methoden

        /// <summary>
        /// Diese Methode wird jedes mal aufgerufen, wenn ein Wizard auf diese Seite springt.
        /// </summary>
        public override void LoadPage()
        {
            var evtAggregator = this.EventAggregator;
            // If no aggregator is set, nothing is subscribed, but the dependencies are still
            // recomputed. The hint is cleared last, so the page opens with an empty info line.
            evtAggregator?.GetEvent<AuswirkungenChangedEvent>().Subscribe(this.HandleAuswirkungenChangedEvt);
            this.UpdateDependencies();

            this.SetInfoText(string.Empty);
        }

        private void HandleAuswirkungenChangedEvt(AuswirkungenChangedEvent obj)
        {
            // Shows the event's Type string unchanged as the hint.
            this.SetInfoText(obj.Type);
        }

        /// <summary>
        /// Diese Methode wird jedes einmal aufgerufen, wenn der Wizard initialisiert wird.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();

            // Every SynRadioCheckBox in the logical tree gets the handler, not only the eight
            // named area boxes.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach(cb => cb.ValueChanged += this.Dependencies_ValueChanged);

            this.UpdateDependencies();
        }

        private void Dependencies_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // A sender that is not a SynRadioCheckBox, or a box outside the four pairs, leaves the
            // hint unchanged, but UpdateDependencies below still runs for it.
            var cb = sender as SynRadioCheckBox;

            if (cb != null)
            {
                // Each area has a dependency box and an option box, and either one produces the
                // same hint.
                if (cb == this.DependencyCheckBoxI || cb == this.OptionCheckBoxI)
                { // Auswirkungen I
                    this.SetInfoText("Die Auswahl zu Auswirkungen I wurde geändert.");
                }
                else if (cb == this.DependencyCheckBoxII || cb == this.OptionCheckBoxII)
                { // Auswirkungen II
                    this.SetInfoText("Die Auswahl zu Auswirkungen II wurde geändert.");
                }
                else if (cb == this.DependencyCheckBoxIII || cb == this.OptionCheckBoxIII)
                { // Auswirkungen III
                    this.SetInfoText("Die Auswahl zu Auswirkungen III wurde geändert.");
                }
                else if (cb == this.DependencyCheckBoxVI || cb == this.OptionCheckBoxVI)
                { // Auswirkungen VI
                    this.SetInfoText("Die Auswahl zu Auswirkungen VI wurde geändert.");
                }
            }
            this.UpdateDependencies();
        }

        private void SynRichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.IsNoValidationRequired) return;
        }

        public void UpdateDependencies()
        {
            // IsChecked is a nullable bool, so an indeterminate box counts as unchecked. Example:
            // DependencyCheckBoxII is checked and AuswirkungenIISelection holds one document, so
            // the condition is true. The flag is set and both content boxes are hidden, even if
            // the other areas are empty.
            if ((this.DependencyCheckBoxI.IsChecked == true && this.AuswirkungenISelection.Any())
                || (this.DependencyCheckBoxII.IsChecked == true && this.AuswirkungenIISelection.Any())
                || (this.DependencyCheckBoxIII.IsChecked == true && this.AuswirkungenIIISelection.Any())
                || (this.DependencyCheckBoxVI.IsChecked == true && this.AuswirkungenVISelection.Any()))
            {
                this.IsNoValidationRequired = true;
                this.ContentRichTextBoxA.Visibility = Visibility.Hidden;
                this.ContentRichTextBoxB.Visibility = Visibility.Hidden;
            }
            else
            {
                this.IsNoValidationRequired = false;
                this.ContentRichTextBoxA.Visibility = Visibility.Visible;
                this.ContentRichTextBoxB.Visibility = Visibility.Visible;
            }

            // This is independent of the block above and depends only on the flag, not on the
            // selections.
            if (this.IsWesentlichkeitMaterialittsschwelleUesm)
            {
                this.ResultPlaceholder.Visibility = Visibility.Visible;
                this.NoResultGroupBox.Visibility = Visibility.Visible;
                this.AlternativeCheckBoxA.IsChecked = true;
                this.AlternativeCheckBoxB.IsChecked = true;
            }
            else
            {
                this.ResultPlaceholder.Visibility = Visibility.Collapsed;
                this.NoResultGroupBox.Visibility = Visibility.Collapsed;
                this.AlternativeCheckBoxA.IsChecked = false;
                this.AlternativeCheckBoxB.IsChecked = false;
            }

            // The signature is disabled exactly when the content boxes are hidden, because both
            // follow the same flag.
            this.DocumentSignature.IsEnabled = !this.IsNoValidationRequired;

        }

        /// <summary>
        /// Diese Methode wird vom Wizard aufgerufen um zu bestimmen ob diese Seite abgeschlossen werden kann.
        /// </summary>
        /// <returns></returns>
        public override bool CheckCanBeFinished()
        {
            // Cleared first so that tasks from an earlier call cannot keep the page blocked.
            this.DocumentSignature.ClearOpenTasks();

            if (this.IsWesentlichkeitMaterialittsschwelleUesm)
            {
                // Because && binds tighter than ||, this reads as "any area whose selection is
                // non-empty and whose note box has content". Example: III has one document and
                // NoteRichTextBoxIII has text, so the task is added and finishing is blocked.
                if ((this.AuswirkungenISelection.Any() && NoteRichTextBoxI.HasContent
                     || (this.AuswirkungenIISelection.Any() && NoteRichTextBoxII.HasContent
                         || (this.AuswirkungenIIISelection.Any() && NoteRichTextBoxIII.HasContent
                             || this.AuswirkungenVISelection.Any() && NoteRichTextBoxVI.HasContent))))
                {
                    this.DocumentSignature.AddOpenTask(StringsKo.MsgValTeilbereichenUmsatzIstWesentlich);
                }

                // Both controls are visible only when the flag is set and IsNoValidationRequired
                // was false at the last UpdateDependencies call, so the alternative note is
                // checked only in that state.
                if (this.NoResultGroupBox.Visibility == Visibility.Visible && this.ContentRichTextBoxA.Visibility == Visibility.Visible)
                {
                    if (this.NoteRichTextBoxAlt.HasContent)
                    {
                        this.DocumentSignature.AddOpenTask(StringsKo.MsgValSonstigeDokuAktiv);
                    }
                }
            }
            else
            {
                // Without the flag a task is always added, so this branch always returns false.
                this.DocumentSignature.AddOpenTask(StringsKo.MsgValTeilbereicheNichtWesentlich);
            }

            return !this.DocumentSignature.HasOpenTasks;
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marked handled so nested controls do not scroll themselves. The page moves one line
            // per wheel event whatever the size of Delta, and a Delta of zero falls through to
            // LineDown.
            e.Handled = true;

            //e.Delta = 120 bei scroll up und -120 bei scroll down
            if (e.Delta > 0)
            {
                PageScrollViewer.LineUp();
            }
            else
            {
                PageScrollViewer.LineDown();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Guid.Empty marks "no area button". A null sender or any other sender leaves it
            // unchanged, and the click then does nothing.
            Guid defaultDocKey = Guid.Empty;

            if (sender != null)
            {
                if (sender.Equals(this.SelectButtonI))
                {
                    defaultDocKey = WpDefaultDocumentKonzernGuid.AuswirkungenI;
                } else if (sender.Equals(this.SelectButtonII))
                {
                    defaultDocKey = WpDefaultDocumentKonzernGuid.AuswirkungenII;
                } else if (sender.Equals(this.SelectButtonIII))
                {
                    defaultDocKey = WpDefaultDocumentKonzernGuid.AuswirkungenIII;
                } else if (sender.Equals(this.SelectButtonVI))
                {
                    defaultDocKey = WpDefaultDocumentKonzernGuid.AuswirkungenVI;
                }
            }

            if(defaultDocKey != Guid.Empty)
            {
                // A separate database context built from the singleton's connection string. The
                // finally block disposes it even if the query throws.
                WpSoftDatabase dbContext = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
                WpDocument doc;

                try
                {
                    // Eager-loads WpDefaultDocument and matches the page document's
                    // JahresabschlussId and ContextId. FirstOrDefault yields null when no row
                    // matches, and that null is passed on to OpenDocument as is.
                    doc = dbContext.WpDocuments
                        .LoadWith(d => d.WpDefaultDocument)
                        .Where(d => d.JahresabschlussId == this.WpDocument.JahresabschlussId
                            && d.WpDefaultDocumentId == defaultDocKey
                            && d.ContextId == this.WpDocument.ContextId)
                        .FirstOrDefault();
                }
                finally
                {
                    if (dbContext != null) dbContext.Dispose();
                }

                this._documentOpeningService.OpenDocument(doc);
            }
            
        }
        #endregion
    }
}
