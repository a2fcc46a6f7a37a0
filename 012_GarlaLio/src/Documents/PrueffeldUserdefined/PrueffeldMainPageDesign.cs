using System.Windows;
using System.Windows.Controls;
using WpSoft.Communication.EmailDispatcher;
using WpSoft.Database;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Interpreter;
using GarlaLio.Documents.PrueffeldUserdefined.ViewModels;
using WpSoft.GeneralSettings;
using GarlaLio.Helpers.Liabilities;
using GarlaLio.DataAccess.Models.Entities;
using GarlaLio.DataAccess.Models.Enums;
using GarlaLio.Models;
using WpSoft.Notifications;
using WpSoft.UserManagement;
using GarlaLio.Extensions;
using WpSoft.Utilities;

namespace GarlaLio.Documents.PrueffeldUserdefined
{
    public partial class PrueffeldMainPage : PrueffeldMainBasicPage
    {
        public PrueffeldMainPage()
        {
            InitializeComponent();
            TabControl_Initialized(MainTabControl);
        }

        public override void InitPage()
        {
            InitMain();
            AddSubPageTab(InherentRiskTab, typeof(InhaerentesRisikoPage), OnInhaerentesRisikoResultChanged);
            AddSubPageTab(ControlTab, typeof(InhaerentesRisikoZielePage), OnSubPageResultChanged);
            AddSubPageTab(MeasuresTab, typeof(KontrollRisikoPage), OnSubPageResultChanged);
            AddSubPageTab(ReviewTab, typeof(FehlerrisikoRisikoPage), OnSubPageResultChanged);
            AddSubPageTab(ConclusionTab, typeof(EinzelfallPruefungPage), OnSubPageResultChanged);
            AddSubPageTab(SignatureTab, typeof(ApDeckblattPage), OnSubPageResultChanged);
        }

    }
}
