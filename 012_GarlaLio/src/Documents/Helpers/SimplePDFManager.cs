using System.Windows.Controls;

namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// The PDF box a page places for its PDF documents (BesonderheitenErstpruefungPage sets it up
    /// in its constructor). No PDF handling is part of this build, so the box stays empty and
    /// setting it up does nothing.
    /// </summary>
    public class SimplePDFManager : UserControl
    {
        public void Init(bool enabled)
        {
        }
    }
}
