/*
 * Hosts a going-concern document as two tab sheets, an assessment page and an audit page, and
 * keeps the audit side in step with the assessment result. When the assessment result changes, the
 * handler posts work to the dispatcher that finds the audit page, sets the audit tab and page
 * state from IsPruefungNeeded, and then calls GoingConcernFinalStep.Run. Each enabled flag is an
 * integer from EmbeddedData, where any nonzero value means true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.GoingConcern
{
    using Holders;

    /// <summary>
    /// Interaktionslogik für GoingConcernMainPage.xaml
    /// </summary>
    public partial class GoingConcernMainPage : WpBasicPage
    {
        public GoingConcernMainPage()
        {
            InitializeComponent();
            StaticHolder75.Attach(this, EmbeddedData.ReadInt32(77204) != 0);
            SubPagesContainer = DocumentTabs;
        }


        public override bool HasCollapsibleAttachments => EmbeddedData.ReadInt32(77180) != 0;
        

        public override void InitPage()
        {
            base.InitPage();

            CreatePageForTabsheet(EinschaetzungTab, typeof(EinschaetzungGoingConcernPage), new RoutedEventHandler(EinschaetzungGoingConcern_ResultChanged));
            CreatePageForTabsheet(PruefungTab, typeof(PruefungGoingConcernPage));
        }

        private void EinschaetzungGoingConcern_ResultChanged(object sender, RoutedEventArgs e)
        {
            // Events from any sender other than an assessment page are ignored, so the later cast
            // inside the posted action cannot fail.
            EinschaetzungGoingConcernPage cond = sender as EinschaetzungGoingConcernPage;
            if (cond == null)
                return;

            ElementEnabler.SetEnabled(EinschaetzungTab, EmbeddedData.ReadInt32(77184) != 0);
            Action act = delegate
            {
                var einsch = (EinschaetzungGoingConcernPage)sender;
                var pruef = GoingConcernPageHolder.GoingConcernPage;
                // While the audit page is not built yet, the handler is posted again, so the UI
                // thread stays free to build it.
                if (pruef == null)
                    pruef = (PruefungGoingConcernPage)GetPageOfTabItem(PruefungTab);
                if (pruef == null)
                {
                    EinschaetzungGoingConcern_ResultChanged(sender, e);
                    return;
                }
                // PruefungPageStateController.Apply runs only when an audit is needed; otherwise
                // only the tab and page enabled flags are changed.
                if (einsch.IsPruefungNeeded)
                {
                    ElementEnabler.SetEnabled(PruefungTab, EmbeddedData.ReadInt32(127020) != 0);
                    pruef.IsEnabled = EmbeddedData.ReadInt32(127024) != 0;
                    PruefungPageStateController.Apply(pruef, EmbeddedData.ReadInt32(127028) != 0);
                }
                else
                {
                    ElementEnabler.SetEnabled(PruefungTab, EmbeddedData.ReadInt32(127032) != 0);
                    pruef.IsEnabled = EmbeddedData.ReadInt32(127036) != 0;
                }
                // Runs after the audit state is set, whichever branch was taken.
                GoingConcernFinalStep.Run(this);
            };
            DispatcherPoster.Post(this, act);
        }
    }
}
