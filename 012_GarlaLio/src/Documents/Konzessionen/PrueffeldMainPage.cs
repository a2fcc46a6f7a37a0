using System.Windows;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.Konzessionen
{
    /// <summary>
    /// Interaction logic for PrueffeldMainPage.xaml
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public PrueffeldMainPage() 
        {
			if (logger.IsDebugEnabled) { logger.Debug(@"PrueffeldMainPage()"); }

			InitializeComponent();
            SetWorkflowSignature(true);
			DisableAllInputElements(PageTabControl);
        }

        public override void InitPage()
        {
			if (logger.IsDebugEnabled) { logger.Debug(@"InitPage()"); }

			InitPageElements();

            RegisterRoutedEvent(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            RegisterRoutedEvent(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            RegisterRoutedEvent(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            RegisterRoutedEvent(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            RegisterRoutedEvent(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            RegisterRoutedEvent(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);

			if (logger.IsDebugEnabled) { logger.Debug(@"InitPage() done"); }
		}
    }
}
