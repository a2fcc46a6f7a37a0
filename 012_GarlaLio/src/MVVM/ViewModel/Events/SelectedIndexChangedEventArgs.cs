/*
 * Carries the old and new selected index along with the inherited Cancel flag, so a handler can
 * refuse the change. Both indices are set once in the constructor and only readable afterward.
 */
using System.ComponentModel;

namespace GarlaLio.MVVM.ViewModel.Events
{
    public class SelectedIndexChangedEventArgs : CancelEventArgs
    {
        private int _OldIndex;
        private int _NewIndex;

        public SelectedIndexChangedEventArgs(int oldIndex, int newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        public int OldIndex
        {
            get { return _OldIndex; }
            private set { _OldIndex = value; }
        }

        public int NewIndex
        {
            get { return _NewIndex; }
            private set { _NewIndex = value; }
        }
    }
}
