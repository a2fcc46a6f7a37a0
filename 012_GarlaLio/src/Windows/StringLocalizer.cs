using System.Collections.Generic;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Texts looked up by key (client selection window); an unknown key returns the key itself.
    /// </summary>
    internal sealed class StringLocalizer
    {
        /// <summary>
        /// A single shared instance; its dictionary is filled once at construction and never
        /// written afterwards.
        /// </summary>
        public static readonly StringLocalizer Instance = new StringLocalizer();

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "OpenMandant.Title", "Mandant öffnen" },
            { "OpenMandant.BoxHeaderText_Template", "Vorlage öffnen" },
            { "OpenMandant.BoxHeaderText_Buchungsdaten", "Buchungsdaten übernehmen" },
            { "OpenMandant.BoxHeaderText_Previous", "Vorjahr auswählen" },
            { "FormFields.Mandant.Label", "Mandant" },
            { "FormFields.Mandant.NotSelectedWarning.Text", "Bitte wählen Sie einen Mandanten aus." },
            { "FormFields.Jahresabschluss.NotSelectedWarning.Text", "Bitte wählen Sie einen Jahresabschluss aus." },
        };

        /// <summary>
        /// Unknown keys show the key itself, e.g. "Foo.Bar" shows "Foo.Bar"; lookup is
        /// case-sensitive, and a null key throws ArgumentNullException.
        /// </summary>
        public string this[string key] => _texts.TryGetValue(key, out var text) ? text : key;
    }
}
