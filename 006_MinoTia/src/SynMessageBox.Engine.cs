// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System.Windows;

namespace MinoTia
{
    public partial class SynMessageBox
    {
        /// <summary>The form the statement view models call: text, title, owner window and icon, with the OK button.</summary>
        public static SynMessageBoxResult Show(string text, string title, Window owner, SynMessageBoxIcons icon)
        {
            return Show(owner, text, title, SynMessageBoxButtons.OK, icon);
        }
    }
}
