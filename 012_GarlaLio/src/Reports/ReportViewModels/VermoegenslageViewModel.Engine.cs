// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using System.Collections.Generic;
using System.Linq;
using ReportGenerator.Reports;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    /// <summary>
    /// The asset-position report the view model works on (_report) and its steps. The report, the year, the sums of
    /// rows and the validity flag are written; refreshing, filling and copying the report are rules not part of this
    /// build: they do nothing, so its rows stay empty.
    /// </summary>
    public partial class VermoegenslageViewModel
    {
        private readonly BilanzReport _report = new BilanzReport();

        private BilanzReport report => _report;

        private Jahresabschluss jap => Jahresabschluss;

        private Guid JahresabschlussId => Jahresabschluss.Id;

        private void RefreshReport(bool isSilent)
        {
        }

        private void SetSpecialSilentReportReportItems()
        {
        }

        private void copyToSilentReport()
        {
        }

        private void SetValueIndividual(bool value)
        {
        }

        private void AddToBilanz(WpSoftDatabase db, WpDocument document, WpDocument item, int row, int column, bool isPassiv = false)
        {
        }

        private void SetValue(string text, int row, int column0, int column1, double[] amounts)
        {
        }

        private void SetValue(string text, int row, int column0, int column1, double currentAmount, double previousAmount)
        {
        }

        private double[] GetTotalAmount() => new double[2];

        /// <summary>Sum of the numbers of the rows.</summary>
        private double[] GetSumsAsDouble(List<BilanzReportItem> items) => new double[] { items.Sum(item => item?.Number ?? 0.0) };

        private string CurrentFormatDecimal(double value) => value.ToString("N2");

        private void SetValidForDifferentProperty(bool isValid)
        {
            ReportIsValid = isValid;
        }
    }
}
