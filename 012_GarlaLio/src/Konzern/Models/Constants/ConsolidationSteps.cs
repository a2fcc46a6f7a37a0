/*
 * Holds the names of the consolidation steps as string constants. On first request it builds a
 * list of all of them by reflecting over the class's public static fields. That list is cached in
 * a static field, and the same instance is returned on every later read. A caller that changes the
 * list therefore changes what every other caller sees.
 */
using System.Collections.Generic;
using System.Linq;

namespace GarlaLio.Konzern.Models.Constants
{
    public static class ConsolidationSteps
    {
        #region === C O N S T A N T S ===

        public const string EinheitlichkeitBewertung = "Einheitlichkeit der Bewertung";
        public const string FremdwaehrungsUmrechnung = "Fremdwährungsumrechnung";
        public const string KapitalKonsolidierung = "Kapitalkonsolidierung";
        public const string SchuldenKonsolidierung = "Schuldenkonsolidierung";
        public const string AufwandsErtragsKonsolidierung = "Aufwands- und Ertragskonsolidierung";
        public const string ZwischenergebnisEliminierung = "Zwischenergebniseliminierung";
        public const string EquityBewertung = "Konsolidierung nach Equity-Methode";
        public const string LatenteSteuern = "Latente Steuern";
        public const string KonzernPruefungsbericht = "Konzern-Prüfungsbericht";
        public const string Bestaetigungsvermerk = "Bestätigungsvermerk";

        #endregion

        /// <summary>
        /// Null until AllConsolidationSteps is first read; after that it holds the cached list.
        /// </summary>
        private static List<string> _allConsolidationSteps;

        public static List<string> AllConsolidationSteps
        {
            get
            {
                if (_allConsolidationSteps == null)
                {
                    _allConsolidationSteps = new List<string>();
                    // Only public fields are requested, so this private cache field is not picked
                    // up. The const strings are reported as literal static fields, which is why
                    // GetValue(null) can read them.
                    var consts = typeof(ConsolidationSteps)
                        .GetFields(System.Reflection.BindingFlags.Static |
                                          System.Reflection.BindingFlags.Public);
                    foreach (var c in consts)
                    {
                        string value = c.GetValue(null).ToString();
                        // Empty texts and repeated texts are skipped, so each step name appears
                        // once even if two constants share a value.
                        if (!string.IsNullOrEmpty(value) && !_allConsolidationSteps.Contains(value))
                        {
                            _allConsolidationSteps.Add(value);
                        }
                    }
                }

                return _allConsolidationSteps;
            }
        }
    }
}
