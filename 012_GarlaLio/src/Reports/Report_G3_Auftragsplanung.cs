/*
 * Fills the landscape report built in InitializeComponent from a Container_G3_Auftragsplanung. The
 * container supplies the report rows, the column captions and subcaptions, the titles, the
 * attachment list and the values for the signature subreport. The three footer assessment texts
 * come from the first row that carries them. Callers create the report and then call
 * setMyDataSource; until then the captions keep the placeholder texts set in the designer.
 */
namespace GarlaLio.Reports
{
    using System.ComponentModel;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    
    public partial class Report_G3_Auftragsplanung : Report_Basic
    {
      
        public Report_G3_Auftragsplanung()
        {
            //
            // Necessary for the support of the Visual Studio Report Designer.
            //
            InitializeComponent();
            // Allows only landscape output, which matches the Landscape page setting in
            // InitializeComponent.
            this.supportsLandscape = true;
            this.supportsPortrait = false;
            this.DefaultOrientationPortrait = false;
        }

        /// <summary>
        /// Binds the container as the data source and copies its header values onto the designed
        /// text boxes, so it must run before the report is rendered.
        /// </summary>
        public void setMyDataSource(ref Container_G3_Auftragsplanung AItemsList)
        {
            this.DataSource =  AItemsList;
            this.postentextCaptionTextBox.Value = AItemsList.HeaderColumnPostenText;
            this.postenVorhandenNotwendigCaptionTextBox.Value = AItemsList.HeaderColumnPostenVorhandenNotwendig;
            this.pruefer1CaptionTextBox.Value = AItemsList.HeaderColumn3;
            this.pruefer2CaptionTextBox.Value = AItemsList.HeaderColumn4;
            this.pruefer3CaptionTextBox.Value = AItemsList.HeaderColumn5;
            this.pruefer4CaptionTextBox.Value = AItemsList.HeaderColumn6;
            this.pruefer5CaptionTextBox.Value = AItemsList.HeaderColumn7;
            this.pruefer6CaptionTextBox.Value = AItemsList.HeaderColumn8;

            this.pruefer1SubCaptionTextBox.Value = AItemsList.SubHeaderColumn3;
            this.pruefer2SubCaptionTextBox.Value = AItemsList.SubHeaderColumn4;
            this.pruefer3SubCaptionTextBox.Value = AItemsList.SubHeaderColumn5;
            this.pruefer4SubCaptionTextBox.Value = AItemsList.SubHeaderColumn6;
            this.pruefer5SubCaptionTextBox.Value = AItemsList.SubHeaderColumn7;
            this.pruefer6SubCaptionTextBox.Value = AItemsList.SubHeaderColumn8;

            
            // Find returns the first row where both texts are non-null. If no row qualifies, all
            // three footer boxes keep their placeholder values. The Ja/Nein text is copied without
            // a null check.
            Zeile_G3_Auftragsplanung combinedLine = AItemsList.Find(line => line.VorabeinschaetzungText1 != null && line.VorabeinschaetzungText2 != null);
            if (combinedLine != null)
            {
                this.vorabeinschaetzung1.Value = combinedLine.VorabeinschaetzungText1;
                this.vorabeinschaetzung2.Value = combinedLine.VorabeinschaetzungText2;
                this.vorabeinschaetzungJaNein.Value = combinedLine.VorabeinschaetzungTextJa;
            }
            this.SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);
            this.setzeAttachmentsListe(AItemsList.AttachmentsListe);

            this.SetzeMandantStichtag();
            // Makes the signature subreport as wide as this report (27 cm in the designer) so it
            // spans the full printable width.
            this.subReport1.ReportSource.Width = this.Width;


            // Indexes follow the order the designer adds the parameters: 0 ParaBearbeitetAm
            // through 8 ParaNotYetFinishedText. Reordering either list sends values to the wrong
            // parameter. An unset date is passed as an empty string rather than a formatted date.
            if (AItemsList.BearbeitetAmIstGesetzt())
            {
                this.subReport1.Parameters[0].Value = AItemsList.BearbeitetAm.ToShortDateString();
            }
            else
            {
                this.subReport1.Parameters[0].Value = "";
            }

            
            this.subReport1.Parameters[1].Value =  AItemsList.BearbeitetVon;
            if ( AItemsList.GenehmigtAmIstGesetzt())
            {
                this.subReport1.Parameters[2].Value = AItemsList.GenehmigtAm.ToShortDateString();
            }
            else
            {
                this.subReport1.Parameters[2].Value = "";
            }
            
            this.subReport1.Parameters[3].Value = AItemsList.GenehmigtVon;


            if (AItemsList.ReviewedAmIstGesetzt())
            {
                this.subReport1.Parameters[4].Value = AItemsList.ReviewedAm.ToShortDateString();
            }
            else
            {
                this.subReport1.Parameters[4].Value = "";
            }
            
            this.subReport1.Parameters[5].Value = AItemsList.ReviewedVon;
            this.subReport1.Parameters[6].Value = AItemsList.IstFertigBearbeitet;
            this.subReport1.Parameters[7].Value = AItemsList.OrdnerAblage;
            this.subReport1.Parameters[8].Value = AItemsList.istNochNichtFertigText;

        }
    }
}
