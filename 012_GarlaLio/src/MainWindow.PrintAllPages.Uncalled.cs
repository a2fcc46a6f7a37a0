// Members of MainWindow that nothing calls (no code or XAML reads PrintAllPagesEnabled); they compile (the 15
// accounting report page types they name are in the build); moved verbatim from MainWindow.StartAndMenus.xaml.cs together with
// the using lines only they need.
using System.Collections.Generic;
using GarlaLio.Accounting.Documents;
using GarlaLio.Accounting.Reports;
using GarlaLio.Accounting.Reports.Excel;
using GarlaLio.Accounting.Reports.Excel.Anlagenspiegel;
using GarlaLio.Accounting.Reports.Excel.Jahresabschluss;
using GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Accounting.Reports.ZugeordneteKonten;
using Type = System.Type;

namespace GarlaLio
{
	internal partial class MainWindow
	{
		/// <summary>
		/// Page types listed here are the ones offered for full printing; a page whose exact type
		/// is missing here is not included, so new report pages must be added explicitly.
		/// </summary>
		public static readonly List<Type> PrintAllPagesEnabled = new List<Type>()
		{
			typeof(GrundsatzfragenAllgemeingueltigPage),
			typeof(MusterberichtMainPage),
			typeof(BilanzPage),
			typeof(GuVPage),
			typeof(ErtragslagePage),
			typeof(FinanzlagePage),
			typeof(VermoegenslagePage),
			typeof(AnlagenspiegelPage),
			typeof(ErlaeuterungsteilBilanzAktivaPage),
			typeof(ErlaeuterungsteilBilanzGuVPage),
			typeof(ErlaeuterungsteilBilanzPassivaPage),
			typeof(WiedergabeBestaetigungsvermerkPage),
			typeof(PruefungHGrG53Page),
			typeof(ZugeordneteKontenMainPage),
			typeof(ZugeordneteKontenEndgueltigMainPage)
		};
	}
}
