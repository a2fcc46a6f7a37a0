// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    internal sealed partial class AnlagenspiegelViewModel
    {
        /// <summary>Rows for the documents of the fixed-asset schedule; the position rules are not part of this build.</summary>
        private void AddRegularPositions(int currentColumn, int rowIndex, List<WpDocument> wpDocuments)
        {
        }
    }
}
