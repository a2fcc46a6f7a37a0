/*
 * Builds a free-question control for a GesamtU page, choosing its row template from the parent
 * page's type and the yes/no flag, and adjusting format strings with a name suffix before the base
 * class formats them. The constructor hands the chosen template type to Init1, and the overridden
 * Format applies the suffix stored at construction on each formatting call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.GesamtU;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Interface;



namespace GarlaLio.Documents.Helpers
{
    /// <summary>
    /// Interaction logic for GesamtUFreifragen.xaml
    /// </summary>
    public partial class GesamtUFreifragen : FreifelderBasic
    {
        /// <summary>
        /// Owning page; its runtime type decides the template chosen in the constructor.
        /// </summary>
        WpGesamtUBasicPage parent;
        /// <summary>
        /// Suffix worked into format strings by Format; empty by default.
        /// </summary>
        string namensZusatz = "";
        public GesamtUFreifragen(WpGesamtUBasicPage parent, string namensZusatz = "", bool isYesNo = false )
        {
            this.parent = parent;
            // A null or unlisted parent matches no test here or below, so Init1 is not called at
            // all.
            if (parent as KontrollenImITBereichPage != null)
            {
                if(isYesNo)
                {
                    Init1(this, typeof(GesamtUJaNein));  
                }
                else
                {
                    Init1(this, typeof(GesamtUText2));
                }
            }
            // For these pages only the yes/no case sets a template; without isYesNo, Init1 is
            // skipped.
            if (parent as InhRisikoRechungslegungspolitikPage != null || parent as KontrollumfeldPage != null ||
                parent as KontrollenKonsolidierungPage != null || parent as KontrolleImRechnungswesenPage != null || parent as OrganisationsstrukturPage != null || parent as AnalyseFinanzwirtschaftlicherInformationenPage != null)
            {
                if(isYesNo)
                {
                    Init1(this, typeof(GesamtUJaNeinText1));
                }
            }
            this.namensZusatz = namensZusatz;
            InitializeComponent();
        }

        protected override string Format(string variableName, string format, params object[] values)
        {
            // With no values, the format goes to the base unchanged.
            if (values.Length > 0)
            {
                if (string.Equals("_erkennung", variableName))
                {
                    format = ReplaceLeerZeichenInText(namensZusatz, format);
                }
                else
                {
                    // Example: for format "abc_erkennung" the suffix goes before the marker, so the
                    // result is "abc", the suffix, then "_erkennung".
                    format = format.Replace("_erkennung", namensZusatz + "_erkennung");
                }
                
            }
            return base.Format(variableName, format, values);
        }
    }  // end of public partial class GesamtUFreifragen
}
