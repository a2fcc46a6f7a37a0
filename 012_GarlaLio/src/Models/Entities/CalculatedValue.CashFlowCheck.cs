namespace GarlaLio.Models.Entities
{
    public partial class CalculatedValue
    {
        /// <summary>Read by the cash-flow validation (FinanzlageViewModel); no column holds it and nothing sets it.</summary>
        [LinqToDB.Mapping.NotColumn] public double KumulierteJahreswerteLastIndex { get; set; }
    }
}
