using System;
using MinoTia;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents
{
    public partial class SollvorgabenPRPage
    {
        /// <summary>
        /// Raised after the page has saved the tolerable audit risk.
        /// </summary>
        public event EventHandler CurrentSollvorgabeChanged;

        private void RaiseCurrentSollvorgabeChanged() => CurrentSollvorgabeChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Whether the company error-risk rating applies; no code gives a rule for it, so it is a
        /// plain flag with its default (false).
        /// </summary>
        public bool UnternehmensRisikoAnwendbar { get; set; }

        private bool IsUnternehmensRisikoAnwendbar() => UnternehmensRisikoAnwendbar;

        private static class Module
        {
            /// <summary>
            /// The thresholds of the overall audit risk and the number of risk stages exist nowhere
            /// in the code: they are not invented here, each read throws.
            /// </summary>
            internal static class Constants
            {
                private static double NotInThisBuild(string name) =>
                    throw new NotSupportedException(name + ": the threshold values of the audit risk are not part of this build");

                internal static double SchwellenwertGesamtUrteilungsrisikoQ3 => NotInThisBuild(nameof(SchwellenwertGesamtUrteilungsrisikoQ3));
                internal static double SchwellenwertGesamtUrteilungsrisikoQ4 => NotInThisBuild(nameof(SchwellenwertGesamtUrteilungsrisikoQ4));
                internal static double SchwellenwertGesamtUrteilungsrisikoQ5 => NotInThisBuild(nameof(SchwellenwertGesamtUrteilungsrisikoQ5));
                internal static double PSW_PRSTUFEN => NotInThisBuild(nameof(PSW_PRSTUFEN));
            }
        }

        private static class CheckHelper
        {
            /// <summary>
            /// The page's own finish check decides whether its signature can be given.
            /// </summary>
            internal static bool HandleBasicPageUpdateCheck(WpBasicPage page) => page.CheckCanBeFinished();

            /// <summary>
            /// The page can be finished when its signature holds no open task (as the other pages
            /// return it).
            /// </summary>
            internal static bool HandleBasicPageUpdateCheck(WpBasicPage page, WpDocumentSignature signature, bool showTasks) => !signature.HasOpenTasks;
        }
    }
}
