using System;
using System.Linq;

namespace MinoTia
{
    public partial class SynFlowDocument
    {
        /// <summary>
        /// Once the document's blocks are read, notes whether any of them is collapsible and lays
        /// out the collapsed sections.
        /// </summary>
        void SynFlowDocument_Initialized(object sender, EventArgs e)
        {
            _hasCollapsibleBlocks = Blocks.OfType<SynCollapsibleSection>().Any();
            ShowHideBlocks();
        }
    }
}
