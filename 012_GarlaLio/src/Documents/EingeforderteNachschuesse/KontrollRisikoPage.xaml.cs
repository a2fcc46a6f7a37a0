using DocumentFormat.OpenXml.Packaging;
using log4net;
using MinoTia;
using MinoTia.FileHandling;
using MinoTia.ListUtils;
using MinoTia.Office;
using MinoTia.Wpf.TemplateHandling;
using MinoTia.Xml;
using System.Windows;
using System.Windows.Controls;
using WpCommon.ALUtils;
using WpCommon.BetriebsstaettenGeraeteUndRaeume;
using GarlaLio.Controls.Prueffeld;
using GarlaLio.DataAccess;
using WpSoft.Datenspiegel;
using GarlaLio.Documents.MyListDatatableConversion;
using GarlaLio.Documents.Prueffeld;
using GarlaLio.Helpers;
using GarlaLio.Helpers.DatabaseHandling;
using GarlaLio.Helpers.DatabaseHandling.Connection;
using GarlaLio.Helpers.FileHandling;
using GarlaLio.Helpers.OpenXml;
using GarlaLio.Helpers.Prueffeld;
using GarlaLio.Models;
using WpSoft.PrintDocument;
using WpSoft.Repositories.Datenspiegel;
using GarlaLio.Services;
using static GarlaLio.Constants.PruefeldProperties;
using static GarlaLio.PrintDocument.TabCodiertKonstanten;
using System.Windows.Controls.DataVisualization.Charting;
using GarlaLio.Controls.Diagrams;
using WpCommon.Strahlenexposition2024;
using MinoTia.DateUtilities;
using System.Windows.Media.Media3D;
using WpSoft.ChartHelpers;
using GarlaLio.Documents.Backend.ChangedPrueffelder;
using Syncfusion.DocIO.DLS;
using GarlaLio.Documents.Backend;
using GarlaLio.Documents.Prüffelder.Shared;
using GarlaLio.Documents.Common;
using GarlaLio.Documents.Prüffelder;
using GarlaLio.Documents.Prüffelder.Specialized;
using GarlaLio.Documents.Prueffeldern.Base;
using GarlaLio.Documents.Prueffeldern;
using GarlaLio.Documents.RisikoAbweichung;
using GarlaLio.Documents.Systemmappe;
using WpSoft.Model.ExportData;
using GarlaLio.Documents.SQLData;
using GarlaLio.Documents.DocumentSignature;
using GarlaLio.Documents.Helpers;
using Win32 = Microsoft.Win32;

namespace GarlaLio.Documents.EingeforderteNachschuesse;

/// <summary>
/// Interaktionslogik für KontrollRisikoPage.xaml
/// </summary>
public partial class KontrollRisikoPage : KontrollRisikoBasicPage
{
    /// <summary>
    /// The layout and named groups come from the XAML; all behaviour sits in
    /// KontrollRisikoBasicPage. This page is loaded on demand by the main page's tab for control
    /// risk, so the constructor must stay parameterless.
    /// </summary>
    public KontrollRisikoPage()
    {
        // Must run first: it creates the named sections and the document signature control that
        // the base page fills, and they are null until this call.
        InitializeComponent();
    }
}
