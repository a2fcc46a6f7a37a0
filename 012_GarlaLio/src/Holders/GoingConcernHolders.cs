using GarlaLio.Documents.GoingConcern;

// Proxies GoingConcernMainPage calls; each stands for one step worked out from its call shape.
namespace Holders
{
    /// <summary>
    /// Keeps the audit page reachable as long as referenced; nothing assigns it, so the main page
    /// starts from null and resolves the page from its tab.
    /// </summary>
    internal sealed class GoingConcernPageHolder
    {
        internal static PruefungGoingConcernPage GoingConcernPage;
    }

    /// <summary>
    /// Extra state step on the audit page in the positive branch of the assessment result. No live
    /// code shows a rule for it, so it does nothing.
    /// </summary>
    internal sealed class PruefungPageStateController
    {
        internal static void Apply(PruefungGoingConcernPage page, bool value)
        {
        }
    }

    /// <summary>
    /// Last step of the main page after the tab and page flags are set. No live code shows a rule
    /// for it, so it does nothing.
    /// </summary>
    internal sealed class GoingConcernFinalStep
    {
        internal static void Run(GarlaLio.Documents.WpBasicPage page)
        {
        }
    }

    /// <summary>
    /// The result text of the going-concern assessment outside group mode: an encoded text read,
    /// and the encoded table is not part of this build.
    /// </summary>
    internal sealed class GoingConcernResultText
    {
        internal static string GetText()
        {
            throw new System.NotSupportedException("The encoded table is not part of this build.");
        }
    }

    /// <summary>
    /// Whether the team-reviewer groups of the going-concern assessment apply. No live setting
    /// shows which reviewer is meant and nothing sets it, so the groups stay collapsed.
    /// </summary>
    internal sealed class ReviewerChecker
    {
        internal static bool Check(GarlaLio.Documents.WpBasicPage page)
        {
            return false;
        }
    }

    /// <summary>
    /// Whether the reviewer-detail groups of the going-concern assessment apply. No live setting
    /// shows it and nothing sets it, so the groups stay collapsed.
    /// </summary>
    internal sealed class ReviewChecker
    {
        internal static bool Check(GarlaLio.Documents.WpBasicPage page)
        {
            return false;
        }
    }
}
