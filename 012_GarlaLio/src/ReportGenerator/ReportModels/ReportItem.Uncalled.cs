using GarlaLio.Models.Entities;

namespace ReportGenerator.ReportModels
{
    // Kept out of the build: nothing calls these members; they need BerechneBilanzHelper_gpt, which exists nowhere.
    public partial class ReportItem
    {
        /// <summary>
        /// rounded (eventuell gerundete) Werte ermitteln
        /// </summary>
        private double DisplayValue(double? value)
        {
            // A null value is passed through unchanged, so how null is treated and how rounding
            // works depend on the helper and the document's settings.
            return BerechneBilanzHelper_gpt.GetGerundeteBilanzSumme(value, WpDocument);
        }

        /// <summary>
        /// rounded (eventuell gerundete) Werte ermitteln
        /// </summary>
        public double DisplayValueCurrentYear()
        {
            return DisplayValue(CurrentYearValue);
        }

        /// <summary>
        /// rounded (eventuell gerundete) Werte ermitteln
        /// </summary>
        public double DisplayValuePreviousYear()
        {
            return DisplayValue(PreviousYearValue);
        }

    }
}
