/*
 * Builds the page's XAML content, then prepares its paper on the items panel with the configured
 * grid line width before setting the document.
 */
using ReportGenerator.ReportModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Reports.ReportViewModels;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
	/// <summary>
	/// Interaction logic for BilanzPage.xaml
	/// </summary>
	public partial class BilanzPage : CustomizableReport
	{
		public override void InitPage ()
		{
			InitializeComponent();

			// InitializeComponent is what assigns itemsPanel, so this must follow it; the same
			// panel is passed as both panel arguments.
			this.InitPaper(itemsPanel, itemsPanel, GarlaLio.Properties.Settings.Default.StandardGridLineThicknessInPx);
			SetDocument();
		}
	}
}
