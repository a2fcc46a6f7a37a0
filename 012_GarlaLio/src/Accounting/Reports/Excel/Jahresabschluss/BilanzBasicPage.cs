/*
 * Holds shared settings for report pages: public flags for borders, a difference column, hiding
 * the first column and showing years instead of dates, plus a default template key. Its set-up
 * methods have empty bodies, so calling them in any order has no effect.
 */
using log4net;
using ReportGenerator.ReportModels;
using MinoTia;
using MinoTia.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using GarlaLio.Accounting.Reports.Excel.Helpers;
using GarlaLio.Accounting.Reports.Excel.ViewModels;
using GarlaLio.Documents;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.Reports.ExcelReports;
using GarlaLio.Reports.ReportViewModels;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
	public partial class BilanzBasicPage : WpBasicPage
	{
		/// <summary>
		/// Reflection on the static initializer yields this class as the declaring type, so log
		/// entries carry its name.
		/// </summary>
		private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// A public field rather than a constant, so each instance may replace the template key.
		/// </summary>
		public string DefaultTemplate = "BilanzBasicPage";

		public bool HasBorders;
		public bool HasDiffColumn;
		public bool HideFirstColumn;

		/// <see cref="BilanzBasicPage.HasDiffColumn"/>
		private bool _hasDiffColumn = false;

		public bool UseYearInsteadOfDate;

		/// <see cref="BilanzBasicPage.InitOnce(List{Panel}, string)"/>
		private bool _bilanzBasicPageInitialized = false;

		/// <see cref="BilanzBasicPage.FillRowsTyped{T}(T, IReportViewModel)"/>
		private int nextPanelIndex = 0;

		private int? numberOfRowsIfNotReallyGenerated = null;

		/// <summary>
		/// Overrides the base and always answers false, whatever the page holds.
		/// </summary>
		public override bool HasRichtextboxAttachments
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Set-up steps the report pages call (BilanzPage, GuVPage). No file shows what they lay out
		/// beyond the XAML the pages already hold, so they change nothing.
		/// </summary>
		protected void InitComponent() { }

		/// <summary>
		/// The panels and thickness passed in are neither read nor stored.
		/// </summary>
		protected void InitPaper(Panel rowsPanel, Panel paperPanel, double gridLineThickness) { }

		protected void SetDocument() { }

		protected void CreateByWpDocumentVariableDefinitions(bool useYearInsteadOfDate) { }

		protected void ResetRootRows(Panel rowsPanel, string templatesKey) { }
	}
}
