namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Page and position titles that the migrations write into the default documents and folders.
    /// </summary>
    public static class Texts
    {
        public const string Bestaetigungsvermerk = "Bestätigungsvermerk";
        public const string BordereauEN_Investitionszuschuesse_Header = "Investitionszuschüsse";
        public const string GewinnUndVerlustrechnung = "Gewinn- und Verlustrechnung";
        public const string KommunikationMitDemAufsichtsorgan = "Kommunikation mit dem Aufsichtsorgan";
        public const string davonMitEinerRestlaufzeit = "davon mit einer Restlaufzeit von mehr als einem Jahr";
    }
}
