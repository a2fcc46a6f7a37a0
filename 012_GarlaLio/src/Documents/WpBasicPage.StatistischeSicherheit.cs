namespace GarlaLio.Documents
{
    public partial class WpBasicPage
    {
        /// <summary>The statistical certainty a sampling page worked out; no page of this build sets it.</summary>
        public double? StatistischeSicherheit { get; set; }
    }
}
