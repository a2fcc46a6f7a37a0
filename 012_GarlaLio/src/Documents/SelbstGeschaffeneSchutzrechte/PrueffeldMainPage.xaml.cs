/*
 * Sets up a WPF page that hosts the sub pages for an audit area in tabs. The constructor loads the
 * XAML and hands its named tab control to the base class as the sub page container. InitPage first
 * runs the base initialisation. It then fills six tabs through CreatePageForTabsheet, giving each
 * tab a page type, a result-changed callback and a context id.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Helpers;
using log4net;

namespace GarlaLio.Documents.SelbstGeschaffeneSchutzrechte
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        /// <summary>
        /// One logger per class, named after the declaring type found by reflection.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public PrueffeldMainPage()
        {
            // The check skips building the debug message when debug logging is off.
            if (logger.IsDebugEnabled)
            {
                logger.Debug(LoggingHelper.ConstructorCalled(GetType(), this));
            }

            // This must run before the tab control is set, because it uses the named tab
            // control that the XAML creates.
            this.InitializeComponent();
            this.SubPagesContainer = this.SubPageTabs;
        }

        /// <summary>
        /// Initialisierung der UC-Seite
        /// </summary>
        public override void InitPage()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(LoggingHelper.MethodCalled("InitPage()", GetType().Name));
            }

            base.InitPage();

            // Checklisten
            this.CreatePageForTabsheet(
                this.InherentRiskTab,
                typeof(InhaerentesRisikoPage),
                this.OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");

            // Only the inherent risk tab above has its own handler. This tab and the four after it
            // share OnSubPageResultChanged. Context ids here are a mix of WpDocumentContextIds
            // constants and string literals.
            this.CreatePageForTabsheet(
                this.SubPageTabOne,
                typeof(InhaerentesRisikoZielePage),
                this.OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);

            this.CreatePageForTabsheet(
                this.SubPageTabTwo,
                typeof(KontrollRisikoPage),
                this.OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);

            this.CreatePageForTabsheet(
                this.SubPageTabThree,
                typeof(FehlerrisikoRisikoPage),
                this.OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);

            // EinzelfallPruefungPage only loads its XAML in its constructor, so everything it
            // shows comes from that markup and its base class.
            this.CreatePageForTabsheet(
                this.SubPageTabFour,
                typeof(EinzelfallPruefungPage),
                this.OnSubPageResultChanged, "Einzelfallpruefung");

            this.CreatePageForTabsheet(
                this.SubPageTabFive,
                typeof(ApDeckblattPage),
                this.OnSubPageResultChanged, "AP_Deckblatt");

            if (logger.IsDebugEnabled)
            {
                logger.Debug(LoggingHelper.MethodFinished("InitPage()", GetType().Name));
            }
        }
    }
}
