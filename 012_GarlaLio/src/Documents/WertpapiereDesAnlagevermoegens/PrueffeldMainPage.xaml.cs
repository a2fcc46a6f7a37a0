/*
 * Loads the page markup, then attaches one sub-page to each of six tab sheets. Each tab gets a
 * page type, a result-changed callback and a context key; the inherent-risk tab reports through
 * its own handler, and the other five share one.
 */
using System.Windows;
using System.Windows.Controls;


namespace GarlaLio.Documents.WertpapiereDesAnlagevermoegens
{
  /// <summary>
  /// Interaction logic for PrueffeldMainPage.xaml
  /// </summary>
  public partial class PrueffeldMainPage : PrueffeldMainBasicPage
  {
    public PrueffeldMainPage()
    {
      InitializeComponent();
      // InitPage must follow InitializeComponent, since it uses tab controls that the markup
      // creates.
      InitPage();
    }

    public override void InitPage()
    {
      base.InitPage();

      //Inhärentes Risiko
      CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");

      CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);

      CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);

      CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);

      CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");

      CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");

    }
  }
}
