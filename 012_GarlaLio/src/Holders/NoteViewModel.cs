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

        public string From => Note.From;

        public string To => Note.To;

        public bool IsFinished => Note.IsFinished;

        public DateTime Created => Note.Created;
    }
}
