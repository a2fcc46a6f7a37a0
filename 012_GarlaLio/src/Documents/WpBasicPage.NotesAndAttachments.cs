using Holders;
using LinqToDB;
using log4net;
using Microsoft.Practices.Prism.Events;
using MinoTia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Events.Attachments;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {
        /// <summary>
        /// Basisfunktion, die nach dem Laden der Page
        /// neue Unterpages initialisiert, sich auf IsEnabled Eigenschaftsaenderungen registriert,
        /// Notiz dazu holt und sich auf die Notiz-Events registriert
        /// </summary>
        /// <param name="sender">Aufrufende Methode</param>
        /// <param name="e">Weitere Paramater</param>
        protected void WpBasicPage_Loaded(object sender, RoutedEventArgs e)
        {
            firstButton = UIHelper.FindLogicalChildren<Button>(this).FirstOrDefault(c => c.Name == "SubPagesContainer");

            // A page without the "SubPagesContainer" button counts as a preview and does not load
            // note flags from the database.
            var isPreview = firstButton == null;

            if (firstButton != null && MinoTia.UIHelper.TryFindParent<TabControl>(this) != null)
            {
                // The page that owns the tab control listens to its selection (SubPagesContainer);
                // a page shown inside it does not.
                DependencyPropertyDescriptor.FromProperty(Selector.SelectedIndexProperty, typeof(TabControl)).RemoveValueChanged(MinoTia.UIHelper.TryFindParent<TabControl>(this), SubPagesContainer_SelectedItemChanged);

                foreach (TabItem element in MinoTia.UIHelper.TryFindParent<TabControl>(this).Items)
                {
                    element.IsEnabledChanged += WpBasicPage_IsEnabledChanged;
                }

                // Called once by hand so the sub-pages match the currently selected tab.
                SubPagesContainer_SelectedItemChanged(null, null);
            }

            var documents = UIHelper.FindLogicalChildren<WpDocumentSignature>(this).FirstOrDefault();
            List<SynRadioCheckBox> checkBoxes = new List<SynRadioCheckBox>();

            if (documents != null)
            {
                checkBoxes =  UIHelper.FindLogicalChildren<SynRadioCheckBox>(documents).ToList();
            }
            
            // Check boxes inside the document signature control are left out and get no
            // radio-group subscriptions here.
            var radioboxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(s => !checkBoxes.Contains(s)).ToList();

            radioboxes.ForEach(s =>
            {
                try
                {
                    IEventAggregator eventAggregator = FindResource("appEventAggregator") as IEventAggregator;

                    if (eventAggregator == null)
                    {
                        // A missing aggregator is reported per check box through the catch below,
                        // so each box can show its own error dialog.
                        throw new KeyNotFoundException("Problem in WpBasicPage.WpBasicPage_Loaded: The 'appEventAggregator' was not registered in app.xaml.");
                    }

                    s.Valued = eventAggregator.GetEvent<SynRadioCheckBox_Valued>().Subscribe(SynRadioCheckBox_OnValued);
                    s.RequestGroupCheckBoxesEvent = eventAggregator.GetEvent<RequestGroupCheckBoxes>().Subscribe(SynRadioCheckBox_OnRequestGroupCheckBoxesEvent);
                }
                catch (Exception ex)
                {
                    SynMessageBox.ShowError(ex.Message, MessageBoxText.Error);
                }
            });

            IEventAggregator ea = this.EventAggregator;
            if (ea == null)
            {
            }
            else
            {
                var eventSubscription = ea.GetEvent<EditNoteEvent>().Subscribe(OnEditNoteRequested);
            }

            IEventAggregator ea2 = this.EventAggregator;
            if (ea2 == null)
            {
            }
            else
            {
                var eventSubscription = ea2.GetEvent<NoteChangedEvent>().Subscribe(OnNoteChanged);
            }

            var ea3 = this.EventAggregator;
            if (ea3 == null)
            {
            }
            else
            {
                ea3.GetEvent<DeleteNoteEvent>().Subscribe(OnDeleteNoteRequested);
            }

            RegisterAttachmentEvents();
            BindAttachmentBox();

            if (!isPreview)
            {
                LoadDocumentValues();
            }

            // Unsubscribing makes setup run only on the first Loaded; a page that is loaded again
            // keeps its first subscriptions instead of subscribing twice.
            Loaded -= WpBasicPage_Loaded;
        }

        /// <summary>
        /// Fragt Notiz aus DB bei sich selbst ab, sobald Page geladen ist.
        /// </summary>
        protected void LoadDocumentValues()
        {
            WpSoftDatabase context = null;

            try
            {
                context = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

                // Persistence ids of this document's values that carry a note.
                var listOfNoteKeys = context.Notes.Where(n => n.WpDocumentValue.WpDocumentId == this.WpDocument.Id)
                    .Select(n => n.WpDocumentValue.PersistenceId).ToList()
                    .Select(persistenceId => Tuple.Create(persistenceId, true));

                foreach (var item in listOfNoteKeys)
                {
                    // A rich text box is matched when its persistence id equals the note's value;
                    // every matching box gets the flag.
                    UIHelper.FindLogicalChildren<SynRichTextBox>(this).Where(rte => DocumentPersistenceManager.GetPersistenceId(rte) == item.Item1).ToList().ForEach(rte =>
                    {
                        rte.HasNote = item.Item2;
                    });
                }

                // The page-level HasNote is notified after all boxes are updated.
                this.DelayedNotifyPropertyChanged(() => HasNote);
            }
            catch (Exception ex)
            {
                // Failures while loading note flags are only logged; the page still works without
                // them.
                LogManager.GetLogger("").Info(String.Format("Exception occurred: Method LoadDocumentValues [WpBasicPage], Exceptiontype: {0} , Message: {1} , TargetSite: {2}", ex.GetType(), ex.Message, ex.TargetSite));
            }
            finally
            {
                // The context is disposed even when the query fails part way.
                if (context != null)
                {
                    context.Dispose();
                }
            }
        }

        /// <summary>
        /// Registriert Handler fuer das Umbenennen und Entfernen von Attachments am EventAggregator der Page.
        /// </summary>
        protected void RegisterAttachmentEvents()
        {
            // The designer has no event aggregator or database, so nothing is registered there.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            
            #region Events     
            var eventAgg = this.EventAggregator;

            if (eventAgg != null)
            {
                eventAgg.GetEvent<AttachmentRenamedEvent>().Subscribe(OnAttachmentRenamed);
            }

            // With no aggregator neither attachment handler is registered.
            if (eventAgg == null)
            {
                return;
            }

            eventAgg.GetEvent<AttachmentRemovedEvent>()
                .Subscribe(OnAttachmentRemoved);
            #endregion
        }


        /// <summary>
        /// Nothing publishes SynRadioCheckBox_Valued or RequestGroupCheckBoxes, so these handlers are never reached.
        /// </summary>
        private void SynRadioCheckBox_OnValued(SynRadioCheckBox checkBox)
        {
        }

        private void SynRadioCheckBox_OnRequestGroupCheckBoxesEvent(SynRadioCheckBox checkBox)
        {
        }

        /// <summary>
        /// Behandelt das Entfernen eines Attachments: Der Datenbankeintrag wird geloescht, das Attachment aus der Liste entfernt
        /// und die zugehoerige RichTextBox aktualisiert.
        /// </summary>
        /// <param name="attachment">Attachment, das von hier aus entfernt werden soll</param>
        private void OnAttachmentRemoved(Attachment attachment)
        {
            try
            {
                // Matching uses ==, so only the same attachment instance (or one equal under its
                // own operator) is deleted.
                var attachmentToDelete = WpDocument.Attachments.FirstOrDefault(a => a == attachment);
                if (attachmentToDelete != null)
                {
                    if (DesignerProperties.GetIsInDesignMode(this) == false)
                    {
                        using (WpSoftDatabase wpSoftDB = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                        {
                            wpSoftDB.Delete(attachment);
                            // The entry leaves the collection only after the database delete
                            // returns; if Delete throws, the collection is left unchanged.
                            WpDocument.Attachments.Remove(attachmentToDelete);
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }

            // In design mode a page without a WpBasicPage parent stops here; a nested page
            // continues and uses its parent's collection.
            if ((this.Parent as WpBasicPage) == null)
            {
                if (DesignerProperties.GetIsInDesignMode(this))
                {
                    return;
                }
            }

            var parent = this.Parent as WpBasicPage ?? this;

            var attachmentGuid = attachment.ContextId;

            if (string.IsNullOrEmpty(attachmentGuid))
            {
                return;
            }

            var documentDataLocation =
                Attachment.RootDir;

            const StringComparison comparison = StringComparison.CurrentCultureIgnoreCase;
            var uniqueIdGuid = attachmentGuid;

            if (uniqueIdGuid.StartsWith(documentDataLocation, comparison))
            {
                // The "+ 1" also drops the separator that follows the location prefix, so the
                // remainder can match a rich text box DataContext.
                uniqueIdGuid = uniqueIdGuid.Substring(documentDataLocation.Length + 1);
            }

            var documentWorkInput = UIHelper.FindLogicalChildren<SynRichTextBox>(this).FirstOrDefault(s => s.DataContext != null && s.DataContext.ToString().Equals(uniqueIdGuid));

            if (documentWorkInput == null)
            {
                return;
            }

            // The attachment flag is recomputed from the parent page's collection, so the box
            // keeps its flag while another attachment with the same id remains.
            documentWorkInput.ShowOpenAttachmentsButton = parent.WpDocument.Attachments.Any(a => a.ContextId == attachmentGuid);
        }

        /// <summary>
        /// Prueft, ob das umbenannte Attachment zu dieser Page gehoert, und uebernimmt in diesem Fall den neuen Pfad.
        /// </summary>
        /// <param name="attachment">Dokument, das umbenannt wurde</param>
        private void OnAttachmentRenamed(Attachment attachment)
        {
            try
            {
                // A null collection is tolerated; only the same instance takes over the new path.
                var selfAttachment = WpDocument?.Attachments?.FirstOrDefault(m => m == attachment);
                if (selfAttachment != null)
                {
                    selfAttachment.FilePath = attachment.FilePath;
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }


        /// <summary>
        /// Oeffnet das EditNoteWindow fuer die Notiz zur aktuellen WpBasicPage.
        /// Groesse und Position eines bereits offenen EditNoteWindows werden uebernommen.
        /// </summary>
        private void OnEditNoteRequested(EditNoteEvent editNote)
        {
            // Every page subscribes to the same event, so only the page named as sender handles
            // it.
            if (editNote.Page != this)
            {
                return;
            }
            
            // Default size and position are read from embedded data; an open note window overrides
            // them below.
            Size mouseSize = new Size(EmbeddedData.ReadDouble(65408), EmbeddedData.ReadDouble(65416));
            Point mousePoint = new Point(EmbeddedData.ReadDouble(65424), EmbeddedData.ReadDouble(65432));

            // An already open note window hands its current size and position to the new one and
            // is then closed, so only one note window per page stays open.
            if (_editNoteWindow != null)
            {
                mouseSize.Width = _editNoteWindow.Width;
                mouseSize.Height = _editNoteWindow.Height;

                mousePoint.X = _editNoteWindow.Left;
                mousePoint.Y = _editNoteWindow.Top;

                _editNoteWindow.Close();
            }

            // The note belongs to the value of the text box in this page's context (as the page
            // stores it); the window loads the note, or starts a new one, for that value.
            var documentValue = GetResult().GetOrCreate(DocumentPersistenceManager.GetPersistenceId(editNote.SynRichTextBox));
         
            var _editNoteWindow2 = new EditNoteWindow();
            _editNoteWindow2.Visibility = Visibility.Visible;

            _editNoteWindow2.SynRichTextBox = editNote.SynRichTextBox;
            _editNoteWindow2.WpDocumentValue = documentValue;

            _editNoteWindow2.EventAggregator = this.EventAggregator;
            _editNoteWindow2.Page = this;

            _editNoteWindow = _editNoteWindow2;

            if (mouseSize.Width > EmbeddedData.ReadDouble(65444))
            {
                // The saved size is reused only when both width and height exceed their embedded
                // minimums; otherwise the window keeps its default size.
                if (mouseSize.Height > EmbeddedData.ReadDouble(65452))
                {
                    _editNoteWindow.Width = mouseSize.Width;
                    _editNoteWindow.Height = mouseSize.Height;
                }
            }
            // The saved position is reused only when both coordinates exceed their embedded
            // minimums; otherwise the window keeps its default placement.
            if (mousePoint.X > EmbeddedData.ReadDouble(65460))
            {
                if (mousePoint.Y > EmbeddedData.ReadDouble(65468))
                {
                    _editNoteWindow.Left = mousePoint.X;
                    _editNoteWindow.Top = mousePoint.Y;
                }
            }
        }

        private void OnDeleteNoteRequested(DeleteNoteEvent deleteNote)
        {
            // Only the page named as sender removes its note.
            if (deleteNote.Page != this)
            {
                return;
            }

            var relatedItem = DocumentPersistenceManager.GetPersistenceId(deleteNote.SynRichTextBox);

            // Notified both before and after removal; an exception from the delete is not caught
            // here and skips the second notification.
            this.DelayedNotifyPropertyChanged(() => HasNote);

            WpSoftDatabase context = null;

            try
            {
                context = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());

                var documentId = this.WpDocument.Id;
                context.Notes.Where(n => n.WpDocumentValue.WpDocumentId == documentId && n.WpDocumentValue.PersistenceId == relatedItem).Delete();
                this.DelayedNotifyPropertyChanged(() => HasNote);
            }
            finally
            {
                if (context != null)
                {
                    context.Dispose();
                }
            }
        }

        /// <summary>
        /// Takes the note mark off the text box of the open note window once its note was deleted
        /// or dropped unsaved.
        /// </summary>
        public void Note_Remove(bool notify)
        {
            if (_editNoteWindow?.SynRichTextBox != null)
            {
                _editNoteWindow.SynRichTextBox.HasNote = false;
            }

            if (notify)
            {
                this.DelayedNotifyPropertyChanged(() => HasNote);
            }
        }
    }
}
