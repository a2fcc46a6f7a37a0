namespace GarlaLio.Documents
{
    public partial class KMUKomplexitaetMainPage : WpBasicPage
    {
        /// <summary>Whether the page's values go into the template only by hand; nothing in this build reads it.</summary>
        private bool SaveInTemplateManually { get; set; }

        /// <summary>The statement settings the page keeps its KMU answers under.</summary>
        private static class Constants
        {
            public static class WpSettingsManager
            {
                public const string AnzahlBeschaeftigte = "ANZAHL_BESCHAEFTIGTE";
                public const string MaximalerJahresumsatz = "MAXIMALER_JAHRESUMSATZ";
            }
        }

        /// <summary>The documents' Mapping values: 1 marks a group (Konzern) document, as GroessenKlassePage reads it.</summary>
        private static class MappingType
        {
            public const int Konzern = 1;
        }

        /// <summary>
        /// The tabs' states feed the page's finished and approved flags: they are read again.
        /// </summary>
        private void CheckForUnfinishedRequirements()
        {
            this.DelayedNotifyPropertyChanged(() => this.IsMainPageFinished);
            this.DelayedNotifyPropertyChanged(() => this.IsMainPageApproved);
        }
    }
}
