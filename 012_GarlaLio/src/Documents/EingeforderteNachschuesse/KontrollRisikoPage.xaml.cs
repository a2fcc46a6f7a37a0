/*
 * WPF code-behind page with no logic of its own: the constructor only loads the XAML layout, and
 * everything else comes from KontrollRisikoBasicPage.
 */
using DocumentFormat.OpenXml.Packaging;
using log4net;
using MinoTia;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Services;
using System.Windows.Media.Media3D;
using Syncfusion.DocIO.DLS;
using GarlaLio.Documents.Helpers;
using Win32 = Microsoft.Win32;

namespace GarlaLio.Documents.EingeforderteNachschuesse;

/// <summary>
/// Interaktionslogik für KontrollRisikoPage.xaml
/// </summary>
public partial class KontrollRisikoPage : KontrollRisikoBasicPage
{
    public KontrollRisikoPage()
    {
        // Must run before any element named in the XAML is touched.
        InitializeComponent();
    }
}
