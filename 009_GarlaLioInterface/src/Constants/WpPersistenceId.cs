/*
 * Holds fixed string keys as static readonly fields of one static class, with no methods and no
 * other state, so any field can be read at any time without setup or call order.
 */
namespace GarlaLio.Interface.Constants;

/// <summary>
/// Because these fields are static readonly rather than const, callers in other assemblies read the
/// current value at run time, but the fields cannot serve as switch case labels or attribute
/// arguments.
/// </summary>
public static class WpPersistenceId
{
    /// <summary>
    /// String comparison is case-sensitive by default, so this value's lowercase "vermoegen" must
    /// be matched exactly, not as the field name's "Vermoegen".
    /// </summary>
    public static readonly string ZuschreibungenAnlageVermoegen = "Zuschreibungen_Anlagevermoegen";

    public static readonly string AbgangAnlageVermoegen = "Abgang_Anlagevermoegen";

    public static readonly string AuszahlungenFinanzanlageVermoegen = "Auszahlungen_Finanzanlagevermoegen";

    public static readonly string AuszahlungenImmateriellesAnlageVermoegen = "Auszahlungen_Immaterielles_Anlagevermoegen";

    public static readonly string AuszahlungenSachanlageVermoegen = "Auszahlungen_Sachanlagevermoegen";

    public static readonly string EinzahlungenFinanzanlageVermoegen = "Einzahlungen_Finanzanlagevermoegen";

    public static readonly string EinzahlungenImmateriellesAnlageVermoegen = "Einzahlungen_Immaterielles_Anlagevermoegen";

    public static readonly string EinzahlungenSachanlageVermoegen = "Einzahlungen_Sachanlagevermoegen";

    public static readonly string Subsidiaries = "Subsidiaries";

    /// <summary>
    /// This value and the next share the Subsidiaries key as a prefix, followed by a suffix, so a
    /// prefix match on "Subsidiaries" would catch all three.
    /// </summary>
    public static readonly string SignificantSubsidiaries = "Subsidiaries_B2.1_1";

    public static readonly string NotSignificantSubsidiaries = "Subsidiaries_B2.1_2";

    /// <summary>
    /// The four selection keys differ only in their trailing digit, 1 to 4.
    /// </summary>
    public static readonly string SubsidiariesSelection1 = "SubsidiariesSelection1";

    public static readonly string SubsidiariesSelection2 = "SubsidiariesSelection2";

    public static readonly string SubsidiariesSelection3 = "SubsidiariesSelection3";

    public static readonly string SubsidiariesSelection4 = "SubsidiariesSelection4";

    public static readonly string SegmentAuditor = "Segment_Auditor";

    public static readonly string Parents = "Parents";

    public static readonly string JointVentures = "JointVentures";

    public static readonly string ComponentAuditor = "Component_Auditor";

    public static readonly string ComponentAuditorCreation = "Component_Auditor_Creation";

    public static readonly string Associations = "Associations";

    /// <summary>
    /// Page settings of a new group document: whether joint ventures / associates are entered.
    /// </summary>
    public static readonly string JointVenturesIsNew = "JointVenturesIsNew";

    public static readonly string AssociationsIsNew = "AssociationsIsNew";

    public static readonly string YesSelected = "YesSelected";

    public static readonly string NeuerKonzernIdentBetrag = "NeuerKonzernIdentBetrag";

    /// <summary>
    /// Each field name ends in a Roman numeral, while its stored value places that numeral after an
    /// underscore.
    /// </summary>
    public static readonly string ConsolidationImpactIII = "ConsolidationImpact_III";

    public static readonly string ConsolidationImpactIV = "ConsolidationImpact_IV";

    public static readonly string ConsolidationImpactV = "ConsolidationImpact_V";

    public static readonly string ConsolidationImpactVI = "ConsolidationImpact_VI";

    /// <summary>
    /// The stored values of this pair keep underscores that the field names drop, so lookups must
    /// use the value, not the field name.
    /// </summary>
    public static readonly string TeilbereichsprueferNachname = "Teilbereichspruefer_Nachname";

    public static readonly string TeilbereichsprueferVorname = "Teilbereichspruefer_Vorname";
}
