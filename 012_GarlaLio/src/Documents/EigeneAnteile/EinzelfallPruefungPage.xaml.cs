/*
 * WPF code-behind page that adds no logic beyond loading its XAML layout, so its behaviour comes
 * from EinzelfallPruefungBasicPage.
 */
using DocumentFormat.OpenXml.Packaging;
using log4net;
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents.EigeneAnteile;

/// <summary>
/// Interaktionslogik für EinzelfallPruefungPage.xaml
/// </summary>
public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
{
    public EinzelfallPruefungPage()
    {
        // Loads the markup before any named element on the page is used.
        InitializeComponent();
    }
}
