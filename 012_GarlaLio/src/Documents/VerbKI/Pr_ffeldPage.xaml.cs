/*
 * Hosts a tabbed page whose tab control serves as the container for sub-pages. The constructor
 * loads the XAML and then registers mainTabControl as that container. InitPage runs the base setup
 * first and then attaches one page type to each of six tabs, each with its own context id. The
 * first tab reports result changes to OnInhaerentesRisikoResultChanged, and the other five report
 * to OnSubPageResultChanged.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.VerbKI
{
  public partial class PrueffeldMainPage : PrueffeldMainBasicPage
  {
    public PrueffeldMainPage()
    {
      InitializeComponent();


      // This must come after InitializeComponent, because mainTabControl is only assigned once the
      // XAML has been loaded.
      SubPagesContainer = mainTabControl;
    }

    public override void InitPage()
    {
      base.InitPage();
      CreatePageForTabsheet(inherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
      // The context ids for these tabs come from WpDocumentContextIds, while the first, fifth and
      // sixth tabs use string literals.
      CreatePageForTabsheet(subPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
      CreatePageForTabsheet(subPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
      CreatePageForTabsheet(subPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
      CreatePageForTabsheet(subPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
      CreatePageForTabsheet(subPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
    }
  }
}
