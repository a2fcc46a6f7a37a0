using System;
using System.Resources;

namespace MigrationManager
{
    /// <summary>
    /// The texts, table and column names and SQL templates of Resources.resx. A name the resx does
    /// not hold (an SQL text the code does not tell) fails where it is used.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must equal the namespace-qualified name of the embedded resx. If it does
        /// not, the first lookup throws MissingManifestResourceException rather than returning
        /// null.
        /// </summary>
        private static readonly ResourceManager ResourceManager = new ResourceManager("MigrationManager.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Looks the name up in CurrentUICulture and falls back to the neutral resources. Nothing
        /// is cached here, so each property read repeats the lookup.
        /// </summary>
        private static string GetString(string name)
        {
            string value = ResourceManager.GetString(name);
            // ResourceManager gives null only for a name that no culture in the fallback chain
            // holds.
            if (value == null)
            {
                // Throwing keeps a null out of callers, where string concatenation would silently
                // turn it into an empty text.
                throw new NotSupportedException("The text of resource '" + name + "' is not part of this build.");
            }
            return value;
        }

        /// <summary>
        /// Each property passes its own name as the key. Renaming a property is harmless, but the
        /// literal must match the resx entry exactly, since lookups are case-sensitive by default.
        /// </summary>
        internal static string BilanzAktivDavon => GetString("BilanzAktivDavon");

        internal static string BilanzPassivDavon => GetString("BilanzPassivDavon");

        internal static string ChangeDocumentName => GetString("ChangeDocumentName");

        internal static string ChangeDocumentNameGuVDavon => GetString("ChangeDocumentNameGuVDavon");

        internal static string ChangeDocumentTitle => GetString("ChangeDocumentTitle");

        internal static string ChangeMenuName => GetString("ChangeMenuName");

        internal static string ChangeMenuNameGuVDavon => GetString("ChangeMenuNameGuVDavon");

        internal static string GuVDavon => GetString("GuVDavon");

        internal static string kP40Str => GetString("kP40Str");

        internal static string MitunterzeichnerPruefungsbericht => GetString("MitunterzeichnerPruefungsbericht");

        internal static string MoveShortNameToNameString => GetString("MoveShortNameToNameString");

        internal static string MsFieldDocList => GetString("MsFieldDocList");

        internal static string MsFieldIsBlockDocument => GetString("MsFieldIsBlockDocument");

        internal static string MsFieldIsMitunterzeichner => GetString("MsFieldIsMitunterzeichner");

        internal static string MsFieldIsSumDocument => GetString("MsFieldIsSumDocument");

        internal static string MsFieldNumbering => GetString("MsFieldNumbering");

        internal static string MsFieldPositionType => GetString("MsFieldPositionType");

        internal static string MsFieldSort => GetString("MsFieldSort");

        internal static string MsTable => GetString("MsTable");

        internal static string MsTableDefaultDocument => GetString("MsTableDefaultDocument");

        internal static string MsTableDefaultFolder => GetString("MsTableDefaultFolder");

        internal static string MsTableDefaultPosition => GetString("MsTableDefaultPosition");

        internal static string MsTableDefaultPositionValue => GetString("MsTableDefaultPositionValue");

        internal static string MsTableWpAccount => GetString("MsTableWpAccount");

        internal static string MsTableWpAccountingRec => GetString("MsTableWpAccountingRec");

        internal static string MsTableWpDefaultDocument => GetString("MsTableWpDefaultDocument");

        internal static string MsValueText => GetString("MsValueText");

        internal static string NoValue => GetString("NoValue");

        /// <summary>
        /// The key holds a non-ASCII letter. The resx entry must use the same character, or the
        /// lookup misses and GetString throws.
        /// </summary>
        internal static string PrüfungErstelltWeitereAnlagen => GetString("PrüfungErstelltWeitereAnlagen");

        internal static string TitleAbkuerzungsverzeichnis => GetString("TitleAbkuerzungsverzeichnis");

        internal static string UpdateDefaultFolderDocumentIdSql => GetString("UpdateDefaultFolderDocumentIdSql");

        internal static string UpdatePositionLevelString => GetString("UpdatePositionLevelString");

        internal static string UpdateWpDefaultPositionSql => GetString("UpdateWpDefaultPositionSql");

        internal static string UserDefinedReport10 => GetString("UserDefinedReport10");

        internal static string UserDefinedReport3 => GetString("UserDefinedReport3");

        internal static string UserDefinedReport4 => GetString("UserDefinedReport4");

        internal static string UserDefinedReport5 => GetString("UserDefinedReport5");

        internal static string UserDefinedReport6 => GetString("UserDefinedReport6");

        internal static string UserDefinedReport7 => GetString("UserDefinedReport7");

        internal static string UserDefinedReport8 => GetString("UserDefinedReport8");

        internal static string UserDefinedReport9 => GetString("UserDefinedReport9");

        internal static string WeitereAnlagenNr1 => GetString("WeitereAnlagenNr1");

        internal static string WeitereAnlagenNr10 => GetString("WeitereAnlagenNr10");

        internal static string WeitereAnlagenNr3 => GetString("WeitereAnlagenNr3");

        internal static string WeitereAnlagenNr4 => GetString("WeitereAnlagenNr4");

        internal static string WeitereAnlagenNr5 => GetString("WeitereAnlagenNr5");

        internal static string WeitereAnlagenNr6 => GetString("WeitereAnlagenNr6");

        internal static string WeitereAnlagenNr7 => GetString("WeitereAnlagenNr7");

        internal static string WeitereAnlagenNr8 => GetString("WeitereAnlagenNr8");

        internal static string WeitereAnlagenNr9 => GetString("WeitereAnlagenNr9");

        internal static string WeitereAnlagenNrNEU => GetString("WeitereAnlagenNrNEU");

        internal static string WpDocumentGuidAbkuerzungsverzeichnis => GetString("WpDocumentGuidAbkuerzungsverzeichnis");

        internal static string WPnLITPruefungWPn => GetString("WPnLITPruefungWPn");
    }
}
