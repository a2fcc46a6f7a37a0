using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using log4net;
using LinqToDB;
using LinqToDB.Common;
using LinqToDB.Data;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents {
	public partial class GroessenKlassePage : WpBasicPage {
		private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!);

		/// <summary>
		/// Doubles are compared within this margin instead of with ==. For example, 0.1 + 0.2 and
		/// 0.3 count as equal because they differ by about 4e-17.
		/// </summary>
		private const double Tolerance = 0.001;
		/// <summary>
		/// Up to two decimals, trailing zeros dropped, and at least one integer digit. For example,
		/// 12.5 becomes "12.5", 3 becomes "3" and 0.456 becomes "0.46".
		/// </summary>
		private static readonly string DecimalStringFormatDouble = "####0.##";
		/// <summary>
		/// Whole-number display with no decimals, so 7.6 is shown rounded as "8".
		/// </summary>
		private static readonly string DecimalStringFormatInt = "####0";
		/// <summary>
		/// Holds the text each TextBox had before editing, keyed by the box itself. A box can have
		/// only one stored value.
		/// </summary>
		private readonly Dictionary<TextBox, string> originalValues = new();
		private StringBuilder logBuffer = new();
		private int repeatCount;
		private bool eOverwriteTextbox;
		private string currentValue = string.Empty;
		/// <summary>
		/// These lists start empty and must be filled before any code iterates them to find the
		/// chosen height or width.
		/// </summary>
		private readonly List<SynRadioCheckBox> HeightCheckBoxes = new();
		private readonly List<SynRadioCheckBox> WidthCheckBoxes = new();

		/// <summary>
		/// Rate tables are keyed by size class. Each table lists Untergrenze, Kleinst, Klein and Mittelgross, so an
		/// indexer lookup for any other GroessenKlasse value throws KeyNotFoundException. A new
		/// class must be added to all six tables.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> ExtendedRates = new() {
			{ GroessenKlasse.Untergrenze, 5.1 },
			{ GroessenKlasse.Klein, 7.1 },
			{ GroessenKlasse.Kleinst, 4.8 },
			{ GroessenKlasse.Mittelgross, 8.7 },
		};

		/// <summary>
		/// For every class, the secondary extended rate is at least the extended rate. For example,
		/// Klein is 9.1 against 7.1.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> SecondaryExtendedRates = new() {
			{ GroessenKlasse.Untergrenze, 5.3 },
			{ GroessenKlasse.Klein, 9.1 },
			{ GroessenKlasse.Kleinst, 5.7 },
			{ GroessenKlasse.Mittelgross, 11.7 },
		};

		private readonly Dictionary<GroessenKlasse, double> TertiaryExtendedRates = new() {
			{ GroessenKlasse.Untergrenze, 1.0 },
			{ GroessenKlasse.Klein, 1.4 },
			{ GroessenKlasse.Kleinst, 1.2 },
			{ GroessenKlasse.Mittelgross, 1.5 },
		};

		/// <summary>
		/// The base rates rise in the order Untergrenze, Kleinst, Klein, Mittelgross. The extended and tertiary
		/// tables follow the same order.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> BaseRates = new() {
			{ GroessenKlasse.Untergrenze, 1.8 },
			{ GroessenKlasse.Klein, 2.5 },
			{ GroessenKlasse.Kleinst, 2.1 },
			{ GroessenKlasse.Mittelgross, 2.8 },
		};

		private readonly Dictionary<GroessenKlasse, double> SecondaryBaseRates = new() {
			{ GroessenKlasse.Untergrenze, 2.4 },
			{ GroessenKlasse.Klein, 3.6 },
			{ GroessenKlasse.Kleinst, 2.7 },
			{ GroessenKlasse.Mittelgross, 4.0 },
		};

		/// <summary>
		/// The tertiary base rates are the smallest values in each class, for example 0.5 for
		/// Klein against 2.5 base.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> TertiaryBaseRates = new() {
			{ GroessenKlasse.Untergrenze, 0.3 },
			{ GroessenKlasse.Klein, 0.5 },
			{ GroessenKlasse.Kleinst, 0.4 },
			{ GroessenKlasse.Mittelgross, 0.6 },
		};

		public GroessenKlassePage() {
			InitializeComponent();
		}

		/// <summary>
		/// The attachment box shows only when HasAnlage is exactly 1. Zero, or any other value,
		/// hides it.
		/// </summary>
		protected override bool HasAttachmentBox => HasAnlage == 1;

		/// <summary>Attachment flag of the page; nothing sets it, so the box stays hidden.</summary>
		private int HasAnlage { get; set; }

		public override bool CanPageBeOpened() {
			// Opening is refused when no server-side time can be read. The message tells the user
			// the configured time zone does not match the server settings, so a missing value is
			// treated as a mismatch rather than a network fault.
			if (!SynSecureLicenseCheck.GetServerSideDateTime().HasValue) {
				var messageBoxResult = SynMessageBox.Show("Die eingestellte Zeitzone stimmt nicht mit den Servereinstellungen überein." +
					                                          Environment.NewLine + "Das Dokument kann nicht geöffnet werden.", "Fehler", MessageBoxButton.OK, MinoTia.SynMessageBoxIcons.Error);
				// The message box result is ignored. OK is the only button, so the page stays
				// closed whatever the user clicks.
				return false;
			}

			// The base page's check runs only after the time check passes. A page with a failed
			// clock check never reaches it.
			return base.CanPageBeOpened();
		}


		/// <summary>
		/// Replaces the whole content of the label with one Run. Clearing first stops repeated
		/// calls from appending text next to the old value. textFormat must contain a {0}
		/// placeholder. Otherwise the value is silently dropped, and a malformed format throws
		/// FormatException.
		/// </summary>
		private void FillTextBlock(TextBlock lblSum, string textFormat, double value) {
			lblSum.Inlines.Clear();
			lblSum.Inlines.Add(new Run(string.Format(textFormat, value)));
		}


	}
}
