/*
 * Hosts a related-persons page with two tabs, one for the relationship page and one for the review
 * page. The constructor strips checklist pages according to checklist mode and company access,
 * then docks the tab control. InitPage fills both tabs, and each result change on the relationship
 * page decides in a deferred call whether the review tab may collapse.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.Konzern.NahestehendePersonen
{
    public partial class NahestehendePersonenMainPage : WpBasicPage
    {
        public NahestehendePersonenMainPage()
        {
            InitializeComponent();
            // In plain-checklist mode the completeness checklist page is removed from the
            // relationship tab before the tab control is docked.
            if (CiaSupport.Instance.ShowNurNormaleChecklistenPruefung())
            {
                WpXamlTools.RemovePageFromControl(RelatedPersonsTab, "PruefungChecklisteVollstaendigkeitBeziehungenNahestehendenPersonenPage");
            }
            _ = WpXamlTools.RemoveNormalChecklistPruefungenIfAccessedByCompany(this);
            WpXamlTools.AddToMainDockPanel(this, RelatedPersonsTabControl);
        }

        public override bool HasCollapsibleAttachments
        {
            get { return false; }
        }

        public override void InitPage()
        {
            base.InitPage();
            // Only the relationship page gets the result handler; the review page raises nothing
            // here.
            CreatePageForTabsheet(RelatedPersonsTab, typeof(BeziehungenNahestehendenPersonenKonzernPage), BeziehungenNahestehendenPersonenPage_ResultChanged);
            CreatePageForTabsheet(ReviewTab, typeof(GarlaLio.Konzern.Documents.NahestehendePersonen.PruefungNahestehendePersonenPage));
        }

        private void BeziehungenNahestehendenPersonenPage_ResultChanged(object sender, RoutedEventArgs e)
        {
            // Result events from any other sender type are ignored, because the deferred code
            // casts the sender to this page type.
            if (!(sender is BeziehungenNahestehendenPersonenKonzernPage))
            {
                return;
            }

            WpXamlTools.SetIsCollapsible(RelatedPersonsTab, false);

            DocumentTools.BeginInvoke(this, () =>
            {
                var page = (BeziehungenNahestehendenPersonenKonzernPage)sender;
                GarlaLio.Konzern.Documents.NahestehendePersonen.PruefungNahestehendePersonenPage zusammenfassungPage = (GarlaLio.Konzern.Documents.NahestehendePersonen.PruefungNahestehendePersonenPage)DocumentTools.GetPageInControl(this, ReviewTab);
                // If the review tab holds no page yet, the handler calls itself again so the check
                // is attempted once more.
                if (zusammenfassungPage == null)
                {
                    BeziehungenNahestehendenPersonenPage_ResultChanged(sender, e);
                    return;
                }

                // The review stays expanded and fixed only when the relationship page needs a
                // review and plain-checklist mode is off; otherwise it may collapse.
                if (page.IsPruefungNeeded && !CiaSupport.Instance.ShowNurNormaleChecklistenPruefung())
                {
                    WpXamlTools.SetIsCollapsible(ReviewTab, false);
                    zusammenfassungPage.PossiblyCollapseTiZusammenfassung = false;
                    zusammenfassungPage.IsCollapsed = false;
                }
                else
                {
                    WpXamlTools.SetIsCollapsible(ReviewTab, true);
                    zusammenfassungPage.PossiblyCollapseTiZusammenfassung = true;
                }

                WpMainPage.CheckCollapseAvailability(this);
            });
        }

        public override void SavePage()
        {
            base.SavePage();
        }
    }
}
