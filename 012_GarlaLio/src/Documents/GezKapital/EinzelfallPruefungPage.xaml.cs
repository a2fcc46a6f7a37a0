using System;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.GezKapital
{
    public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
    {
        public EinzelfallPruefungPage()
        {
            InitializeComponent();
        }

        public override void InitPage()
        {
            base.InitPage();
            var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                var mandant = WpSingleton.Instance.CurrentMandant;

                if (mandant.IsMitZwei != null && (bool)mandant.IsMitZwei)
                {
                    this.WarningPanel.Visibility = System.Windows.Visibility.Visible;
                    this.ApprovalPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (
                      (mandant.IsBeiraetKleiner2Personen != null && (bool)mandant.IsBeiraetKleiner2Personen)
                      || (mandant.IsKlEngagement != null && (bool)mandant.IsKlEngagement)
                      || (mandant.IsŢEngagement != null && (bool)mandant.IsŢEngagement)
                     )
                {
                    this.ApprovalPanel.Visibility = System.Windows.Visibility.Visible;
                    this.WarningPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.WarningPanel.Visibility = System.Windows.Visibility.Visible;
                    this.ApprovalPanel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            finally
            {
                if (db != null) db.Dispose();
            }
        }
    }
}
