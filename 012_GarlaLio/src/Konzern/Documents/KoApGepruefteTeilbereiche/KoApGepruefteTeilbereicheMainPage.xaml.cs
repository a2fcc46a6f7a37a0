/*
 * Builds a landscape-printed main page with two tab sheets, one holding a relevance subpage and
 * one a further-requirements subpage, both wired to the same result-changed handler.
 */
namespace GarlaLio.Konzern.Documents.KoApGepruefteTeilbereiche
{
    using System.Windows;

    public partial class KoApGepruefteTeilbereicheMainPage : ContextMainBasicPage
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public KoApGepruefteTeilbereicheMainPage() : base()
        {
            if (logger.IsInfoEnabled) { logger.Info(Properties.Resources.AIGE23_0110_E); }

            this.PrintOptions.Orientation = GarlaLio.Documents.PageOrientation.Landscape;

            this.InitializeComponent();
            // SectionTabs is assigned by InitializeComponent, so it can only become the subpage
            // container after that call.
            this.SubPagesContainer = SectionTabs;

            if (logger.IsInfoEnabled) { logger.Info(Properties.Resources.AIGE23_0111_X); }
        }

        public override void InitPage()
        {
            if (logger.IsInfoEnabled) { logger.Info(Properties.Resources.AIGE23_0086_E); }

            base.InitPage();

            this.CreatePageForTabsheet(RelevanceTab, typeof(RelevanzTeilbereichPage), (RoutedEventHandler)OnRelevanzResultChanged);
            // Makes the relevance sheet the tab shown first.
            RelevanceTab.IsSelected = true;
            // A change reported by either subpage reaches OnRelevanzResultChanged.
            this.CreatePageForTabsheet(ReviewTab, typeof(WeitereAnforderungenPage), (RoutedEventHandler)OnRelevanzResultChanged);

            if (logger.IsInfoEnabled) { logger.Info(Properties.Resources.AIGE23_0090_X); }
        }
    }
}
