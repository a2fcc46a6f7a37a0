using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using log4net;
using GarlaLio.Documents;
using ListBox = System.Windows.Controls.ListBox;
using MessageBoxImage = System.Windows.MessageBoxImage;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using DialogResult = System.Windows.Forms.DialogResult;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche {
	public partial class NichtGepruefteTeilbereicheMainPage {

		#region ---------- Fields ----------

		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod()?.DeclaringType);

		#endregion

		#region ---------- Constructors ----------

		public NichtGepruefteTeilbereicheMainPage() {
			if (logger.IsDebugEnabled) logger.Debug("Entering constructor");

			PrintOptions.Orientation = PageOrientation.Landscape;

			InitializeComponent();

			GetSubPages();

			SubPagesContainer = SubPagesTabControl;

			if (logger.IsDebugEnabled) logger.Debug("Leaving constructor");
		}

		/// <summary>
		/// Perform actions to initialize the page:
		/// Get data and display it.
		/// </summary>
		public override void InitPage() {
			if (logger.IsDebugEnabled) logger.Debug("Entering InitPage method");

			base.InitPage();

			// The relevance page is wired to OnRelevanzResultChanged so the main page hears about
			// its result changes; the audit-step page is given no such handler.
			CreatePageForTabsheet(RelevanzTabItem, typeof(RelevanzTeilbereichPage), OnRelevanzResultChanged);

			// Selecting the relevance tab before the audit-step page is set up makes it the tab
			// shown first.
			RelevanzTabItem.IsSelected = true;

			CreatePageForTabsheet(SecondaryTabItem, typeof(PruefungshandlungenRelevanteTeilbereichePage));

			if (logger.IsDebugEnabled) logger.Debug("Leaving InitPage method");
		}

		/// <summary>
		/// SelectionChanged is a routed event, so selection changes inside child controls can
		/// bubble up to here too; only changes of this tab control itself are handled.
		/// </summary>
		private void tcSubPagesContainer_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			if (!Equals(SubPagesTabControl, e.OriginalSource)) {
				return;
			}

			// Only the audit-step page is reloaded on a tab switch, so it picks up relevance
			// changes made on the other tab.
			var currentPage = GetActivePage() as PruefungshandlungenRelevanteTeilbereichePage;
			if (currentPage != null) {
				currentPage.RefreshSelection();
			}
		}

		#endregion

	}
}
