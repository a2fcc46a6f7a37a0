namespace GarlaLio.Documents
{
  // Members nothing calls: they need Mdi and Jahresabschluss.Uses_Other_Firmenname_When_First_Jahresabschluss
  // (and IsAbgekuerzterFiskalzeitraum), which exist nowhere in this program.
  public partial class FirmaPage
  {
    public new string Title =>
      Mdi.GetMdi ().UsesAlternativeTitle
        ? Properties.Strings.FirmaPage_AlternativeTitle
        : Properties.Strings.FirmaPage_Title;

    /// <summary>
    /// Any value other than false, including null, counts as using the previous annual report when
    /// the year is an Anlaufjahr or a shortened fiscal period.
    /// </summary>
    protected bool UsePreviousJahresabschluss =>
      (IsAnlaufjahr () || IsAbgekuerzterFiskalzeitraum ())
      && GetJahresabschluss ().Uses_Other_Firmenname_When_First_Jahresabschluss != false;

  }
}
