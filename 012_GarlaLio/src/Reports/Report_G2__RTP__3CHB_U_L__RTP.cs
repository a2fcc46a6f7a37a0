/*
 * Fills a designer-built report from a Container_G2__RTP__3CHB_U_L__RTP. The constructor builds
 * the layout. setMyDataSource then sets the data source, fills the header, footer, column
 * captions, titles, attachments and client/date footer text through helpers, and passes nine
 * values by position to the signature subreport. setMyDataSource must run after the constructor,
 * because it writes to controls that InitializeComponent creates.
 */
namespace GarlaLio.Reports
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    
    /// <summary>
    /// Summary description for Report_G2__RTP__3CHB_U_L__RTP.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class Report_G2__RTP__3CHB_U_L__RTP : Report_Basic
    {
        public Report_G2__RTP__3CHB_U_L__RTP()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }

        public void setMyDataSource(ref Container_G2__RTP__3CHB_U_L__RTP AItemsList)
        {

            // Replaces the designer's type-only DataSource with the instance, so expressions such
            // as Fields.Gruppierung1 read this container's rows.
            this.DataSource = AItemsList;


            SetzeGrundsatz(AItemsList.HeaderGrundsatz);



            SetzeErgebnis(AItemsList.FooterErgebnis,AItemsList.FooterErgebnis2,AItemsList.FooterErgebnis3);

            frageTextCaptionTextBox.Value = AItemsList.HeaderColumn1;
            chbCaptionTextBox.Value = AItemsList.HeaderColumn2;

            stellungnahmeCaptionTextBox.Value = AItemsList.HeaderColumn3;

            SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);

            setzeAttachmentsListe(AItemsList.AttachmentsListe);


            SetzeMandantStichtag();


            // Parameters are read by index, so indexes 0 to 8 must match the order they were added
            // in InitializeComponent; reordering there shifts every value. A date that is not set
            // is passed as an empty string.
            if (AItemsList.BearbeitetAmIstGesetzt())
            {
                // ToShortDateString formats the date with the current culture.
                subReport1.Parameters[0].Value = AItemsList.BearbeitetAm.ToShortDateString();
            }
            else 
            {
                subReport1.Parameters[0].Value = "";
            }

            subReport1.Parameters[1].Value = AItemsList.BearbeitetVon;

            if (AItemsList.GenehmigtAmIstGesetzt())
            {
                subReport1.Parameters[2].Value = AItemsList.GenehmigtAm.ToShortDateString();
            }
            else 
            {
                subReport1.Parameters[2].Value = "";
            }

            subReport1.Parameters[3].Value = AItemsList.GenehmigtVon;


            if (AItemsList.ReviewedAmIstGesetzt())
            {
              subReport1.Parameters[4].Value = AItemsList.ReviewedAm.ToShortDateString();
            }
            else
            {
                subReport1.Parameters[4].Value = "";
            }

            subReport1.Parameters[5].Value = AItemsList.ReviewedVon;


            subReport1.Parameters[6].Value = AItemsList.IstFertigBearbeitet;


			subReport1.Parameters[7].Value = AItemsList.OrdnerAblage;


			subReport1.Parameters[8].Value = AItemsList.istNochNichtFertigText;

        }
    }
}
