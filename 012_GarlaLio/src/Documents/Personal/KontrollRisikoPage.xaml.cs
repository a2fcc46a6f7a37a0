/*
 * Sets the provision group on the control-risk page to visible or collapsed, based on whether the
 * current annual statement's pensions-provision document is checked, and then runs the base page
 * initialization.
 */
namespace GarlaLio.Documents.Personal;

using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using CommonServiceLocator;
using Models;
using Models.Entities;
using GarlaLio;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Interface.Constants;

/// <summary>
/// Interaction logic for KontrollRisikoPage.xaml
/// </summary>
public partial class KontrollRisikoPage : KontrollRisikoBasicPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="KontrollRisikoPage"/> class.
    /// </summary>
    public KontrollRisikoPage()
    {
        this.InitializeComponent();
    }

    public override void InitPage()
    {
        // With no matching document, the group stays visible.
        var isWpD = true;
        using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
        {
            // Assumes a current annual statement is set; only the first document matching it and
            // the pensions-provision default id is used.
            var document = db.WpDocuments.FirstOrDefault(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss!.Id &&
                                                        x.WpDefaultDocumentId == WpDefaultDocumentGuid.RueckstellungenFuerPensionen);
            if (document != null)
            {
                isWpD = document.IsChecked;
            }
        }

        this.ProvisionGroup.Visibility = isWpD ? Visibility.Visible : Visibility.Collapsed;
        // Base initialization runs after the visibility has been set.
        base.InitPage();
    }
}
