namespace GarlaLio.Documents.Personal;

using System.Windows;
using System.Windows.Controls;
using Helpers;
using Helpers.WpDocumentSignature;
using LinqToDB;
using Models;
using Models.Entities;
using GarlaLio;
using GarlaLio.Interface.Constants;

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
        // Builds the controls declared in the XAML; named elements stay null until this has run.
        this.InitializeComponent();
    }
}
