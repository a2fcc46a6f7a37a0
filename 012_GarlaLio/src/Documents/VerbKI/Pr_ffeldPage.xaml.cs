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


      SubPagesContainer = mainTabControl;
    }

    public override void InitPage()
    {
      base.InitPage();
      CreatePageForTabsheet(inherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
      CreatePageForTabsheet(subPageTabOne, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
      CreatePageForTabsheet(subPageTabTwo, typeof(KontrollRisikoPage), OnSubPageResultChanged);
      CreatePageForTabsheet(subPageTabThree, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
      CreatePageForTabsheet(subPageTabFour, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
      CreatePageForTabsheet(subPageTabFive, typeof(ApDeckblattPage), OnSubPageResultChanged);
    }
  }
}
