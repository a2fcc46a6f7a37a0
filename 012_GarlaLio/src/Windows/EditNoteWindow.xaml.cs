using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using LinqToDB;
using Microsoft.Practices.Prism.Events;
using Unity;
using MinoTia;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Documents;
using GarlaLio.Extensions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows
{
    public partial class EditNoteWindow
    {
        /// <summary>
        /// Loaded in the Loaded handler: the stored note for WpDocumentValue, or a new unsaved one
        /// whose Id stays Guid.Empty until saved.
        /// </summary>
        private Note _note;
        public WpDocumentValue WpDocumentValue { get; set; }
        public SynRichTextBox SynRichTextBox { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        public WpBasicPage Page { get; set; }

        public EditNoteWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Saving requires a date only when the note is marked due; an unchecked flag still stores
        /// whatever date the picker holds.
        /// </summary>
        private void Save_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (flagCheckBox.IsChecked())
            {
                DateTime? selectedDate = datePicker.SelectedDate;
                if (!selectedDate.HasValue)
                {
                    ErrorMessage.Show("FehlerText12760", "FehlerText12761",
                        LanguageManager.GetString("M¾gliche Behebung", DataAccess.Databaseless.Base.constants.consts.en1TextLanguage),
                        SynMessageBoxIcons.Warning);
                    return;
                }
            }

            WpSoftDatabase db = new WpSoftDatabase(Unity.Resolve<IGetSecondaryUnitySingletons>().ConnectionString);
            try
            {
                // The note comes from a context disposed after loading, so it must be attached to
                // this new context before changes are tracked and saved.
                db.Attach(_note);
                _note.Description = SynRichTextBoxText.GetText(descriptionBox);
                _note.ObjektCheckboxList = primaryComboBox.Text;
                _note.ZielgruppenCheckBoxList = secondaryComboBox.Text;
                _note.Faellig = flagCheckBox.IsChecked();
                _note.FaelligAm = datePicker.SelectedDate;
                db.SaveChanges();
                // Other views are notified only after SaveChanges returns; if saving throws, the
                // context is still disposed but no event is published and the window stays open.
                _Save();
            }
            finally
            {
                db?.Dispose();
            }

            Close();
        }

        /// <summary>
        /// Publishes the due state of the note together with the owning page and rich text box so
        /// subscribers can refresh their marker.
        /// </summary>
        private void _Save()
        {
            NoteChangedEvent noteChangedEvent = new NoteChangedEvent();
            noteChangedEvent.SynRichTextBox = SynRichTextBox;
            noteChangedEvent.Page = Page;
            noteChangedEvent.IsFaellig = _note.Faellig;

            NoteChangedEvent orgANoteChanged = noteChangedEvent;
            this.GetEventAggregator().GetEvent<NoteChangedEvent>().Publish(orgANoteChanged);
        }


        private void Cancel_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // An Id of Guid.Empty means the note was never saved, so cancelling also removes it
            // from the page.
            if (_note.Id == Guid.Empty)
            {
                Page.Note_Remove(true);
            }
            Close();
        }

        private void Delete_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            MessageBoxResult result = ErrorMessage.Show("FehlerText12780", "FehlerText12781",
                LanguageManager.GetString("M¾gliche Behebung", DataAccess.Databaseless.Base.constants.consts.en1TextLanguage),
                SynMessageBoxIcons.Warning);


            // Nothing is deleted and the window stays open unless the user answers Yes.
            if (result == MessageBoxResult.Yes)
            {

                WpSoftDatabase db = new WpSoftDatabase(Unity.Resolve<IGetSecondaryUnitySingletons>().ConnectionString);
                try
                {
                    db.Attach(_note);
                    db.Delete(_note);
                    db.SaveChanges();
                }
                finally
                {
                    db?.Dispose();
                }
                if (Page != null)
                {
                    Page.Note_Remove(true);
                }
                // Subscribers are still notified after a delete, carrying the due state the note
                // had before removal.
                _Save();
                Close();
            }
        }

        private void EditNoteWindow_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            WpSoftDatabase db = new WpSoftDatabase(Unity.Resolve<IGetSecondaryUnitySingletons>().ConnectionString);
            try
            {
                // The audit is resolved twice from the container; attaching it first lets its team
                // members be read through this context.
                db.Attach(Unity.Resolve<Pruefung>());

                List<PruefungsTeamMitglied> all = Unity.Resolve<Pruefung>().PruefungsTeamMitglieder.ToList();
                // Distinct relies on the equality of PruefungsTeamMitglied, then the list is
                // ordered by display text; both combo boxes share the same list.
                IEnumerable<PruefungsTeamMitglied> distinct = all.Distinct();
                var sortedList = distinct.OrderBy(mitglied => mitglied.ToString()).ToList();
                primaryComboBox.ItemsSource = sortedList;
                primaryComboBox.DisplayMemberPath = "ObjektBindingGroup";
                secondaryComboBox.ItemsSource = sortedList;
                secondaryComboBox.DisplayMemberPath = "ObjektBindingGroup";

                _note = db.GeneratedNotes
                    .FirstOrDefault(x => x.WpDocumentValueId == WpDocumentValue.Id);
                if (_note == null)
                {
                    Note note = new Note();
                    note.WpDocumentValueId = WpDocumentValue.Id;
                    // A new note starts with Checkbox set and no description, so the save button
                    // begins disabled.
                    note.Checkbox = true;
                    _note = note;
                }
                SynRichTextBoxText.SetText(descriptionBox, _note.Description);
                primaryComboBox.Text = _note.ObjektCheckboxList;
                secondaryComboBox.Text = _note.ZielgruppenCheckBoxList;
                flagCheckBox.PupolateRadioCheckBox(_note.Faellig);
                datePicker.PupolateDatePicker(_note.FaelligAm);
                UpdateSpeichernButton();
            }
            finally
            {
                db?.Dispose();
            }
        }

        private void DescriptionRichTextBox_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            UpdateSpeichernButton();
        }

        /// <summary>
        /// Saving is allowed only with a non-empty description and text in both combo boxes; a
        /// typed name that matches no member is still accepted.
        /// </summary>
        private void UpdateSpeichernButton()
        {
            bool enabled = !SynRichTextBoxText.IsEmpty(descriptionBox)
                            && !string.IsNullOrEmpty(primaryComboBox.Text)
                            && !string.IsNullOrEmpty(secondaryComboBox.Text);
            saveButton.IsEnabled = enabled;
        }

        /// <summary>
        /// Clicking the label sets the picker to the current date and time.
        /// </summary>
        private void Label_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            datePicker.PupolateDatePicker(DateTime.Now);
        }

        private void ComboBox_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            UpdateSpeichernButton();
        }
    }
}
