using DocumentFormat.OpenXml.Packaging;
using log4net;
using MinoTia;
using MinoTia.FileHandling;
using MinoTia.Office;
using MinoTia.Wpf.TemplateHandling;
using System.Windows;
using System.Windows.Controls;
using WpCommon.ALUtils;
using GarlaLio.Controls.Vorabeinschaetzung;
using GarlaLio.DataAccess;
using WpSoft.Datenspiegel;
using GarlaLio.Documents.MyListDatatableConversion;
using GarlaLio.Documents.Prueffeld;
using WpSoft.Framework;
using GarlaLio.Helpers;
using GarlaLio.Helpers.DatabaseHandling;
using GarlaLio.Helpers.DatabaseHandling.Connection;
using GarlaLio.Helpers.FileHandling;
using GarlaLio.Helpers.OpenXml;
using GarlaLio.Models;
using WpSoft.Settings;
using WpSoft.ViewModels;
using static GarlaLio.Constants.PruefeldProperties;
using static GarlaLio.PrintDocument.TabCodiertKonstanten;
using DocumentSignature = GarlaLio.Models.DocumentSignature;
using MinoTia.ListUtils;
using MinoTia.DateUtilities;
using WpSoft.Repositories.Datenspiegel;
using GarlaLio.Helpers.DocumentHandling;
using WpSoft.Dialogs;
using GarlaLio.Documents.DocumentSignature;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.SQLData;

namespace GarlaLio.Documents.EigeneAnteile;

/// <summary>
/// Interaktionslogik für EinzelfallPruefungPage.xaml
/// </summary>
public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
{
    /// <summary>
    /// Case-by-case check page; the layout with the pre-assessment notes and the signature comes
    /// from the XAML, and the logic sits in EinzelfallPruefungBasicPage.
    /// </summary>
    public EinzelfallPruefungPage()
    {
        // Must run before the base page touches the named controls, because they are only created
        // here.
        InitializeComponent();
    }
}
