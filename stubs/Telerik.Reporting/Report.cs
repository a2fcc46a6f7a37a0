// Stands in for Telerik.Reporting (Telerik Reporting): the report items and page settings that Reports/Report_Basic and the print preview use; it holds them and renders nothing.
using System.Collections.ObjectModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public interface IReportDocument
    {
        PageSettings PageSettings { get; }
    }

    public class ReportItemBase
    {
        public string Name { get; set; }

        public bool Visible { get; set; } = true;

        public Collection<ReportItemBase> Items { get; } = new Collection<ReportItemBase>();
    }

    public class ReportItem : ReportItemBase
    {
        public Unit Width { get; set; }

        public PointU Location { get; set; }
    }

    public class TextBox : ReportItem
    {
        public string Value { get; set; }
    }

    public class HtmlTextBox : ReportItem
    {
        public string Value { get; set; }
    }

    public class CheckBox : ReportItem
    {
    }

    public class Report : ReportItemBase, IReportDocument
    {
        public PageSettings PageSettings { get; } = new PageSettings();

        public Unit Width { get; set; }

        public string DocumentName { get; set; }
    }
}
