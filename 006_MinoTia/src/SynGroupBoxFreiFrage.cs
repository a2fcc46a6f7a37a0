/*
 * Subclass of SynGroupBox that adds no members or behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace MinoTia
{
    public class SynGroupBoxFreiFrage : SynGroupBox
    {
        public SynGroupBoxFreiFrage()
        {
        }
    }

}
