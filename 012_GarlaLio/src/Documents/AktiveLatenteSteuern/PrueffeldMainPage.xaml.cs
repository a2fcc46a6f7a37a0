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

    /// <summary>
    /// Page setup runs before the tabs are bound to their page types.
    /// </summary>
    public override void InitPage()
    {
      base.InitPage();
      // Only the first tab reports through its own handler; the five sub-page tabs share
      // OnSubPageResultChanged.
      CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
      CreatePageForTabsheet(SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
      CreatePageForTabsheet(SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
      CreatePageForTabsheet(SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
      CreatePageForTabsheet(SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
      CreatePageForTabsheet(SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
    }
  }
}
