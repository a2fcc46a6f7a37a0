// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using System.Collections.Generic;
using System.Windows;
using GarlaLio.Models.Entities;

namespace ReportGenerator.Reports
{
    /// <summary>
    /// The asset-position report VermoegenslageViewModel works on (its _report): rows of the balance sheet with text,
    /// default-document id, part and numbers. Nothing in this build fills it, so its rows stay empty.
    /// </summary>
    public class BilanzReport
    {
        public List<BilanzReportItem> BilanzReportItems { get; set; } = new List<BilanzReportItem>();

        /// <summary>The rows of the report.</summary>
        public List<BilanzReportItem> Items => BilanzReportItems;

        public bool IsSilent { get; set; }

        public PartEnum Part { get; set; }

        public ReportCategoryCompleteEnum ReportCategoryId { get; set; }

        public int PageNumber { get; set; }
    }

    /// <summary>A row of a <see cref="BilanzReport"/>.</summary>
    public class BilanzReportItem
    {
        public string Text { get; set; }

        public Guid? GuidId { get; set; }

        public PartEnum Part { get; set; }

        public double? Number { get; set; }

        public double? NumberEW { get; set; }

        public WpDocument WpDocument { get; set; }
    }

    public enum PartEnum
    {
        Zero,
        Three
    }

    public enum ReportCategoryCompleteEnum
    {
        VermoegenslageAktiv,
        VermoegenslagePassiv
    }

    public enum Column
    {
        I
    }

    public enum AktivColspan
    {
        VermoegenslageAktivFirst,
        VermoegenslagePassivFirst
    }

    public static class DefaultReport
    {
        public const string ErrorMessageAktiva = "";

        public const string ErrorMessageCheckHeader = "";

        /// <summary>Amounts in TEUR are thousands of euros.</summary>
        public const int TEUR_Diviisor = 1000;
    }

    public static class GlobalSettings
    {
        /// <summary>The program's main window, owner of the report's message boxes.</summary>
        public static Window MainWindowHandler => Application.Current?.MainWindow;
    }

    public static class ConfigurationManager
    {
        /// <summary>The connection string of the program's database.</summary>
        public static string WpConnection => GarlaLio.WpSingleton.Instance.DbContext.ConnectionString;
    }

    public static class WpBaseForm
    {
        /// <summary>Key of the "amounts in TEUR" option in Jahresabschluss.TaxData.</summary>
        public const string OPTION_TEUR = nameof(OPTION_TEUR);
    }
}
