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
      InitPage();
    }

    public override void InitPage()
    {
      base.InitPage();

      //Inhärentes Risiko
      AddSubPage(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);

      AddSubPage(SubPageTab1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);

      AddSubPage(SubPageTab2, typeof(KontrollRisikoPage), OnSubPageResultChanged);

      AddSubPage(SubPageTab3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);

      AddSubPage(SubPageTab4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);

      AddSubPage(SubPageTab5, typeof(ApDeckblattPage), OnSubPageResultChanged);

    }
  }
}
