using System;

namespace GarlaLio.Documents.GoingConcern
{
    public partial class EinschaetzungGoingConcernPage
    {
        /// <summary>
        /// Backed-up markup of earlier versions of the page; none is part of this build.
        /// </summary>
        private static class BackedUpOldXaml
        {
            internal const string EinschaetzungGoingConcernPage = null;
        }

        /// <summary>
        /// Applies backed-up markup after InitializeComponent; this build holds none, so nothing is
        /// added.
        /// </summary>
        private void AdditionalInitializeComponentCalls(string backedUpXaml)
        {
        }

        /// <summary>
        /// Numbered message texts: an encoded table that is not part of this build.
        /// </summary>
        private static string MsgText(int number)
        {
            throw new NotSupportedException("The encoded table is not part of this build.");
        }
    }
}
