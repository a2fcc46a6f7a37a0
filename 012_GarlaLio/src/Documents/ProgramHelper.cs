namespace GarlaLio.Documents
{
    /// <summary>
    /// The tick state KontrollRisikoBasicPage gives a risk option whose text box is already filled.
    /// Nothing sets it, so it keeps its default.
    /// </summary>
    public static class ProgramHelper
    {
        public static bool IsChecked { get; set; }
    }
}
