using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.Freifragen;

namespace GarlaLio.Documents.Helpers
{
    public partial class AbschlussMemoFreifelder
    {
        /// <summary>
        /// Passes false to Init1 for this memo panel; the panel has no state of its own to keep.
        /// </summary>
        public void SetVisibilityFreieGroupBoxes()
        {
            Init1( this, false);
        }
    }
}
