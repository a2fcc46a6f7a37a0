namespace GarlaLio.Documents
{
    /// <summary>
    /// Counting and comparison values of the control-risk rating (KontrollRisikoBasicPage). Nothing
    /// shows their values, so each keeps its default.
    /// </summary>
    public static class Validator
    {
        public static bool PruefJahrMin2018 { get; set; }
        public static double IsChecked { get; set; }
        public static double SumDefault { get; set; }
        public static double ValueDefault { get; set; }
        public static double SumValue { get; set; }
        public static int HundertPercentDefault { get; set; }
    }
}
