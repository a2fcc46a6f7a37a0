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
      // The visual state is picked once, right after InitializeComponent, so a later change of
      // Variation does not switch the layout by itself.
      VisualStateManager.GoToState(this, Variation == Variation.Variation1 ? "Variation1" : "Variation2", false);
      // Collects the tab items of MainTabs that show a result; it needs the named tabs, so it must
      // follow InitializeComponent.
      TabRessources.CollectTabItemsWithResult(MainTabs);
    }

    #endregion

    /// <summary>
    /// Page setup runs before the tabs are bound to their page types.
    /// </summary>
    public override void InitPage()
    {
      WpStartUp.InitializePage(this);
      // Only the first tab reports through its own handler; the five sub-page tabs share
      // OnSubPageResultChanged.
      TabItemController.InitializeTabItem(this, InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
      TabItemController.InitializeTabItem(this, SubPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
      TabItemController.InitializeTabItem(this, SubPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
      TabItemController.InitializeTabItem(this, SubPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
      TabItemController.InitializeTabItem(this, SubPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
      TabItemController.InitializeTabItem(this, SubPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
    }
  }
}
