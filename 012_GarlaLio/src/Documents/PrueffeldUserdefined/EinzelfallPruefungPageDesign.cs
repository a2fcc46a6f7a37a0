using System.Windows;
using System.Windows.Controls;
using MinoTia;
using WpSoft.Communication.EmailDispatcher;
using WpSoft.Database;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Interpreter;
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
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }
    }
}
