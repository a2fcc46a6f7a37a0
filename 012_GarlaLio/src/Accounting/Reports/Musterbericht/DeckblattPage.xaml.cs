using System;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Services.Attachments.Opening;
using WpSoft.Properties;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class DeckblattPage : MusterberichtSubBasicPage
    {
        private Attachment _externalDocument;

        public override bool HasPageNumber => Settings.Default.MusterberichtControlDeckblattMitSeitenzahl;

        /// <summary>
        /// Builds the cover from its XAML; the main page sets the rest when it hosts the page. The
        /// cover is no chapter, so it has no default chapter number.
        /// </summary>
        public DeckblattPage()
            : base("DeckblattPage", null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Berichtstyp 0: Musterbericht, 1: bezuschusster Report. Nothing sets it (the report
        /// control that held it is not part of this product), so it stays 0.
        /// </summary>
        public int ReportType { get; set; }

        /// <summary>
        /// Whether the external cover is used; nothing sets it, so it stays false.
        /// </summary>
        public bool UseExternalDeckblatt { get; set; }

        /// <summary>
        /// Das externe Deckblatt
        /// </summary>
        public Attachment ExternalDocument
        {
            get
            {
                // The result is cached only once it is not null, so a failed lookup is tried again
                // on the next read.
                if (_externalDocument == null)
                {
                    if (GetReportType() == 0 && UsesExternalDocument)
                    {
                        // Guid.Parse throws if the setting is no attachment id. The lookup runs
                        // only for report type 0 with the external cover enabled.
                        using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
                        _externalDocument = db.Attachments.Find(
                            Guid.Parse(Settings.Default.MusterberichtDeckblattExternbericht)
                        );
                    }
                }
                return _externalDocument;
            }
        }

        /// <summary>
        /// Ermittelt, ob ein externes Deckblatt als Basis verwendet werden soll
        /// </summary>
        public bool UsesExternalDocument => UseExternalDeckblatt;

        /// <summary>
        /// The description editor of the cover (the rich text box in ContentBorder; the border's own
        /// name scope lets the XAML give it no name), which the main page hides for printing and
        /// shows again afterwards.
        /// </summary>
        public MinoTia.SynRichTextBoxResetable DescriptionEditor => (MinoTia.SynRichTextBoxResetable)ContentBorder.Content;

        /// <summary>
        /// Ermittelt den Berichtstyp 0: für Musterberichte, 1: für bezuschusste Reports
        /// </summary>
        public int GetReportType()
        {
            return ReportType;
        }

        public override void LoadPage()
        {
            base.LoadPage();

            OpenAttachmentButton.Visibility = Visibility.Collapsed;
            // Report type 0 shows the text box grid and type 1 shows the attachment panel. Any
            // other value hides both.
            AttachmentGrid.Visibility = (ReportType == 0) ? Visibility.Visible : Visibility.Collapsed;
            AttachmentPanel.Visibility = (ReportType == 1) ? Visibility.Visible : Visibility.Collapsed;
            // Every call to LoadPage adds this handler again, so repeated loads open the
            // attachment more than once per click.
            if (ReportType == 0)
                OpenAttachmentButton.PreviewMouseLeftButtonUp += OpenAttachmentButton_MouseLeftButtonUp;
        }

        private void OpenAttachmentButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ReportType == 0)
            {
                var aam = ServiceLocator.Current.GetInstance<IAttachmentOpeningService>();
                if (Settings.Default.MusterberichtDeckblattExternbericht != "0" && ExternalDocument != null)
                    aam.OpenAttachment(ExternalDocument.WpDocumentId.GetValueOrDefault(), ExternalDocument, this);
            }
        }

        public override void PrePrint()
        {
            base.PrePrint();

            // Each margin is rounded to two decimals, with midpoints away from zero, by way of
            // decimal, then narrowed to float; for example 12.345 becomes 12.35. Dividing by 1f
            // leaves the value unchanged.
            RootDock.Margin = new System.Windows.Thickness(
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.BorderLeft), 2, System.MidpointRounding.AwayFromZero) / 1f,
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.BorderTop), 2, System.MidpointRounding.AwayFromZero) / 1f,
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.BorderRight), 2, System.MidpointRounding.AwayFromZero) / 1f,
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.BorderBottom), 2, System.MidpointRounding.AwayFromZero) / 1f);

            // The frame is hidden only after its margins have been copied, so the printed page
            // keeps the adjusted spacing without showing the frame. Hidden keeps its layout space,
            // whereas Collapsed would not.
            ContentBorder.Visibility = Visibility.Hidden;
        }

        private void OpenAttachmentButton_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ReportType == 0)
            {
                var aam = ServiceLocator.Current.GetInstance<IAttachmentOpeningService>();
                if (Settings.Default.MusterberichtDeckblattExternbericht != "0" && ExternalDocument != null)
                    aam.OpenAttachment(ExternalDocument.WpDocumentId.GetValueOrDefault(), ExternalDocument, this);
            }
        }
    }
}
