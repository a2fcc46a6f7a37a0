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

      TxtControl.RegisterDateControl(this);

      ZusatzPages.RegisterButtonsWithScrollViewer(mainTabControl);
    }

    public override void InitPage()
    {
      Communication.SubscribeToResultChanged(this);
      RegisterEvent(inherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
      RegisterEvent(subPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
      RegisterEvent(subPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
      RegisterEvent(subPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
      RegisterEvent(subPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
      RegisterEvent(subPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
    }
  }
}
