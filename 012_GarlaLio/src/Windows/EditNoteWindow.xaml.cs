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
        /// that stays Detached until saved.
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
            if (flagCheckBox.IsChecked == true)
            {
                DateTime? selectedDate = datePicker.SelectedDate;
                if (!selectedDate.HasValue)
                {
                    ErrorMessage.Show("FehlerText12760", "FehlerText12761",
                        LanguageManager.GetString("M¾gliche Behebung", LanguageManager.En1TextLanguage),
                        SynMessageBoxIcons.Warning);
                    return;
                }
            }

            WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
            try
            {
                // The note comes from a context disposed after loading, so it must be attached to
                // this new context before changes are tracked and saved.
                // The value is written first when the page has not stored it yet (New), so the note has its row.
                db.Attach(WpDocumentValue);
                db.Attach(_note);
                // A note never stored is inserted, a stored one updated (its members are plain
                // properties, so setting them marks nothing).
                if (_note.EntityState == EntityState.Detached) _note.EntityState = EntityState.New;
                else if (_note.EntityState == EntityState.Unchanged) _note.EntityState = EntityState.Modified;
                _note.Description = SynRichTextBoxText.GetText(descriptionBox);
                _note.FromPerson = primaryComboBox.Text;
                _note.ToPerson = secondaryComboBox.Text;
                _note.Status = flagCheckBox.IsChecked == true;
                _note.FinishedAt = datePicker.SelectedDate;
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
            noteChangedEvent.Status = _note.Status;

            NoteChangedEvent orgANoteChanged = noteChangedEvent;
            EventAggregator.GetEvent<NoteChangedEvent>().Publish(orgANoteChanged);
        }


        private void Cancel_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // A note that was never stored (Detached, or New after a failed save) also leaves the
            // page when the window is cancelled.
            if (_note.EntityState == EntityState.Detached || _note.EntityState == EntityState.New)
            {
                Page.Note_Remove(true);
            }
            Close();
        }

        private void Delete_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            MessageBoxResult result = ErrorMessage.Show("FehlerText12780", "FehlerText12781",
                LanguageManager.GetString("M¾gliche Behebung", LanguageManager.En1TextLanguage),
                SynMessageBoxIcons.Warning);


            // Nothing is deleted and the window stays open unless the user answers Yes.
            if (result == MessageBoxResult.Yes)
            {

                WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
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
            WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
            try
            {
                // The team members of the open year-end are listed.

                List<PruefungsTeamMitglied> all = WpSingleton.Instance.CurrentJahresabschluss.PruefungsTeamMitglieder.ToList();
                // Distinct relies on the equality of PruefungsTeamMitglied, then the list is
                // ordered by display text; both combo boxes share the same list.
                IEnumerable<PruefungsTeamMitglied> distinct = all.Distinct();
                var sortedList = distinct.OrderBy(mitglied => mitglied.ToString()).ToList();
                primaryComboBox.ItemsSource = sortedList;
                primaryComboBox.DisplayMemberPath = "VornameNachname";
                secondaryComboBox.ItemsSource = sortedList;
                secondaryComboBox.DisplayMemberPath = "VornameNachname";

                _note = db.Notes
                    .FirstOrDefault(x => x.WpDocumentValueId == WpDocumentValue.Id);
                if (_note == null)
                {
                    Note note = new Note();
                    note.WpDocumentValueId = WpDocumentValue.Id;
                    // A new note starts with Status set and no description, so the save button
                    // begins disabled.
                    note.Status = true;
                    _note = note;
                }
                SynRichTextBoxText.SetText(descriptionBox, _note.Description);
                primaryComboBox.Text = _note.FromPerson;
                secondaryComboBox.Text = _note.ToPerson;
                flagCheckBox.IsChecked = _note.Status;
                datePicker.SelectedDate = _note.FinishedAt;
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
            datePicker.SelectedDate = DateTime.Now;
        }

        private void ComboBox_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            UpdateSpeichernButton();
        }
    }

    /// <summary>The note text of a SynRichTextBox as the stored bytes (XAML flow content).</summary>
    internal static class SynRichTextBoxText
    {
        public static byte[] GetText(SynRichTextBox box)
        {
            SynRichTextBox.UpdateDocumentAsByte(box);
            return box.DocumentAsByte;
        }

        public static void SetText(SynRichTextBox box, byte[] text)
        {
            if (text != null)
                SynRichTextBox.LoadDocumentAsByte(box, text);
        }

        public static bool IsEmpty(SynRichTextBox box) => box.IsEmpty();
    }

    /// <summary>
    /// Messages named by their keys in the product's text table. That table is not part of this
    /// build, so the keys themselves are shown; the user answers Yes or No.
    /// </summary>
    internal static class ErrorMessage
    {
        public static MessageBoxResult Show(string textKey, string titleKey, string hint, SynMessageBoxIcons icon)
        {
            var result = SynMessageBox.Show(textKey + Environment.NewLine + hint, titleKey, MessageBoxButton.YesNo, icon);
            return result == SynMessageBoxResult.Yes ? MessageBoxResult.Yes : MessageBoxResult.No;
        }
    }

    /// <summary>Translations of the texts; only the German texts of the code exist in this build.</summary>
    internal static class LanguageManager
    {
        public const string En1TextLanguage = "de";

        public static string GetString(string text, string language) => text;
    }
}
