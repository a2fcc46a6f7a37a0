using System.Windows;
using System.Windows.Controls;

namespace GarlaLio.Documents.SonstigeAusleihungen
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();

            Holders.StaticHolder75.Attach(this, Holders.EmbeddedData.ReadInt32(71148) != 0);
            Holders.InstanceHolder0664.Register(this, MainTabs);
        }

        public override void InitPage()
        {
            BasicPage.InitPage();

            Holders.StaticHolder1407.Bind(this, InherentRiskTab,
                Holders.ContentTypeHost.Create(Holders.InhaerentesRisikoPageHandle.GetTypeHandle()), OnInhaerentesRisikoResultChanged);
            Holders.StaticHolder1407.Bind(this, SubPageTabOne,
                Holders.ContentTypeHost.Create(Holders.InhaerentesRisikoZielePageHandle.GetInhaerentesRisikoZielePageHandle()), OnSubPageResultChanged);
            Holders.StaticHolder1407.Bind(this, SubPageTabTwo,
                Holders.ContentTypeHost.Create(Holders.SonstigeAusleihungenKontrollRisikoTypeHelper.TypeHandleOfSonstigeAusleihungenKontrollRisikoPage()), OnSubPageResultChanged);
            Holders.StaticHolder1407.Bind(this, SubPageTabThree,
                Holders.ContentTypeHost.Create(Holders.FehlerrisikoRisikoPageTypeHelper.TypeHandleOfFehlerrisikoRisikoPage()), OnSubPageResultChanged);
            Holders.StaticHolder1407.Bind(this, SubPageTabFour,
                Holders.ContentTypeHost.Create(Holders.SonstigeAusleihungenEinzelfallPageTypeHandle.GetTypeHandle()), OnSubPageResultChanged);
            Holders.StaticHolder1407.Bind(this, SubPageTabFive,
                Holders.ContentTypeHost.Create(Holders.ApDeckblattPageHolder.GetApDeckblattPageTypeHandle()), OnSubPageResultChanged);
        }
    }
}
