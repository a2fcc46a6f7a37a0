// The storage keys, print keys and texts the Auswirkungen pages' view models name; no code holds their values, so each
// named constant is its own member name (an inference: a key only has to be the same when written and read). The numbered
// texts of WpDocumentHardcodeHelper are encoded and fail when read.
namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    /// <summary>
    /// The numbered texts of AuswirkungenIItemViewModel (its keys, column titles and number format): numbered texts are
    /// the program's encoded string table, which is not part of this build, so every read fails.
    /// </summary>
    public static class WpDocumentHardcodeHelper
    {
        public static string C106212 => throw Missing();
        public static string C189725 => throw Missing();
        public static string C189750 => throw Missing();
        public static string C189765 => throw Missing();
        public static string C189808 => throw Missing();
        public static string C189849 => throw Missing();
        public static string C189930 => throw Missing();
        public static string C189983 => throw Missing();
        public static string C190012 => throw Missing();
        public static string C190041 => throw Missing();
        public static string C192085 => throw Missing();
        public static string C192604 => throw Missing();
        public static string C192657 => throw Missing();
        public static string C192710 => throw Missing();
        public static string C192763 => throw Missing();
        public static string C192780 => throw Missing();
        public static string C192823 => throw Missing();
        public static string C192866 => throw Missing();
        public static string C192947 => throw Missing();
        public static string C80549 => throw Missing();
        public static string C192074 => throw Missing();

        static System.NotSupportedException Missing() => new System.NotSupportedException("The encoded table is not part of this build.");
    }

    /// <summary>Storage keys of AuswirkungenIIItemViewModel's values.</summary>
    public static class WpType
    {
        public const string AKN_KONZERN_ABWEICHENDE_REGULIERUNGEN = nameof(AKN_KONZERN_ABWEICHENDE_REGULIERUNGEN);
        public const string AKN_KONZERN_AUSLAENDISCHE_RECHTSRAEUME = nameof(AKN_KONZERN_AUSLAENDISCHE_RECHTSRAEUME);
        public const string AKN_KONZERN_FK_II_1 = nameof(AKN_KONZERN_FK_II_1);
        public const string AKN_KONZERN_FK_II_2 = nameof(AKN_KONZERN_FK_II_2);
        public const string AKN_KONZERN_FK_II_3 = nameof(AKN_KONZERN_FK_II_3);
        public const string AKN_KONZERN_HOHE_BARTRANSAKTIONEN = nameof(AKN_KONZERN_HOHE_BARTRANSAKTIONEN);
        public const string AKN_KONZERN_KOMPLEXE_GESCHAEFTSVORFAELLE = nameof(AKN_KONZERN_KOMPLEXE_GESCHAEFTSVORFAELLE);
        public const string AKN_KONZERN_NICHT_AUSGEGLICHENE_KONTENSALDEN = nameof(AKN_KONZERN_NICHT_AUSGEGLICHENE_KONTENSALDEN);
        public const string AKN_KONZERN_TAETIG_IN_STEUEROASE = nameof(AKN_KONZERN_TAETIG_IN_STEUEROASE);
        public const string AKN_KONZERN_UNTERSCHIEDLICHES_GJ_ENDE = nameof(AKN_KONZERN_UNTERSCHIEDLICHES_GJ_ENDE);
        public const string AKN_KONZERN_UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN = nameof(AKN_KONZERN_UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN);
        public const string AKN_KONZERN_WERT_II = nameof(AKN_KONZERN_WERT_II);
    }

    /// <summary>Print table of AuswirkungenIIItemViewModel.</summary>
    public static class WpBusinessTable
    {
        public const string TableAuswirkungen2 = nameof(TableAuswirkungen2);
    }

    /// <summary>Separator between print table and column in AuswirkungenIIItemViewModel's print keys.</summary>
    public static class AknData
    {
        public const string SEPERATOR_FELD = nameof(SEPERATOR_FELD);
    }

    /// <summary>Print columns of AuswirkungenIIItemViewModel.</summary>
    public static class AAennderungAuswirkungenII
    {
        public const string ABWEICHENDE_REGULIERUNGEN = nameof(ABWEICHENDE_REGULIERUNGEN);
        public const string AUSLAENDISCHE_RECHTSRAEUME = nameof(AUSLAENDISCHE_RECHTSRAEUME);
        public const string FREIWILLIG1 = nameof(FREIWILLIG1);
        public const string FREIWILLIG2 = nameof(FREIWILLIG2);
        public const string FREIWILLIG3 = nameof(FREIWILLIG3);
        public const string HOHE_BARTRANSAKTIONEN = nameof(HOHE_BARTRANSAKTIONEN);
        public const string KOMPLEXE_GESCHAEFTSVORFAELLE = nameof(KOMPLEXE_GESCHAEFTSVORFAELLE);
        public const string KONZERNWERT = nameof(KONZERNWERT);
        public const string NICHT_AUSGEGLICHENE_KONTENSALDEN = nameof(NICHT_AUSGEGLICHENE_KONTENSALDEN);
        public const string TAETIG_IN_STEUEROASE = nameof(TAETIG_IN_STEUEROASE);
        public const string UNTERSCHIEDLICHES_GJ_ENDE = nameof(UNTERSCHIEDLICHES_GJ_ENDE);
        public const string UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN = nameof(UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN);
    }

    /// <summary>Storage keys and column titles of AuswirkungenIIIItemViewModel.</summary>
    public static class MetaDocument
    {
        public const string AnteilTeilbereich = nameof(AnteilTeilbereich);
        public const string AnteilTeilbereichHelp = nameof(AnteilTeilbereichHelp);
        public const string BedeutsamePositionen = nameof(BedeutsamePositionen);
        public const string BedeutsamePositionenHelp = nameof(BedeutsamePositionenHelp);
        public const string KonzernWertIII = nameof(KonzernWertIII);
        public const string KonzernWertIIIHelp = nameof(KonzernWertIIIHelp);
        public const string PositionKurzTextMeta = nameof(PositionKurzTextMeta);
        public const string PositionKurzTextMetaHelp = nameof(PositionKurzTextMetaHelp);
    }

    /// <summary>Default headers and texts of AuswirkungenViewModel.</summary>
    public static class AuswirkungenConstants
    {
        public const string FreeCriteria1Header = nameof(FreeCriteria1Header);
        public const string FreeCriteria2Header = nameof(FreeCriteria2Header);
        public const string FreeCriteria3Header = nameof(FreeCriteria3Header);
        public const string FreeCriteriaWAG = nameof(FreeCriteriaWAG);
        public const string HeaderId = nameof(HeaderId);
    }

    /// <summary>Storage keys of the free-criteria headers on the page's document.</summary>
    public static class DocumentDefinitionConstants
    {
        public const string FreeCriteria1Header = nameof(FreeCriteria1Header);
        public const string FreeCriteria2Header = nameof(FreeCriteria2Header);
        public const string FreeCriteria3Header = nameof(FreeCriteria3Header);
    }

    /// <summary>
    /// Level of a position document in the trees: Eins and Zwo in the balance-sheet tree, Drei in the
    /// profit-and-loss tree; the tree roots are level 0 (values inferred from the German numerals).
    /// </summary>
    public enum Document2Level
    {
        Eins = 1,
        Zwo = 2,
        Drei = 3
    }
}
