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
      CreatePageForTabsheet(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);

      CreatePageForTabsheet(SubPageTab1, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);

      CreatePageForTabsheet(SubPageTab2, typeof(KontrollRisikoPage), OnSubPageResultChanged);

      CreatePageForTabsheet(SubPageTab3, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);

      CreatePageForTabsheet(SubPageTab4, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);

      CreatePageForTabsheet(SubPageTab5, typeof(ApDeckblattPage), OnSubPageResultChanged);

    }
  }
}
