namespace GarlaLio.Documents.Personal;

using System.Windows;
using System.Windows.Controls;
using Helpers;
using Helpers.WpDocumentSignature;
using LinqToDB;
using Models;
using Models.Entities;
using GarlaLio;
using GarlaLio.DataAccess.Extensions;
using GarlaLio.Documents._WPDocSharedFunc;
using GarlaLio.Documents.Steuer.Steuerberater;
using GarlaLio.Interface.Constants;
using GarlaLio.Interface.Patch;
using GarlaLio.Interface.Reporting;

/// <summary>
/// Interaction logic for EinzelfallPruefungPage.xaml
/// </summary>
public partial class EinzelfallPruefungPage : EinzelfallPruefungBasicPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EinzelfallPruefungPage"/> class.
    /// </summary>
    public EinzelfallPruefungPage()
    {
        this.InitializeComponent();
        this.ShowVbFormattedText(true);
    }
}
