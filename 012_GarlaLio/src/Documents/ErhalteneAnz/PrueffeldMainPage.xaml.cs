namespace GarlaLio.Documents.ErhalteneAnz {
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Prüfeldformular
    /// </summary>
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            Holders.StaticHolder75.Attach(this, true);

            Holders.InstanceHolder0664.Register(this, MainTabControl);
        }

        public override void InitPage()
        {
            Holders.SingletonHolder1033.Initialize(this);

            Holders.StaticHolder1407.Bind(this, FirstTab, Holders.ContentTypeHost.Create(Holders.InhaerentesRisikoPageHandle.GetTypeHandle()), new RoutedEventHandler(OnInhaerentesRisikoResultChanged));

            Holders.StaticHolder1407.Bind(this, SecondTab, Holders.ContentTypeHost.Create(Holders.InhaerentesRisikoZielePageHandle.GetInhaerentesRisikoZielePageHandle()), new RoutedEventHandler(OnSubPageResultChanged));

            Holders.StaticHolder1407.Bind(this, ThirdTab, Holders.ContentTypeHost.Create(Holders.ErhalteneAnzKontrollRisikoPageTypeHandle.TypeHandleOfErhalteneAnzKontrollRisikoPage()), new RoutedEventHandler(OnSubPageResultChanged));

            Holders.StaticHolder1407.Bind(this, FourthTab, Holders.ContentTypeHost.Create(Holders.FehlerrisikoRisikoPageTypeHelper.TypeHandleOfFehlerrisikoRisikoPage()), new RoutedEventHandler(OnSubPageResultChanged));

            Holders.StaticHolder1407.Bind(this, FifthTab, Holders.ContentTypeHost.Create(Holders.ErhalteneAnzEinzelfallPruefungPageTypeHandle.GetTypeHandle()), new RoutedEventHandler(OnSubPageResultChanged));

            Holders.StaticHolder1407.Bind(this, SixthTab, Holders.ContentTypeHost.Create(Holders.ApDeckblattPageHolder.GetApDeckblattPageTypeHandle()), new RoutedEventHandler(OnSubPageResultChanged));
        }
    }
}
