using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using log4net;

namespace GarlaLio.Documents.SelbstGeschaffeneSchutzrechte
{
    /// <summary>
    /// Interaktionslogik für PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        /// <summary>
        /// The logger is keyed to the declaring type, so log output for this page carries its full
        /// class name.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public PrueffeldMainPage()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(EtxtConst.StartedConstructor);
            }

            // This must run before InitPage and InitTabControl, because both use the named tab
            // items that the XAML creates.
            this.InitializeComponent();
            // InitPage is called here with the result of IsInhaerentesRisikoPage(). The
            // parameterless override below is a separate method.
            this.InitPage(this.IsInhaerentesRisikoPage());
            // The tab control is set up only after InitPage, once the checklist pages have been
            // attached.
            this.InitTabControl(this.SubPageTabs);
        }

        /// <summary>
        /// Initialisierung der UC-Seite
        /// </summary>
        public override void InitPage()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(EtxtConst.StartedMethod);
            }

            // This passes the page itself to the base class, before any checklist control is set
            // up.
            this.SetDependencyValue(this);

            // Checklisten
            this.SetCheckListControl(
                this.InherentRiskTab,
                typeof(InhaerentesRisikoPage),
                this.OnInhaerentesRisikoResultChanged);

            // All five follow-up tabs share OnSubPageResultChanged. Only the inherent-risk tab has
            // its own result handler.
            this.SetCheckListControl(
                this.SubPageTabOne,
                typeof(InhaerentesRisikoZielePage),
                this.OnSubPageResultChanged);

            this.SetCheckListControl(
                this.SubPageTabTwo,
                typeof(KontrollRisikoPage),
                this.OnSubPageResultChanged);

            this.SetCheckListControl(
                this.SubPageTabThree,
                typeof(FehlerrisikoRisikoPage),
                this.OnSubPageResultChanged);

            this.SetCheckListControl(
                this.SubPageTabFour,
                typeof(EinzelfallPruefungPage),
                this.OnSubPageResultChanged);

            this.SetCheckListControl(
                this.SubPageTabFive,
                typeof(ApDeckblattPage),
                this.OnSubPageResultChanged);

            if (logger.IsDebugEnabled)
            {
                logger.Debug(EtxtConst.FinishedMethod);
            }
        }
    }
}
