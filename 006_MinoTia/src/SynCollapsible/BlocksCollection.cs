/*
 * Typed freezable collection of document Block elements.
 */
using System.Windows;
using System.Windows.Documents;

namespace MinoTia.SynCollapsible
{
    public class BlocksCollection : FreezableCollection<Block>
    {
        public BlocksCollection() { }
    }
}
