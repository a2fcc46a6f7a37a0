/*
 * Defines the string keys that settings are addressed by, grouped in nested static classes so
 * callers write paths such as PropertyName.JAP.ZM.Grundsatzfragen.Font. Almost all entries are
 * compile-time constants. A few entries in Konzern are static strings built during type
 * initialization by appending a number to ZM.NumberedDocPrefix. Two helpers build and strip
 * numbered document names around that same prefix. Two reflection methods collect the constant
 * values declared directly on JAP and on Grundsatzfragen into arrays without duplicates.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace GarlaLio.WpSettings
{
    /// <summary>
    /// Only a namespace-like container: it holds no state of its own, and every key sits in JAP or
    /// Global.
    /// </summary>
    public static class PropertyName
    {
        /// <summary>
        /// GetJapProperties returns only the fields declared directly on JAP. Constants in nested
        /// classes such as Konzern or ZM are left out, because Type.GetFields never descends into
        /// nested types. FlattenHierarchy only adds inherited static members, and a static class
        /// has none.
        /// </summary>
        public static class JAP
        {
            public const string IsQsUsed                        = "IS_QS_USED";
            public const string HasNewGroessenklassenLimits     = "HAS_NEW_GROESSENKLASSEN_LIMITS";

            /// <summary>
            /// IsKMU and IsKmuStandard are separate keys ("IS_KMU" and "IS_KMU_STANDARD"), so
            /// setting one does not imply the other.
            /// </summary>
            public const string IsKMU = "IS_KMU";

            public const string IsKmuStandard                        = "IS_KMU_STANDARD";

            public const string IsGoARelevant                   = "IS_GOA_RELEVANT";
            public const string IsMandantNoUsed                 = "IS_MANDANT_NO_USED";
            public const string ComplexityIt                    = "COMPLEXITY_IT";
            public const string HasIks                          = "HAS_IKS";
            public const string IsWpSoftOrdnerinhaltssystemUsed = "IS_WPSOFT_ORDNERINHALTSSYSTEM_USED";

            public const string SavePrintAttachmentsByTab = "SAVE_PRINT_ATTACHMENTS_BY_TAB";

            public const string IsSimpleHoursUsed               = "IS_SIMPLE_HOURS_USED";
            public const string IsSumEstimatedHoursEnabled      = "IS_SUM_ESTIMATEDHOURS_ENABLED";
            public const string IsStichtagReadonly              = "IS_STICHTAG_READONLY";

            /// <summary>
            /// This pair holds the user and the time of the last opening as two independent keys;
            /// nothing here ties them together.
            /// </summary>
            public const string LastOpenedBy = "LAST_OPENED_BY";
            public const string LastOpenedAt = "LAST_OPENED_AT";

            public const string IsAbschlussprueferActivated     = "IS_ABSCHLUSSPRUEFER_ACTIVATED";
            public const string IsMitunterzeichnerInTeam        = "IS_MITUNTERZEICHNER_IN_TEAM";
            public const string IsKonzernabschlussprueferEingebunden = "IS_KONZERNABSCHLUSSPRUEFER_EINGEBUNDEN";

            public const string IsApFixedNumbering              = "IS_AP_FIXEDNUMBERING";

            public const string IsSecuringWanted                = "IS_SECURING_WANTED";
            public const string IsInterneRevisionChecked        = "IS_INTERNE_REVISION_CHECKED";
            public const string InterneRevisionGrundsatzfrage   = "INTERNE_REVISION_GRUNDSATZFRAGE";

            public const string UseAuditReportSmallAg           = "USE_AUDITREPORT_SMALLAG";
            /// <summary>
            /// Every direct field of JAP must stay a const. GetJapProperties calls
            /// GetRawConstantValue on each one, and that call throws InvalidOperationException for
            /// a field that is not a literal.
            /// </summary>
            public const string WesentlichFrom                  = "WESENTLICH_FROM";

            /// <summary>
            /// Mixes const keys with static string fields. The static ones are not compile-time
            /// constants, so they cannot appear in switch case labels, attribute arguments or other
            /// const expressions.
            /// </summary>
            public static class Konzern
            {
                /// <summary>
                /// Evaluates to "ZM_NUMBERED_ITEM546592": the prefix plus the number, with no '#'
                /// and no document name. ZahlenModulNumberedDoc builds a different string for the
                /// same index, so the two formats never compare equal.
                /// </summary>
                public static string DefinitionEinerWesentlichenPosition = string.Format("{0}{1}", PropertyName.JAP.ZM.NumberedDocPrefix, 546592);
                public static string ZeitnaherAbschluss60TageRegel = string.Format("{0}{1}", PropertyName.JAP.ZM.NumberedDocPrefix, 546669);

                /// <summary>
                /// The stored text has no underscores, unlike most keys in this class, so it cannot
                /// be derived from the member name.
                /// </summary>
                public const string HasKonzernRichtlinie            = "HASKONZERNRICHTLINIE";

                #region Konzern
                /// <summary>
                /// The values carry a GRUNDLEGENDEFESTLEGUNGEN_ prefix that the member names lack;
                /// searching for the key text must use the value.
                /// </summary>
                public const string HasTeilbereichspruefer          = "GRUNDLEGENDEFESTLEGUNGEN_TEILBEREICHSPRUEFER";
                public const string IsSelbstGeprueft                = "GRUNDLEGENDEFESTLEGUNGEN_IS_SELBSTGEPRUEFT";

                public const string Fremdpruefer                    = "FREMDPRUEFER";

                public const string HasFremdwaehrung                = "FREMDWAEHRUNGSUMRECHNUNG";

                public const string ResultEigenschaftenTeilbereichspruefer = "RESULT_EIGENSCHAFTEN_TEILBEREICHSPRUEFER";
                #endregion

                #region Kapitalbeteiligungen
                public const string Gemeinschaftsunternehmen              = "GEMEINSCHAFTSUNTERNEHMEN";
                #endregion

                #region Assoziierte Unternehmen
                public const string AssoziiertesUnternehmen               = "ASSOZIIERTES_UNTERNEHMEN";
                #endregion

                /// <summary>
                /// Built the same way as the fields above. Static initializers run in textual
                /// order, but each reads only the const prefix, so reordering these lines does not
                /// change any result.
                /// </summary>
                public static string HasJointVentures = string.Format("{0}{1}", PropertyName.JAP.ZM.NumberedDocPrefix, 546736);
                public static string HasAssociations = string.Format("{0}{1}", PropertyName.JAP.ZM.NumberedDocPrefix, 546773);
                public static string HasAnleitungDesKonzernpruefungsteams = string.Format("{0}{1}", PropertyName.JAP.ZM.NumberedDocPrefix, 546806);
                public static string HasBesonderheitenErstpruefung = string.Format("{0}{1}", PropertyName.JAP.ZM.NumberedDocPrefix, 546885);


                public static string Segmentberichterstattung = string.Format("{0}{1}", PropertyName.JAP.ZM.NumberedDocPrefix, 546948);
            }

            /// <summary>
            /// Joins the prefix, the index, a '#' and the name. For example, (3, "Bilanz") gives
            /// "ZM_NUMBERED_ITEM3#Bilanz". A null docName is formatted as empty, giving
            /// "ZM_NUMBERED_ITEM3#", and a negative index keeps its sign, as in
            /// "ZM_NUMBERED_ITEM-3#Bilanz".
            /// </summary>
            public static string ZahlenModulNumberedDoc(int docIndex, string docName)
            {
                return string.Format("{0}{1}#{2}", ZM.NumberedDocPrefix, docIndex, docName);
            }

            /// <summary>
            /// Reverses only the prefix part of ZahlenModulNumberedDoc. The index and the '#' stay
            /// in the result, so "ZM_NUMBERED_ITEM3#Bilanz" yields "3#Bilanz".
            /// </summary>
            public static string ZahlenModulNumberedDocOriginalName(string numberedDocName)
            {
                // Returns null for null or empty input, and for any input no longer than the
                // 16-character prefix. An input exactly equal to the prefix therefore gives null
                // rather than an empty string.
                if (string.IsNullOrEmpty(numberedDocName) ||
                    numberedDocName.Length <= ZM.NumberedDocPrefix.Length) return null;
                // Cuts by length alone and never checks that the input actually starts with the
                // prefix. Callers must pass names built with NumberedDocPrefix, or the first 16
                // characters of unrelated text are dropped.
                return numberedDocName.Substring(ZM.NumberedDocPrefix.Length);
            }

            public static class ZM
            {
                /// <summary>
                /// Declared const so the Konzern initializers and both helpers can read it
                /// regardless of type initialization order. Its length fixes where
                /// ZahlenModulNumberedDocOriginalName cuts.
                /// </summary>
                public const string NumberedDocPrefix = "ZM_NUMBERED_ITEM";

                #region Grundsatzfragen

                /// <summary>
                /// Every member is a const string, which GetGrundsatzfragenProperties relies on,
                /// since GetRawConstantValue throws otherwise. The value prefixes vary (ZM_,
                /// ZAHLENMODUL_, or none), so a member name does not predict its key text.
                /// </summary>
                public static class Grundsatzfragen
                {
                    public const string IsGmbhCoKgRegelfall                = "ZM_ISGMBHCOKGREGELFALL";
                    public const string Currency                           = "CURRENCY";
                    public const string OfficeLocation                     = "OFFICE_LOCATION";
                    public const string PreviousYear                       = "PREVIOUS_YEAR";
                    public const string Komplementaer                      = "KOMPLEMENTAER";
                    public const string Kommanditist                       = "KOMMANDITIST";
                    public const string EinzahlungsverpflichtungKomplementaer  = "EVP_KOMPLEMENTAER";
                    public const string EinzahlungsverpflichtungKommanditist   = "EVP_KOMMANDITIST";
                    public const string ShortTerm                          = "SHORT_TERM";
                    public const string VerlustbeteiligungKomplementaer    = "VERLUSTBETEILIGUNG_KOMPLEMENTAER";
                    /// <summary>
                    /// The value is mixed case ("ZM_PrintAuditPerformed"), so a case-sensitive
                    /// comparison treats it as distinct from an all-uppercase spelling.
                    /// </summary>
                    public const string PrintAuditPerformed                = "ZM_PrintAuditPerformed";
                    public const string IsIndividualPruefungsbericht       = "ZM_ISINDIVIDUALPRUEFUNGSBERICHT";
                    public const string IsTeurPruefungsbericht             = "ZM_ISTEURPRUEFUNGSBERICHT";
                    public const string IsBilanzA3                         = "ZM_ISBILANZA3";
                    public const string IsBilanzPortrait                   = "ZM_ISBILANZPORTRAIT";
                    public const string IsErlaeuterung0Salden              = "ZM_ISERLAEUTERUNG0SALDEN";
                    public const string IsCustomizedBestaetigungsvermerk   = "ZM_ISCUSTOMIZEDBV";
                    /// <summary>
                    /// The key text contains the non-ASCII 'ä' and equals the member name. It, and
                    /// ShowBestätigungsvermerk below, must be matched with that exact character.
                    /// </summary>
                    public const string IndividualBestätigungsvermerk      = "IndividualBestätigungsvermerk";
                    public const string IsMicroBilG                        = "ZM_ISMICROBILG";
                    public const string IsMicroBilGSchema                  = "ZM_ISMICROBILGSCHEMA";
                    public const string IsMicroBilGSchemaVef               = "ZM_ISMICROBILGSCHEMAVEF";
                    public const string IsErlaeuterungsBericht             = "ZM_ISERLAEUTERUNGSBERICHT";
                    public const string IsAbkuerzungsVerzeichnisUsed       = "ZM_ISABKUERZUNGSVERZEICHNISUSED";
                    public const string IsAbkuerzungsVerzeichnisErlaeuterungsberichtUsed = "ZM_ISABKUERZUNGSVERZEICHNISERLAEUTERUNGSBERICHTUSED";
                    public const string IsJustified                        = "ZM_ISJUSTIFIED";
                    public const string StartDateRumpfAktuellesJahr        = "STARTDATERUMPFAKTUELLESJAHR";
                    public const string StartDateRumpfVorjahr              = "STARTDATERUMPFVORJAHR";
                    public const string StopAutomaticRename                = "STOP_AUTOMATIC_RENAME";
                    public const string IsActiveDifferenceAutomatic        = "ZM_ISACTIVEDIFFERENCEAUTOMATIC";
                    public const string IsAuftragsbedingungenIntegrated    = "ZM_ISAUFTRAGSBEDINGUNGENINTEGRATED";
                    public const string IsVefIntegrated                    = "ZM_ISVEFINTEGRATED";
                    public const string ShowBestätigungsvermerk            = "ShowBestätigungsvermerk";
                    public const string NumberSinglePositions              = "ZM_NUMBERSINGLEPOSITIONS";
                    public const string ShowZeroBalancesAccounts           = "ZM_ShowZeroBalancesAccounts";
                    public const string PreventPageBreak                   = "PREVENT_PAGEBREAK";
                    public const string IsPercentageDeviationHidden        = "ZM_ISPERCENTAGEDEVIATIONHIDDEN";
                    public const string DeckblattPageMargin                = "ZAHLENMODUL_DECKBL_PAGEMARGIN";
                    public const string IsInitialAudit                     = "IS_INITIAL_AUDIT";
                    /// <summary>
                    /// A separate key from IsInitialAudit. Its value only appends "2", and neither
                    /// value has the ZM_ prefix.
                    /// </summary>
                    public const string IsInitialAudit2                    = "IS_INITIAL_AUDIT2";
                    public const string PageMargin                         = "ZAHLENMODUL_PAGEMARGIN";
                    public const string LogoPosition                       = "ZAHLENMODUL_LOGOPOSITION";
                    public const string PagenumberPosition                 = "ZAHLENMODUL_PAGENUMBERPOSITION";
                    public const string Font                               = "ZAHLENMODUL_FONT";
                    public const string LineHeight                         = "ZAHLENMODUL_LINEHEIGHT";
                    public const string ParagraphStyle                     = "ZAHLENMODUL_PARGRPHSTYLE";
                    public const string Heading1Style                      = "ZAHLENMODUL_H1STYLE";
                    public const string Heading2Style                      = "ZAHLENMODUL_H2STYLE";
                    public const string Heading3Style                      = "ZAHLENMODUL_H3STYLE";
                    public const string ErlaeuterungsteilHeading3Style     = "ZAHLENMODUL_ERLH3STYLE";
                    public const string ErlaeuterungsteilDeckblattPageMargin = "ZAHLENMODUL_ERLDECKBL_PAGEMARGIN";
                }

                #endregion

                #region GrundsatzfragenBv

                /// <summary>
                /// Kept outside Grundsatzfragen, so these two keys are not part of the array
                /// GetGrundsatzfragenProperties returns.
                /// </summary>
                public static class GrundsatzfragenBv
                {
                    public const string AuditReportType = "ZAHLENMODUL_AUDITREPORTTYPE";
                    public const string BoardType = "ZAHLENMODUL_BOARDTYPE";
                }

                #endregion

                #region Musterbericht

                /// <summary>
                /// Both keys share the ZM_HAUPTTEIL_ prefix. The nested Anlagen values follow a
                /// different naming scheme.
                /// </summary>
                public static class Musterbericht
                {
                    public const string Reihenfolge = "ZM_HAUPTTEIL_REIHENFOLGE";
                    public const string BvSaved = "ZM_HAUPTTEIL_BV_SAVED";

                    /// <summary>
                    /// Unlike the upper-case keys elsewhere, these values are readable German
                    /// titles with spaces, umlauts, hyphens and a § sign. Any lookup by them must
                    /// compare that exact text.
                    /// </summary>
                    public static class Anlagen
                    {
                        public const string Lagebericht                  = "Lagebericht";
                        public const string AllgemeineAuftragsbedingungen = "Allgemeine Auftragsbedingungen";
                        public const string Anhang                        = "Anhang";
                        public const string Anlagenspiegel                = "Anlagenspiegel";
                        public const string Bestaetigungsvermerk          = "Bestätigungsvermerk";
                        public const string Bilanz                        = "Bilanz";
                        public const string ErlaeuterungBilanzAktiva      = "Erläuterungsteil Bilanz - Aktiva";
                        public const string ErlaeuterungBilanzPassiva     = "Erläuterungsteil Bilanz - Passiva";
                        public const string ErlaeuterungGUV               = "Erläuterungsteil Gewinn- und Verlustrechnung";
                        public const string ErlaeuterungDeckblatt         = "DeckblattErlaeuterungsbericht";
                        public const string PruefungsberichtDeckblatt     = "DeckblattPruefungsbericht";
                        public const string GuV                           = "GuV";
                        public const string Ertragslage                   = "Ertragslage";
                        public const string Finanzlage                    = "Finanzlage";
                        public const string GesellschaftsrechtlVerhaeltnisse = "Gesellschaftsrechtliche Verhältnisse";
                        public const string Paragraph53                   = "Prüfung nach § 53 HGrG";
                        public const string Vermoegenslage                = "Vermögenslage";
                        public const string WesentlicheVertraege          = "Wesentliche Verträge";
                        /// <summary>
                        /// Twenty numbered entries, UserDefinedReport1 through UserDefinedReport20,
                        /// each equal to its member name. Adding a 21st needs its own constant
                        /// here.
                        /// </summary>
                        public const string UserDefinedReport1             = "UserDefinedReport1";
                        public const string UserDefinedReport2             = "UserDefinedReport2";
                        public const string UserDefinedReport3             = "UserDefinedReport3";
                        public const string UserDefinedReport4             = "UserDefinedReport4";
                        public const string UserDefinedReport5             = "UserDefinedReport5";
                        public const string UserDefinedReport6             = "UserDefinedReport6";
                        public const string UserDefinedReport7             = "UserDefinedReport7";
                        public const string UserDefinedReport8             = "UserDefinedReport8";
                        public const string UserDefinedReport9             = "UserDefinedReport9";
                        public const string UserDefinedReport10            = "UserDefinedReport10";
                        public const string UserDefinedReport11            = "UserDefinedReport11";
                        public const string UserDefinedReport12            = "UserDefinedReport12";
                        public const string UserDefinedReport13            = "UserDefinedReport13";
                        public const string UserDefinedReport14            = "UserDefinedReport14";
                        public const string UserDefinedReport15            = "UserDefinedReport15";
                        public const string UserDefinedReport16            = "UserDefinedReport16";
                        public const string UserDefinedReport17            = "UserDefinedReport17";
                        public const string UserDefinedReport18            = "UserDefinedReport18";
                        public const string UserDefinedReport19            = "UserDefinedReport19";
                        public const string UserDefinedReport20            = "UserDefinedReport20";
                    }
                }

                #endregion
            }

            /// <summary>
            /// Collects the key strings declared directly on JAP into an array. It reads each
            /// field's raw constant value, converts it to string, and skips empty results and
            /// repeats, keeping the first occurrence. Type.GetFields guarantees no particular
            /// order, so callers must not depend on the order of the array.
            /// </summary>
            public static string[] GetJapProperties()
            {
                // Public and Static select the const fields. Nested classes are types, not fields,
                // so their members are not reached.
                var fieldInfos = typeof(PropertyName.JAP).GetFields(BindingFlags.Public |
                    BindingFlags.Static | BindingFlags.FlattenHierarchy);
                var propertyNames = new List<string>();

                foreach (var fieldInfo in fieldInfos)
                {
                    // GetRawConstantValue returns an object. Convert.ToString turns a null
                    // constant into an empty string, which the next check then drops.
                    var val = Convert.ToString(fieldInfo.GetRawConstantValue());

                    // List.Contains makes the duplicate check linear per field. That is acceptable
                    // for a few dozen keys, and it keeps only one copy of any value declared
                    // twice.
                    if (!string.IsNullOrEmpty(val) && !propertyNames.Contains(val))
                    {
                        propertyNames.Add(val);
                    }
                }

                // Returns a new array on each call, so callers may modify it without affecting
                // later calls.
                return propertyNames.ToArray();
            }

            /// <summary>
            /// Applies the same steps as GetJapProperties to Grundsatzfragen alone. It excludes
            /// GrundsatzfragenBv, Musterbericht and the rest of ZM, and drops any repeated value.
            /// </summary>
            public static string[] GetGrundsatzfragenProperties()
            {
                var fieldInfos = typeof(PropertyName.JAP.ZM.Grundsatzfragen).GetFields(BindingFlags.Public |
                    BindingFlags.Static | BindingFlags.FlattenHierarchy);
                var propertyNames = new List<string>();

                foreach (var fieldInfo in fieldInfos)
                {
                    // Every Grundsatzfragen member is const, so this call does not throw as long
                    // as that holds; a non-const field added there would make it throw.
                    var val = Convert.ToString(fieldInfo.GetRawConstantValue());

                    if (!string.IsNullOrEmpty(val) && !propertyNames.Contains(val))
                    {
                        propertyNames.Add(val);
                    }
                }

                return propertyNames.ToArray();
            }
        }

        /// <summary>
        /// Keys outside JAP. Neither GetJapProperties nor GetGrundsatzfragenProperties includes
        /// them.
        /// </summary>
        public static class Global
        {

            /// <summary>
            /// These constants are the names of password settings, not password values.
            /// </summary>
            public const string GeneralQuestionsPassword        = "GENERAL_QUESTIONS_PASSWORD";
            public const string DataTransferPassword            = "DATA_TRANSFER_PASSWORD";
            public const string DeleteClientPassword            = "DELETE_CLIENT_PASSWORD";
            public const string IsStartEndSoundActivated        = "IS_START_END_SOUND_ACTIVATED";
            public const string IsPasswordAuftragsplanungActivated = "IS_PASSWORD_AUFTRAGSPLANUNG_ACTIVATED";

            /// <summary>
            /// The two logo keys differ only by the ZM_ prefix on the second value.
            /// </summary>
            public const string PrintLogoGm = "PRINTLOGO";
            public const string PrintLogoZm = "ZM_PRINTLOGO";

            /// <summary>
            /// A pair of keys for who started the program and when; the class itself sets no
            /// relation between them.
            /// </summary>
            public const string WpSoftStartedBy = "WPSOFT_STARTED_BY";
            public const string WpSoftStartedAt = "WPSOFT_STARTED_AT";
        }
    }
}
