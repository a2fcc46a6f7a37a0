/*
 * Wraps a Note entity for binding, passing its id, sender, recipient and creation time straight
 * through.
 */
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using System;


namespace Holders
{
    internal class NoteViewModel : ViewModelBase
    {
        public readonly Note Note;

        public NoteViewModel(Note note)
        {
            Note = note;
        }

        public Guid Id => Note.Id;

        public string From => Note.FromPerson;

        public string To => Note.ToPerson;

        /// <summary>
        /// A note counts as finished once FinishedAt holds any value.
        /// </summary>
        public bool IsFinished => Note.FinishedAt.HasValue;

        public DateTime Created => Note.CreatedOn;
    }
}
