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
		/// Rate tables are keyed by size class. Each table lists Hsprt, Standard, Duo and Xl, so an
		/// indexer lookup for any other GroessenKlasse value throws KeyNotFoundException. A new
		/// class must be added to all six tables.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> ExtendedRates = new() {
			{ GroessenKlasse.Hsprt, 5.1 },
			{ GroessenKlasse.Standard, 7.1 },
			{ GroessenKlasse.Duo, 4.8 },
			{ GroessenKlasse.Xl, 8.7 },
		};

		/// <summary>
		/// For every class, the secondary extended rate is at least the extended rate. For example,
		/// Standard is 9.1 against 7.1.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> SecondaryExtendedRates = new() {
			{ GroessenKlasse.Hsprt, 5.3 },
			{ GroessenKlasse.Standard, 9.1 },
			{ GroessenKlasse.Duo, 5.7 },
			{ GroessenKlasse.Xl, 11.7 },
		};

		private readonly Dictionary<GroessenKlasse, double> TertiaryExtendedRates = new() {
			{ GroessenKlasse.Hsprt, 1.0 },
			{ GroessenKlasse.Standard, 1.4 },
			{ GroessenKlasse.Duo, 1.2 },
			{ GroessenKlasse.Xl, 1.5 },
		};

		/// <summary>
		/// The base rates rise in the order Hsprt, Duo, Standard, Xl. The extended and tertiary
		/// tables follow the same order.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> BaseRates = new() {
			{ GroessenKlasse.Hsprt, 1.8 },
			{ GroessenKlasse.Standard, 2.5 },
			{ GroessenKlasse.Duo, 2.1 },
			{ GroessenKlasse.Xl, 2.8 },
		};

		private readonly Dictionary<GroessenKlasse, double> SecondaryBaseRates = new() {
			{ GroessenKlasse.Hsprt, 2.4 },
			{ GroessenKlasse.Standard, 3.6 },
			{ GroessenKlasse.Duo, 2.7 },
			{ GroessenKlasse.Xl, 4.0 },
		};

		/// <summary>
		/// The tertiary base rates are the smallest values in each class, for example 0.5 for
		/// Standard against 2.5 base.
		/// </summary>
		private readonly Dictionary<GroessenKlasse, double> TertiaryBaseRates = new() {
			{ GroessenKlasse.Hsprt, 0.3 },
			{ GroessenKlasse.Standard, 0.5 },
			{ GroessenKlasse.Duo, 0.4 },
			{ GroessenKlasse.Xl, 0.6 },
		};

		public GroessenKlassePage() {
			InitializeComponent();
		}

		/// <summary>
		/// The attachment box shows only when HasAnlage is exactly 1. Zero, or any other value,
		/// hides it.
		/// </summary>
		protected override bool HasAttachmentBox => HasAnlage == 1;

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

			// Page validation runs only after the time check passes. A page with a failed clock
			// check is never validated.
			return ValidatePage();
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
