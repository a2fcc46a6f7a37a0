/*
 * Handles a page where changing any radio checkbox rebuilds the result, and the page's follow-up
 * display depends on consent and the selections. InitPage hooks up those checkboxes and binds the
 * content grid to the main page view model. RefreshResult rebuilds the result, then updates the
 * status texts, the signature's finish state and the signature section from it. SavePage hands
 * over export text, runs the base save, then signals a change to FremdeBetriebsstaetten.
 */
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.GesamtU;

public partial class InformationUndKommunikationPage : WpGesamtUBasicPage
{
    public InformationUndKommunikationPage()
    {
        InitializeComponent();
        Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), Holders.AttachmentExportDefault.ShowAttachments(this));
    }

    public override void InitPage()
    {
        InitializeComponent();
        // Every SynRadioCheckBox in the logical tree is subscribed, so any change calls
        // CreateResult.
        UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList()
            .ForEach(scb => scb.ValueChanged += RiscCheckBox_ValueChanged);
        EnableResultPanel();
        contentGrid.DataContext = wpMainPageVM;
    }

    public override void RefreshResult()
    {
        CreateResult();
        // This runs after CreateResult, so the danger-level and finish checks read the rebuilt
        // result.
        cbbPrueferInformiertUeberAmpelkategorie_ValueChanged();
        EnableResultPanel();
    }

    private void RiscCheckBox_ValueChanged(object sender, RoutedEventArgs e)
    {
        CreateResult();
    }

    private void cbPrueferEinverstanden_ValueChanged(object sender, RoutedEventArgs e)
    {
        cbbPrueferInformiertUeberAmpelkategorie_ValueChanged();
    }

    private void cbbPrueferInformiertUeberAmpelkategorie_ValueChanged()
    {
        UsedHoursActive(false);

        // The status texts show only when consent is checked and at least one checkbox in
        // checkBoxPanel is checked. Otherwise they stay collapsed from the reset above.
        if (consentCheckBox.IsChecked is true && 
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(checkBoxPanel).FirstOrDefault(scb => scb.IsChecked is true) is not null)
        {
            UsedHoursActive(true);
        }

        documentSignature.CanBeFinished = CheckCanBeFinished();
        
        // A danger level of 4 shows the section, while 3 or below hides it. Hidden still keeps its
        // layout space.
        signatureSection.Visibility = wpMainPageVM.Result.OverAllDangerLevelId > 3 ? Visibility.Visible : Visibility.Hidden;
    }

    private void UsedHoursActive(bool used)
    {
        statusTextTwo.Visibility = statusTextOne.Visibility = used ? Visibility.Visible : Visibility.Collapsed;
    }

    public override void SavePage()
    {
        Holders.ExportTextHandover.HandOver(this, "InformationUndKommunikation");
        base.SavePage();
        wpMainPageVM.Result.OnPropertyChanged(nameof(wpMainPageVM.Result.FremdeBetriebsstaetten));
    }
}
