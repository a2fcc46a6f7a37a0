using System.Globalization;

namespace ReportGenerator.ReportModels
{
    /// <summary>
    /// Positions of the statement tree with a fixed meaning (the number is the position).
    /// </summary>
    public enum NativeValue
    {
        PosTree_9001_AlteSumme = 9001
    }

    /// <summary>
    /// Text form of a position number, as ReportItem compares it with a NativeValue.
    /// </summary>
    public static class PositionTree
    {
        public static string EncodePositionRaw(int position)
        {
            return position.ToString(CultureInfo.InvariantCulture);
        }
    }
}
