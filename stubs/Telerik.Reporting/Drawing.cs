// Stands in for Telerik.Reporting.Drawing (Telerik Reporting): the page settings, lengths and points of a report.
namespace Telerik.Reporting.Drawing
{
    public class PageSettings
    {
        public bool Landscape { get; set; }
    }

    public struct Unit
    {
        private readonly double value;

        private Unit(double value)
        {
            this.value = value;
        }

        public Unit Multiply(double factor)
        {
            return new Unit(value * factor);
        }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; }

        public Unit Y { get; }
    }
}
