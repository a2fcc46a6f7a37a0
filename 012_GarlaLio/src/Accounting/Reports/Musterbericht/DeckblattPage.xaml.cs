using System.Windows;
using System.Windows.Controls;
using GarlaLio.Models.Entities;
using WpSoft.Properties;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class DeckblattPage : MusterberichtSubBasicPage
    {
        private Attachment _externalDocument;

        public override bool HasPageNumber => Settings.Default.MusterberichtControlDeckblattMitSeitenzahl;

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
                        // int.Parse throws if the setting is not a whole number. The lookup runs
                        // only for report type 0 with the external cover enabled.
                        _externalDocument = new AttachmentDa().TryGetById(
                            int.Parse(Settings.Default.MusterberichtDeckblattExternbericht)
                        );
                    }
                }
                return _externalDocument;
            }
        }

        /// <summary>
        /// Ermittelt, ob ein externes Deckblatt als Basis verwendet werden soll
        /// </summary>
        public bool UsesExternalDocument => S.Get<MusterberichtControl>(this).UseExternalDeckblatt;

        /// <summary>
        /// Ermittelt den Berichtstyp 0: für Musterberichte, 1: für bezuschusste Reports
        /// </summary>
        public int GetReportType()
        {
            return S.Get<MusterberichtControl>(this).ReportType;
        }

        public override void LoadPage()
        {
            LoadPageData();

            OpenAttachmentButton.Visibility = Visibility.Collapsed;
            // Report type 0 shows the text box grid and type 1 shows the attachment panel. Any
            // other value hides both.
            AttachmentGrid.Visibility = (S.Get<MusterberichtControl>(this).ReportType == 0) ? Visibility.Visible : Visibility.Collapsed;
            AttachmentPanel.Visibility = (S.Get<MusterberichtControl>(this).ReportType == 1) ? Visibility.Visible : Visibility.Collapsed;
            // Every call to LoadPage adds this handler again, so repeated loads open the
            // attachment more than once per click.
            if (S.Get<MusterberichtControl>(this).ReportType == 0)
                OpenAttachmentButton.PreviewMouseLeftButtonUp += OpenAttachmentButton_MouseLeftButtonUp;
        }

        private void OpenAttachmentButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (S.Get<MusterberichtControl>(this).ReportType == 0)
            {
                var aam = S.Get<IAttachmentManager<object>>();
                aam.OpenAttachment_PreviewMouseLeftButtonUp(S.Get<MusterberichtControl>(this), Settings.Default.MusterberichtDeckblattExternbericht != "0");
            }
        }

        public override void PrePrint()
        {
            base.PrePrint();

            // Each margin is rounded to two decimals, with midpoints away from zero, by way of
            // decimal, then narrowed to float; for example 12.345 becomes 12.35. Dividing by 1f
            // leaves the value unchanged.
            PageContent.Margin = new System.Windows.Thickness(
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.MarginLeft), 2, System.MidpointRounding.AwayFromZero) / 1f,
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.MarginTop), 2, System.MidpointRounding.AwayFromZero) / 1f,
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.MarginRight), 2, System.MidpointRounding.AwayFromZero) / 1f,
                (float)System.Math.Round(System.Convert.ToDecimal(ContentBorder.MarginBottom), 2, System.MidpointRounding.AwayFromZero) / 1f);

            // The frame is hidden only after its margins have been copied, so the printed page
            // keeps the adjusted spacing without showing the frame. Hidden keeps its layout space,
            // whereas Collapsed would not.
            ContentBorder.Visibility = Visibility.Hidden;
        }

        private void OpenAttachmentButton_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (S.Get<MusterberichtControl>(this).ReportType == 0)
            {
                var aam = S.Get<IAttachmentManager<object>>();
                bool success = aam.OpenAttachment_PreviewMouseLeftButtonDown(S.Get<MusterberichtControl>(this), Settings.Default.MusterberichtDeckblattExternbericht != "0");
            }
        }
    }
}
