namespace GarlaLio.Documents
{
    public partial class KMUKriterienPage
    {
        // Answers the KMU main page reads when it saves (employee count criterion, turnover
        // limit exceeded, turnover limit chosen). The page has no boxes for them and nothing in
        // this build sets them, so they keep their defaults.
        public bool AnzahlBeschaeftigte { get; set; }

        public bool IoJahresumsatzUeberschritten { get; set; }

        public bool UmsatzlimiteIsSelected { get; set; }
    }
}
