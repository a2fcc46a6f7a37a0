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
	public partial class BilanzBasicPage
	{
		/// <summary>
		/// Prüft ob die Seite überhaupt geöffnet werden darf, bei Vorschau oder nicht generierter Bilanz soll das aber nicht erfolgen
		/// </summary>
		public bool CanPageBeOpenedIfBalanceGenerated()
		{
			// The question is shown, but the answer is not read. The method returns false either
			// way.
			if (!CompanySystem.Current.IsBalanceGenerated)
			{
				SynMessageBox.Show("Der Abschluss wird gerade in der Vorschau angezeigt.\n\nMit 'Yes' wird der Abschluss in der Vorschau gelassen und die Seite wird nicht angezeigt.\nMit 'No' wird der gerade verarbeitete Abschluss in der Vorschau verworfen. Die Seite wird angezeigt.", CaptionConstants.Warning, SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
				return false;
			}

			return CanPageBeOpened();
		}

		#region Abschluss/Jahresabschluss
		/// <summary>
		/// Hier wird Jahresabschluss auf den jeweiligen Seiten geschrieben
		/// </summary>
		public void InitOnce(Panel rowsPanel, string reportName)
		{
			var panels = new List<Panel>();
			panels.Add(rowsPanel);
			InitOnce(panels, reportName);
		}

		/// <summary>
		/// Hier wird Jahresabschluss auf den jeweiligen Seiten geschrieben
		/// </summary>
		public void InitOnce(Panel rowsPanel1, Panel rowsPanel2, string reportName)
		{
			var panels = new List<Panel>();
			panels.Add(rowsPanel1);
			panels.Add(rowsPanel2);
			InitOnce(panels, reportName);
		}

		/// <summary>
		/// Hier wird Jahresabschluss auf den jeweiligen Seiten geschrieben
		/// </summary>
		public void InitOnce(List<Panel> panels, string reportName)
		{
			// The flag is set before the report lookup, so a later call never retries, even when
			// this call returns early because no view model was found.
			if (_bilanzBasicPageInitialized)
			{
				return;
			}
			_bilanzBasicPageInitialized = true;

			var previewExcelReport = !IsGenerated;

			// In preview mode (page not generated) the report is looked up as a preview report.
			var viewModel = (LookupBook.GetExcelReportByName(reportName, previewExcelReport) as ExcelReportBase)?.ViewModel;
			if (viewModel == null)
				return;

			#region Check Columns

			// The difference column needs both this page option and the stored setting. A missing
			// setting key or a null value leaves it off.
			if (HasDiffColumn)
			{
				if (SettingsHelper.GetSettings().ContainsKey(SettingKeys.ShowDiffColumn, null))
				{
					_hasDiffColumn = SettingsHelper.GetSettings().GetValue(SettingKeys.ShowDiffColumn, null).ToNullableBool().GetValueOrDefault();
				}
			}
			#endregion

			for (var index = 0; index < panels.Count; index++)
			{
				var panel = panels[index];

				// Every panel gets its own six-column table. FillRows continues from
				// nextPanelIndex, so each panel picks up where the previous one stopped.
				var bTable = new BilanzTable(6);
				bTable.ShowDiffColumn = _hasDiffColumn;
				bTable.RowStyle = TryFindResource(ExcelConstants.BilanzRowStyleKey) as Style;
				bTable.Background = TryFindResource(ExcelConstants.BilanzBackgroundKey) as Brush;
				FillRows(bTable, viewModel);

				#region Filler Line
				// Only the last panel catches leftover items. A filler row separates them, then
				// every remaining item is appended to that same table.
				if (index == panels.Count - 1)
				{
					if (nextPanelIndex < viewModel.Report.ReportItems.Count)
					{
						if (HasBorders)
						{
							bTable.AddExcelRow(0, "", "", null, null, null, null, BilanzRowType.SummaryLineBorder);
						}
						else
						{
							bTable.AddExcelRow(0, "", "", null, null, null, null, BilanzRowType.SummaryLineNoBorder);
						}
						FillRows(bTable, viewModel);
					}
				}
				#endregion

				// The panel always gets a group box, even when the table is empty because earlier
				// panels consumed all items.
				panel.Children.Add(CreateGenericTemplate(DefaultTemplate, bTable));
			}

			// setze den Titel, falls ein vordefiniertes Control mit dem Binding existiert
			var control = UIHelper.FindLogicalChildren<TextBlock>(this)
				.FirstOrDefault(tb => ControlHelper.GetCorporateIdentityTypeName(tb) == UIObjectConstants.ReportTitelType);
			if (control != null)
			{
				string title = SetReportTitle(viewModel);

				if (title != null)
				{
					control.Text = title;
				}
			}
		}
		#endregion

		/// <summary>
		/// The column heading shows either the business year or the report's key date, depending on
		/// UseYearInsteadOfDate.
		/// </summary>
		private string BilanzStichtagYear(IReportViewModel bilanzViewModel)
		{
			if (UseYearInsteadOfDate)
			{
                return CompanySystem.Current.Abschluss.GetGeschaeftsjahr(false);
			}
			else {
				var date = bilanzViewModel.Report.Stichtag;
                return date.ToString(ExcelConstants.DateFormat);
			}
		}

		private string BilanzVersion(IReportViewModel bilanzViewModel)
		{
			// The general version is the fallback. Income-type view models take version 1, and
			// balance-type view models take version 2.
			var version = CompanySystem.Current.Abschluss.BilanzVersion;
			if (bilanzViewModel != null)
			{
				if (bilanzViewModel is ErtragslageViewModel || bilanzViewModel is GuVViewModel)
				{
					version = CompanySystem.Current.Abschluss.GetBilanzVersion(1);
				}
				else if (bilanzViewModel is BilanzViewModel || bilanzViewModel is VermoegenslageViewModel)
				{
					version = CompanySystem.Current.Abschluss.GetBilanzVersion(2);
				}
			}
            return version;
		}

		private void AddBilanzStichtagSummaryLine(string columnHeader1, BilanzTable bTable, IReportViewModel bilanzViewModel)
		{
			// Vordefinierte Titelzeile mit Bezeichnung der Spalten (ohne Zeilennummer)
			bTable.AddExcelRow(0, "", columnHeader1, null, BilanzStichtagYear(bilanzViewModel), BilanzVersion(bilanzViewModel), null, BilanzRowType.SummaryLineBorder);

			// The extra hint row appears only when the current or the prior year is a short
			// business year. Each year gets its own hint column.
			if (CompanySystem.Current.Abschluss.IsVorjahrRumpfgeschaeftsjahr || CompanySystem.Current.Abschluss.IsRumpfgeschaeftsjahr)
			{
				string columnHeader2 = "";
				string columnHeader4 = CompanySystem.Current.Abschluss.IsRumpfgeschaeftsjahr ? ExcelConstants.RumpfgeschaeftsjahrHint : "";
				string columnHeader5 = CompanySystem.Current.Abschluss.IsVorjahrRumpfgeschaeftsjahr ? ExcelConstants.RumpfgeschaeftsjahrHint : "";
                string columnHeader6 = ExcelConstants.DiffColumnHeader;

                bTable.AddExcelRow(0, "", "", columnHeader2, columnHeader4, columnHeader5, columnHeader6, BilanzRowType.SummaryLineBorder);
			}

			// The currency row repeats the company currency in the three amount columns.
			bTable.AddExcelRow(0, "", "", CompanySystem.Current.Currency, CompanySystem.Current.Currency, CompanySystem.Current.Currency, ExcelConstants.DiffColumnHeader, BilanzRowType.SummaryLineBorder);

			// Leere, Vordefinierte Titelzeile nach der Titelzeile für eine Abgrenzung \ Abschluss
			bTable.AddExcelRow(0, "", "", null, null, null, null, BilanzRowType.SummaryLineBorder);

		}

		private BilanzRowType UpdateRowType(BilanzRowType bRowType)
		{
			if (_hasDiffColumn)
			{
				// The extra number format is OR-ed onto the existing flags, so the original row
				// type bits are kept.
				bRowType |= BilanzRowType.UseAdditionalNumberFormat;
			}
			return bRowType;
		}

		protected virtual void AddExcelRow(IReportViewModel reportViewModel, BilanzTable table, ExcelRow excelRow)
		{
			table.AddExcelRow(excelRow.VisualLevel, excelRow.numbering, excelRow.name, excelRow.sum1, excelRow.sum2, excelRow.sum3, excelRow.sum4, excelRow.rowType);
		}

	}
}
