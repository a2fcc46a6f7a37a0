namespace GarlaLio.Konzern.Models
{
    /// <summary>
    /// The kind of a group company; Unknown is the default, so a subsidiary without a category
    /// matches every control.
    /// </summary>
    public enum Category
    {
        Unknown,
        Banken,
        Immos,
        Beteiligungen,
        Ausgebucht,
        Beendigt,
        NeuerKonzernIdent,
        Kreditinstitut,
        KreditinstitutConz,
        Assoziiertes_Unternehmen,
        Wesentliche
    }
}
