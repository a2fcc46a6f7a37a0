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
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
	public partial class BilanzBasicPage
	{
		#region InitOnce

		#region Abschluss/Jahresabschluss (typisiert)
		/// <summary>
		/// Hier wird Jahresabschluss auf den jeweiligen Seiten geschrieben
		/// </summary>
		public void InitOnceTyped<T>(List<Panel> panels, string reportName, List<T> tableList) where T : BasicExcelTable, new()
		{
			if (_bilanzBasicPageInitialized)
			{
				return;
			}
			_bilanzBasicPageInitialized = true;

			var viewModel = (ReportFactory.CreateReport(reportName) as ExcelReportBase)?.ReportViewModel;
			if (viewModel == null)
				return;

			var index = 0;
			while (index < panels.Count)
			{
				var panel = panels[index];

                // Each panel gets a fresh table of the given type. Its rows depend on how far
                // nextPanelIndex has moved.
                var bTable = new T();
                FillRowsTyped(bTable, viewModel);

				#region Filler Line
				if (index == panels.Count - 1)
				{
					if (nextPanelIndex < viewModel.Report.ReportItems.Count)
					{
                        FillRowsTyped(bTable, viewModel);

                        tableList.Add(bTable);
					}
				}
				#endregion

				tableList.Add(bTable);
				// A template key that no resource dictionary holds gives no group box, and the panel stays empty.
				var template = CreateGenericTemplate(DefaultTemplate, bTable as BrimeZoGridViewModel);
				if (template != null)
				{
					panel.Children.Add(template);
				}

				index += 1;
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

		#endregion

		#region Generate

		protected string SetReportTitle(IReportViewModel reportViewModel)
		{
			if (!string.IsNullOrEmpty(reportViewModel.Report.Title))
            {
                var titleBuilder = new StringBuilder();
                titleBuilder.Append(reportViewModel.Report.Title);
				if (!string.IsNullOrEmpty(reportViewModel.Report.Subtitle))
				{
					titleBuilder.Append(ExcelConstants.SubtitleSeparator);
					titleBuilder.Append(reportViewModel.Report.Subtitle);
				}
				// For income statement view models, the company name and the business-year period
				// are appended. The period text is used when no period range exists.
				if (reportViewModel is GuVViewModel)
				{
					if (WpSingleton.Instance.CurrentJahresabschluss.SplittedStichtag != null)
					{
						titleBuilder.Append(ExcelConstants.TitleSeparator);
						titleBuilder.Append(WpSingleton.Instance.CurrentMandant.MandantName);
						titleBuilder.Append(ExcelConstants.TitleSeparator);
						titleBuilder.Append(ExcelConstants.PeriodPrefix);
						if (WpSingleton.Instance.CurrentJahresabschluss.IsRumpfGjCurrent)
						{
							titleBuilder.Append(ExcelConstants.Rumpfgeschaeftsjahr);
						}
						else
						{
							titleBuilder.Append(ExcelConstants.Geschaeftsjahr);
						}

						// Zeitraum[0] is taken as the start and Zeitraum[1] as the end, both
						// written in German day.month.year form.
						var startDate = WpSingleton.Instance.CurrentJahresabschluss.SplittedStichtag[0].ToString("dd.MM.yyyy", General.DeCultureInfo);
						titleBuilder.Append(ExcelConstants.PeriodFrom).Append(startDate);

                        var endDate = WpSingleton.Instance.CurrentJahresabschluss.SplittedStichtag[1].ToString("dd.MM.yyyy", General.DeCultureInfo);
						titleBuilder.Append(ExcelConstants.PeriodTo).Append(endDate);
					}
					else
					{
						titleBuilder.Append(reportViewModel.Report.Jahr);
					}
				}
				else if (reportViewModel != null)
				{
					titleBuilder.Append(ExcelConstants.TitleSeparator);
					titleBuilder.Append(WpSingleton.Instance.CurrentMandant.MandantName);

					if (reportViewModel is SummaryReportViewModel)
					{
						if (WpSettingsManager.Instance.GetSetting("TitleSuffix", "False").GetBoolValue() == true)
						{
							// The suffix is appended only if the title does not already end with
							// the marker, so it is never added twice.
							if (!titleBuilder.ToString().Trim().EndsWith(ExcelConstants.TitleSuffixMarker))
							{
								titleBuilder.Append(ExcelConstants.TitleSuffix);
							}
						}
					}
				}
				else
				{
					var wpDocument = WpSingleton.Instance.CurrentMandant;
					var companyName = wpDocument == null ? "" : wpDocument.MandantName;
					if (!string.IsNullOrEmpty(companyName))
					{
						titleBuilder.Append(ExcelConstants.TitleSeparator);
						titleBuilder.Append(WpSingleton.Instance.CurrentMandant.MandantName);
					}
				}
				return titleBuilder.ToString();
			}
			else
			{
				return null;
			}
		}

		private void FillRowsTyped<T>(T bilanzTable, IReportViewModel reportViewModel) where T : BasicExcelTable, new()
		{
			var reportItems = reportViewModel.Report.ReportItems;

			// Header rows are added only while nothing has been consumed yet, which means only the
			// first table filled gets them.
			if (nextPanelIndex == 0)
			{
				foreach (var headerRow in bilanzTable.HeaderRows)
				{
					bilanzTable.Rows.Add(headerRow);
				}
			}

			if (nextPanelIndex < reportItems.Count)
			{
				var index = nextPanelIndex;
				while (index < reportItems.Count)
				{
					var hasChildren = false;
					var reportItem = reportItems[index];
					// An item has children when the next item sits at a deeper level. The last
					// item never has children.
					if (index < reportItems.Count - 1)
						hasChildren = reportItem.Level < reportItems[index + 1].Level;

					bilanzTable.AddExcelRow(reportItem, hasChildren, index == reportItems.Count - 1);
					index += 1;
				}
				// This loop consumes every remaining item, so nextPanelIndex ends at Count. Any
				// later call then takes the error branch below.
				nextPanelIndex = index;
			}
			else
			{
				Logger.Error("BilanzBasicPage.FillRowsTyped: Not all Panels are filled. Something's wrong, but what? From here in code I cannot tell. See also the log for other Errors (if any)!");
			}

			// Footer rows are added once the items are used up. Each later call that still meets
			// this condition adds them again.
			if (nextPanelIndex >= reportItems.Count - 1)
			{
				foreach (var footerRow in bilanzTable.FooterRows)
				{
					bilanzTable.Rows.Add(footerRow);
				}
			}
		}
		#endregion

		#region Generic Template
		public SynGroupBox CreateGenericTemplate(string templateName, BrimeZoGridViewModel excelVm)
		{
			var gb = this.CreateTemplate<SynGroupBox>(templateName);

			if (HideFirstColumn)
			{
				var brimeZoGrid = UIHelper.FindLogicalChildren<BrimeZoGrid>(gb).FirstOrDefault(x => x.GetCorporateIdentityTypeName() == UIObjectConstants.ExcelGrid);
				if (brimeZoGrid == null)
					return null;

				// The width binding is cleared first, so the bound value does not replace the zero
				// width set below.
				BindingOperations.ClearBinding(brimeZoGrid.Columns[1], DataGridColumn.WidthProperty);
				brimeZoGrid.Columns[1].MinWidth = 0d;
				brimeZoGrid.Columns[1].MaxWidth = 0d;
				brimeZoGrid.Columns[1].Width = new DataGridLength(0d);

				foreach (var row in excelVm.Rows.OfType<BaseEditableRow>())
				{
					// The cell in column 1 is cleared in every balance row, so hidden values are
					// not kept in the data behind the collapsed column.
					row.SetCell(1, null);
				}
			}

			// The view model is attached after any column changes, in the returned group box.
			gb.UpdateTemplateControl(UIObjectConstants.ExcelGrid, excelVm);
			return gb;
		}
		#endregion

		/// <summary>
		/// The summary statements the title suffix is meant for. No view model of this build is one,
		/// so SetReportTitle adds no suffix.
		/// </summary>
		private abstract class SummaryReportViewModel
		{
		}
	}
}
