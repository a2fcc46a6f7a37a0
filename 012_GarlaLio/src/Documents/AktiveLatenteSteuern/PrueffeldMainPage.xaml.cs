/*
 * Hosts several sub-pages, one in each tab. The constructor loads the XAML and makes MainTabs the
 * container for the sub-pages. After the base setup, InitPage calls CreatePageForTabsheet once for
 * each tab, giving it the tab, the page type to create, a result-changed handler and a context id.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
using GongSolutions.Wpf.DragDrop;
using MinoTia;
using GarlaLio.MVVM.View;

#endregion

namespace GarlaLio.Documents.AktiveLatenteSteuern
{
  public partial class PrueffeldMainPage : PrueffeldMainBasicPage
  {
    #region Constructors

    public PrueffeldMainPage()
    {
      InitializeComponent();
      // MainTabs holds the sub-pages; it needs the named tabs, so it must
      // follow InitializeComponent.
      SubPagesContainer = MainTabs;
    }

    #endregion

    public override void InitPage()
    {
      base.InitPage();
      // This first tab reports through its own handler, OnInhaerentesRisikoResultChanged, while
      // the other five share OnSubPageResultChanged; its context id is a string literal rather
      // than a WpDocumentContextIds constant.
      CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged, "InhaerentesRisiko");
      CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged, WpDocumentContextIds.J5000InhaerentesRisikoAkzeptanzInklRisikoziele);
      CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.KontrollRisiko);
      CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged, WpDocumentContextIds.FehlerrisikoRisiko);
      CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged, "Einzelfallpruefung");
      CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged, "AP_Deckblatt");
    }
  }
}
