using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Printing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using GarlaLio.Accounting.Documents;
using GarlaLio.Accounting.Reports;
using GarlaLio.Accounting.Reports.Excel;
using GarlaLio.Accounting.Reports.Excel.Anlagenspiegel;
using GarlaLio.Accounting.Reports.Excel.Jahresabschluss;
using GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Accounting.Reports.ZugeordneteKonten;
using GarlaLio.Documents;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.WordReports;

namespace GarlaLio
{
	internal partial class MainWindow : Window
	{
		/// <summary>
		/// Logger named after the declaring type, so log output from this window can be filtered by
		/// its full type name.
		/// </summary>
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Both lower- and upper-case spellings are listed because a plain ordinal lookup in this
		/// array would not match mixed case.
		/// </summary>
		private static readonly string[] AllowedTemplateExtensions = new[] { ".dot", ".DOT", ".dotx", ".DOTX", ".xlt", ".XLT", ".xltx", ".XLTX" };
		/// <summary>
		/// Matches names starting with exactly five digits followed by one underscore, for example
		/// "01234_Bericht.dotx"; only the prefix is checked.
		/// </summary>
		private static readonly Regex FileNameRegex = new Regex(@"^[0-9]{5}[_]{1}");
		/// <summary>
		/// One shared converter, so colour strings are parsed without creating a converter per use.
		/// </summary>
		private static readonly System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();

		#region Class members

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
			typeof(BestaetigungsvermerkPage),
			typeof(PruefungHGrG53Page),
			typeof(ZugeordneteKontenMainPage),
			typeof(ZugeordneteKontenEndgueltigMainPage)
		};

		/// <summary>
		/// White for top-level menu items and black for submenu items; the brushes are static and
		/// shared by all windows.
		/// </summary>
		private static readonly System.Windows.Media.SolidColorBrush MenuItemForeground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
		private static readonly System.Windows.Media.SolidColorBrush SubMenuItemForeground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);

		#endregion

		/// <summary>
		/// Pairs a page with the title to print it under; both fields stay public and writable
		/// after construction.
		/// </summary>
		public class MwPrintParam
		{
			public WpBasicPage Page;
			public string Title;

			public MwPrintParam(string title, WpBasicPage page)
			{
				this.Title = title;
				this.Page = page;
			}
		}
	}
}
