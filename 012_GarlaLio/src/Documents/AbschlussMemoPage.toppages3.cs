using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents
{
    public partial class AbschlussMemoPage
    {
        /// <summary>
        /// The setting that says the understanding of the entity was obtained (it opens the
        /// Verstaendnis section). No page of this build writes it, so the section stays hidden.
        /// </summary>
        private const string AbschlussmemoIsVerstaedniss = "ABSCHLUSSMEMO_IS_VERSTAEDNISS";

        /// <summary>Whether the memo needs a peer review (set once in the constructor; nothing else reads it).</summary>
        public bool IsPeerReviewRequired { get; private set; }

        /// <summary>Whether the page counts for the result; nothing in this build sets it, so it is false.</summary>
        public bool Ergebnisrelevant { get; set; }

        /// <summary>
        /// No syntax rule for the stated auditing standards exists in this build, so every text
        /// passes.
        /// </summary>
        private bool HasValidSyntax()
        {
            return true;
        }

        private bool IsFormatCorrect()
        {
            return this.HasValidSyntax();
        }

        // The page holds no user-defined fields: there is nothing to match or refresh.
        private void InitCustomFields()
        {
        }

        private void RefreshCustomFields()
        {
        }

        /// <summary>
        /// The program context the memo asks: whether the licence is a full version and which
        /// technical client (firm variant) is set up.
        /// </summary>
        private sealed class ApplicationContext
        {
            public static readonly ApplicationContext Current = new ApplicationContext();

            public bool IsFullversion => WpSingleton.IsLicenseOk && !WpSingleton.IsDemoLicense;

            public TechnicalMandant CurrentTechnicalMandant { get; } = new TechnicalMandant();
        }

        /// <summary>
        /// The firm variants the memo distinguishes. No setting or code in this build names the
        /// firm variant, so the memo takes neither.
        /// </summary>
        private sealed class TechnicalMandant
        {
            public bool IsIac() => false;

            public bool IsIacasJmdrzDdf() => false;
        }
    }
}
