/*
 * Builds a Telerik report for a question list with four checkbox rows per question. Each detail
 * row shows question HTML, up to four label and checkbox pairs, and a statement. Rows are nested
 * under groups on Gruppierung2 and then Gruppierung1, below a caption header that repeats on every
 * page. The constructor builds the layout through InitializeComponent. Callers then pass a
 * container to setMyDataSource, which binds it and fills the captions, the result and attachment
 * texts, and the nine signature subreport parameters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace GarlaLio.Reports
{
    /// <summary>
    /// Summary description for Report_G2__RTP__4CHB_U_L__RTP.
    /// </summary>
    public class Report_G2__RTP__4CHB_U_L__RTP : Report_Basic
    {
        /// <summary>
        /// This header's group has no grouping expression and is set to print on every page, so the
        /// three column captions repeat on each page. setMyDataSource overwrites their designer
        /// placeholder texts.
        /// </summary>
        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        private Telerik.Reporting.TextBox chbCaptionTextBox;
        private Telerik.Reporting.TextBox stellungnahmeCaptionTextBox;
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        private Telerik.Reporting.Group labelsGroup;
        /// <summary>
        /// A conditional rule hides this header when Gruppierung2 is DBNull. The matching footer is
        /// hidden when Gruppierung2_Ergebnis is DBNull.
        /// </summary>
        private Telerik.Reporting.GroupHeaderSection gruppierung2GroupHeader;
        private Telerik.Reporting.TextBox gruppierung2DataTextBox;
        private Telerik.Reporting.GroupFooterSection gruppierung2GroupFooter;
        private Telerik.Reporting.Group gruppierung2Group;
        /// <summary>
        /// A conditional rule hides this header when Gruppierung1 is DBNull. The footer of this
        /// group is always hidden.
        /// </summary>
        private Telerik.Reporting.GroupHeaderSection gruppierung1GroupHeader;
        private Telerik.Reporting.TextBox gruppierung1DataTextBox;
        private Telerik.Reporting.GroupFooterSection gruppierung1GroupFooter;
        private Telerik.Reporting.Group gruppierung1Group;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportHeaderSection reportHeader;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox chbText1DataTextBox;
        private Telerik.Reporting.TextBox chbText2DataTextBox;
        private Telerik.Reporting.TextBox chbText3DataTextBox;
        private Telerik.Reporting.HtmlTextBox htbFrageText;
        private Telerik.Reporting.HtmlTextBox htbStellungnahme;
        /// <summary>
        /// Bound to chbValue3 and drawn in the third row beside chbText3. It is hidden when
        /// chbText3 is DBNull. checkBox2 and checkBox3 fill the first and second rows from
        /// chbValue1 and chbValue2, and they have no hiding rule.
        /// </summary>
        private Telerik.Reporting.CheckBox checkBox1;
        private Telerik.Reporting.CheckBox checkBox2;
        private Telerik.Reporting.CheckBox checkBox3;
        private Telerik.Reporting.TextBox frageTextCaptionTextBox;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        private Telerik.Reporting.HtmlTextBox htbGrundsatz;
        private Telerik.Reporting.HtmlTextBox htbErgebnis;
        /// <summary>
        /// Its nine parameters are added in a fixed order, and setMyDataSource addresses them by
        /// index 0 to 8. Reordering those Add calls would send values to the wrong parameter.
        /// </summary>
        private Telerik.Reporting.SubReport subReport1;
        private Telerik.Reporting.TextBox textBoxStichtag;
        private Telerik.Reporting.TextBox textBoxMandant;
        private Telerik.Reporting.TextBox pageInfoTextBox;
        private SubReportDocumentSignature subReportDocumentSignature1;
        private Telerik.Reporting.TextBox pageHeaderPageTitle;
        private Telerik.Reporting.TextBox pageHeaderDocumentTitle;
        private Telerik.Reporting.TextBox reportHeaderPageTitle;
        private Telerik.Reporting.TextBox reportHeaderDocumentTitle;
        private Telerik.Reporting.HtmlTextBox htbGruppierung2Ergebnis;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.Panel panel2;
        private Telerik.Reporting.HtmlTextBox htbErgebnis2;
        private Telerik.Reporting.HtmlTextBox htbErgebnis3;
        private Telerik.Reporting.HtmlTextBox htbAttachments;
        /// <summary>
        /// Fourth row, bound to chbValue4. It is hidden when chbText4 is DBNull.
        /// </summary>
        private Telerik.Reporting.CheckBox checkBox4;
        private Telerik.Reporting.TextBox chbText4DataTextBox;

        public Report_G2__RTP__4CHB_U_L__RTP()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule5 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule6 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule7 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.frageTextCaptionTextBox = new Telerik.Reporting.TextBox();
            this.chbCaptionTextBox = new Telerik.Reporting.TextBox();
            this.stellungnahmeCaptionTextBox = new Telerik.Reporting.TextBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this.labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.labelsGroup = new Telerik.Reporting.Group();
            this.gruppierung2GroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.gruppierung2DataTextBox = new Telerik.Reporting.TextBox();
            this.gruppierung2GroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.htbGruppierung2Ergebnis = new Telerik.Reporting.HtmlTextBox();
            this.gruppierung2Group = new Telerik.Reporting.Group();
            this.gruppierung1GroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.gruppierung1DataTextBox = new Telerik.Reporting.TextBox();
            this.gruppierung1GroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.gruppierung1Group = new Telerik.Reporting.Group();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.pageHeaderPageTitle = new Telerik.Reporting.TextBox();
            this.pageHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.textBoxStichtag = new Telerik.Reporting.TextBox();
            this.textBoxMandant = new Telerik.Reporting.TextBox();
            this.pageInfoTextBox = new Telerik.Reporting.TextBox();
            this.panel3 = new Telerik.Reporting.Panel();
            this.reportHeader = new Telerik.Reporting.ReportHeaderSection();
            this.htbGrundsatz = new Telerik.Reporting.HtmlTextBox();
            this.reportHeaderPageTitle = new Telerik.Reporting.TextBox();
            this.reportHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.chbText1DataTextBox = new Telerik.Reporting.TextBox();
            this.chbText2DataTextBox = new Telerik.Reporting.TextBox();
            this.chbText3DataTextBox = new Telerik.Reporting.TextBox();
            this.htbFrageText = new Telerik.Reporting.HtmlTextBox();
            this.htbStellungnahme = new Telerik.Reporting.HtmlTextBox();
            this.checkBox1 = new Telerik.Reporting.CheckBox();
            this.checkBox2 = new Telerik.Reporting.CheckBox();
            this.checkBox3 = new Telerik.Reporting.CheckBox();
            this.panel2 = new Telerik.Reporting.Panel();
            this.checkBox4 = new Telerik.Reporting.CheckBox();
            this.chbText4DataTextBox = new Telerik.Reporting.TextBox();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.htbErgebnis = new Telerik.Reporting.HtmlTextBox();
            this.subReport1 = new Telerik.Reporting.SubReport();
            this.subReportDocumentSignature1 = new GarlaLio.Reports.SubReportDocumentSignature();
            this.htbErgebnis2 = new Telerik.Reporting.HtmlTextBox();
            this.htbErgebnis3 = new Telerik.Reporting.HtmlTextBox();
            this.htbAttachments = new Telerik.Reporting.HtmlTextBox();

            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.labelsGroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7860413193702698D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.frageTextCaptionTextBox,
            this.chbCaptionTextBox,
            this.stellungnahmeCaptionTextBox,
            this.panel1});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            this.labelsGroupHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.frageTextCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.frageTextCaptionTextBox.Name = "frageTextCaptionTextBox";
            this.frageTextCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(6D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.frageTextCaptionTextBox.Style.Font.Bold = true;
            this.frageTextCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.frageTextCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.frageTextCaptionTextBox.StyleName = "Caption";
            this.frageTextCaptionTextBox.Value = "FrageText";
            this.chbCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(6.299999713897705D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbCaptionTextBox.Name = "chbCaptionTextBox";
            this.chbCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.79979944229126D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbCaptionTextBox.Style.Font.Bold = true;
            this.chbCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.chbCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.chbCaptionTextBox.StyleName = "Caption";
            this.chbCaptionTextBox.Value = "chbText";
            this.stellungnahmeCaptionTextBox.Culture = new System.Globalization.CultureInfo("");
            this.stellungnahmeCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(11.09999942779541D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.stellungnahmeCaptionTextBox.Name = "stellungnahmeCaptionTextBox";
            this.stellungnahmeCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(6.899899959564209D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.stellungnahmeCaptionTextBox.Style.Font.Bold = true;
            this.stellungnahmeCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.stellungnahmeCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.stellungnahmeCaptionTextBox.StyleName = "Caption";
            this.stellungnahmeCaptionTextBox.Value = "Stellungnahme";
            this.panel1.Anchor = ((Telerik.Reporting.AnchorStyles)((Telerik.Reporting.AnchorStyles.Bottom | Telerik.Reporting.AnchorStyles.Left)));
            this.panel1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00010012308484874666D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6716662645339966D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.999797821044922D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.13229165971279144D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.labelsGroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupFooter.Name = "labelsGroupFooter";
            this.labelsGroupFooter.Style.Visible = false;
            this.labelsGroup.GroupFooter = this.labelsGroupFooter;
            this.labelsGroup.GroupHeader = this.labelsGroupHeader;
            this.labelsGroup.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppierung2", Telerik.Reporting.Data.FilterOperator.Equal, System.DBNull.Value)});
            formattingRule1.Style.Visible = false;
            this.gruppierung2GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.gruppierung2GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppierung2GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppierung2DataTextBox});
            this.gruppierung2GroupHeader.Name = "gruppierung2GroupHeader";
            this.gruppierung2DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppierung2DataTextBox.Name = "gruppierung2DataTextBox";
            this.gruppierung2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.94698143005371D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppierung2DataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.gruppierung2DataTextBox.Style.Font.Bold = true;
            this.gruppierung2DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.gruppierung2DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.gruppierung2DataTextBox.StyleName = "Data";
            this.gruppierung2DataTextBox.Value = "=Fields.Gruppierung2";
            formattingRule2.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.[Gruppierung2_Ergebnis]", Telerik.Reporting.Data.FilterOperator.Equal, System.DBNull.Value)});
            formattingRule2.Style.Visible = false;
            this.gruppierung2GroupFooter.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule2});
            this.gruppierung2GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.38562485575675964D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppierung2GroupFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbGruppierung2Ergebnis});
            this.gruppierung2GroupFooter.Name = "gruppierung2GroupFooter";
            this.gruppierung2GroupFooter.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.gruppierung2GroupFooter.Style.Visible = true;
            this.htbGruppierung2Ergebnis.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.11427515745162964D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGruppierung2Ergebnis.Name = "htbGruppierung2Ergebnis";
            this.htbGruppierung2Ergebnis.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18.00291633605957D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGruppierung2Ergebnis.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.htbGruppierung2Ergebnis.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.30000001192092896D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbGruppierung2Ergebnis.Style.Visible = true;
            this.htbGruppierung2Ergebnis.Value = "{Fields.[Gruppierung2_Ergebnis]}";
            this.gruppierung2Group.GroupFooter = this.gruppierung2GroupFooter;
            this.gruppierung2Group.GroupHeader = this.gruppierung2GroupHeader;
            this.gruppierung2Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Gruppierung2")});
            this.gruppierung2Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            formattingRule3.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppierung1", Telerik.Reporting.Data.FilterOperator.Equal, System.DBNull.Value)});
            formattingRule3.Style.Visible = false;
            this.gruppierung1GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule3});
            this.gruppierung1GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppierung1GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppierung1DataTextBox});
            this.gruppierung1GroupHeader.Name = "gruppierung1GroupHeader";
            this.gruppierung1DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.05291656404733658D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppierung1DataTextBox.Name = "gruppierung1DataTextBox";
            this.gruppierung1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.94698143005371D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppierung1DataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.gruppierung1DataTextBox.Style.Font.Bold = true;
            this.gruppierung1DataTextBox.StyleName = "Data";
            this.gruppierung1DataTextBox.Value = "=Fields.Gruppierung1";
            this.gruppierung1GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppierung1GroupFooter.Name = "gruppierung1GroupFooter";
            this.gruppierung1GroupFooter.Style.Visible = false;
            this.gruppierung1Group.GroupFooter = this.gruppierung1GroupFooter;
            this.gruppierung1Group.GroupHeader = this.gruppierung1GroupHeader;
            this.gruppierung1Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Gruppierung1")});
            this.gruppierung1Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            this.pageHeader.Height = new Telerik.Reporting.Drawing.Unit(1.2999999523162842D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderPageTitle,
            this.pageHeaderDocumentTitle});
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.PrintOnFirstPage = false;
            this.pageHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageHeaderPageTitle.Name = "pageHeaderPageTitle";
            this.pageHeaderPageTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderPageTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageHeaderPageTitle.Style.Font.Bold = true;
            this.pageHeaderPageTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(12D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageHeaderPageTitle.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeaderPageTitle.Value = "pageHeaderPageTitle";
            this.pageHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6001999378204346D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Name = "pageHeaderDocumentTitle";
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageHeaderDocumentTitle.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeaderDocumentTitle.StyleName = "PageInfo";
            this.pageHeaderDocumentTitle.Value = "pageHeaderDocumentTitle";
            this.pageFooter.Height = new Telerik.Reporting.Drawing.Unit(0.6400012969970703D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxStichtag,
            this.textBoxMandant,
            this.pageInfoTextBox,
            this.panel3});
            this.pageFooter.Name = "pageFooter";
            this.pageFooter.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageFooter.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBoxStichtag.Anchor = ((Telerik.Reporting.AnchorStyles)(((Telerik.Reporting.AnchorStyles.Left | Telerik.Reporting.AnchorStyles.Top)
                        | Telerik.Reporting.AnchorStyles.Bottom)));
            this.textBoxStichtag.CanGrow = false;
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Name = "textBoxStichtag";
            this.textBoxStichtag.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.500402927398682D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000005006790161D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxStichtag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxStichtag.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStichtag.Value = "textBoxStichtag";
            this.textBoxMandant.Anchor = ((Telerik.Reporting.AnchorStyles)(((Telerik.Reporting.AnchorStyles.Left | Telerik.Reporting.AnchorStyles.Top)
                        | Telerik.Reporting.AnchorStyles.Bottom)));
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            this.pageInfoTextBox.Anchor = Telerik.Reporting.AnchorStyles.None;
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.953319787979126D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99989891052246D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000070333480835D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            this.reportHeader.Height = new Telerik.Reporting.Drawing.Unit(1.5D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbGrundsatz,
            this.reportHeaderPageTitle,
            this.reportHeaderDocumentTitle});
            this.reportHeader.Name = "reportHeader";
            this.htbGrundsatz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.3000001907348633D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Name = "htbGrundsatz";
            this.htbGrundsatz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.12999999523162842D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.htbGrundsatz.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.30000001192092896D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbGrundsatz.Value = "htbGrundsatz";
            this.reportHeaderPageTitle.Name = "reportHeaderPageTitle";
            this.reportHeaderPageTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderPageTitle.Style.Font.Bold = true;
            this.reportHeaderPageTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(13D, Telerik.Reporting.Drawing.UnitType.Point);
            this.reportHeaderPageTitle.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportHeaderPageTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderPageTitle.Value = "reportHeaderPageTitle";
            this.reportHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000834465027D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Name = "reportHeaderDocumentTitle";
            this.reportHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5998000502586365D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.reportHeaderDocumentTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(12D, Telerik.Reporting.Drawing.UnitType.Point);
            this.reportHeaderDocumentTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderDocumentTitle.StyleName = "Title";
            this.reportHeaderDocumentTitle.Value = "reportHeaderDocumentTitle";
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(2.8852078914642334D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.chbText1DataTextBox,
            this.chbText2DataTextBox,
            this.chbText3DataTextBox,
            this.htbFrageText,
            this.htbStellungnahme,
            this.checkBox1,
            this.checkBox2,
            this.checkBox3,
            this.panel2,
            this.checkBox4,
            this.chbText4DataTextBox});
            this.detail.Name = "detail";
            this.detail.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.chbText1DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(6.299999713897705D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15687502920627594D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText1DataTextBox.Name = "chbText1DataTextBox";
            this.chbText1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.999800205230713D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText1DataTextBox.StyleName = "Data";
            this.chbText1DataTextBox.Value = "=Fields.chbText1";
            this.chbText2DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(6.299999713897705D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.7568750381469727D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText2DataTextBox.Name = "chbText2DataTextBox";
            this.chbText2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.999800205230713D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText2DataTextBox.StyleName = "Data";
            this.chbText2DataTextBox.Value = "=Fields.chbText2";
            formattingRule4.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.chbText3", Telerik.Reporting.Data.FilterOperator.Equal, System.DBNull.Value)});
            formattingRule4.Style.Visible = false;
            this.chbText3DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule4});
            this.chbText3DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(6.299999713897705D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.3568750619888306D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText3DataTextBox.Name = "chbText3DataTextBox";
            this.chbText3DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.999800205230713D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText3DataTextBox.StyleName = "Data";
            this.chbText3DataTextBox.Value = "=Fields.chbText3";
            this.htbFrageText.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.1568751037120819D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbFrageText.Name = "htbFrageText";
            this.htbFrageText.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(5.947083473205566D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.4001994132995605D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbFrageText.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbFrageText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.htbFrageText.StyleName = "Data";
            this.htbFrageText.Value = "{Fields.FrageText}";
            this.htbStellungnahme.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(11.09999942779541D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15687502920627594D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbStellungnahme.Name = "htbStellungnahme";
            this.htbStellungnahme.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(6.900000095367432D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.4001994132995605D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbStellungnahme.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbStellungnahme.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.htbStellungnahme.StyleName = "Data";
            this.htbStellungnahme.Value = "{Fields.Stellungnahme}";
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            formattingRule5.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.chbText3", Telerik.Reporting.Data.FilterOperator.Equal, System.DBNull.Value)});
            formattingRule5.Style.Visible = false;
            this.checkBox1.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.checkBox1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.300000190734863D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.3568753004074097D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.8000004291534424D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599999725818634D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1.Value = "= Fields.chbValue3";
            this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.300000190734863D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.1568751037120819D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.8000004291534424D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599999725818634D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2.Value = "= Fields.chbValue1";
            this.checkBox3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.300000190734863D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.7566753625869751D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.8000004291534424D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599999725818634D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox3.Value = "= Fields.chbValue2";
            this.panel2.Anchor = ((Telerik.Reporting.AnchorStyles)(((Telerik.Reporting.AnchorStyles.Bottom | Telerik.Reporting.AnchorStyles.Left)
                        | Telerik.Reporting.AnchorStyles.Right)));
            this.panel2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.6851072311401367D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel2.Name = "panel2";
            this.panel2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18.000402450561523D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.19999989867210388D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.checkBox4.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            formattingRule6.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.chbText4", Telerik.Reporting.Data.FilterOperator.Equal, System.DBNull.Value)});
            formattingRule6.Style.Visible = false;
            this.checkBox4.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule6});
            this.checkBox4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.300000190734863D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.957076072692871D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.8000004291534424D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599999725818634D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox4.Value = "= Fields.chbValue4";
            formattingRule7.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.chbText3", Telerik.Reporting.Data.FilterOperator.Equal, System.DBNull.Value)});
            formattingRule7.Style.Visible = false;
            this.chbText4DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule7});
            this.chbText4DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(6.299999713897705D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.9570752382278442D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText4DataTextBox.Name = "chbText4DataTextBox";
            this.chbText4DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.999800205230713D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.chbText4DataTextBox.StyleName = "Data";
            this.chbText4DataTextBox.Value = "=Fields.chbText4";
            this.reportFooterSection1.Height = new Telerik.Reporting.Drawing.Unit(6.067708492279053D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbErgebnis,
            this.subReport1,
            this.htbErgebnis2,
            this.htbErgebnis3,
            this.htbAttachments});
            this.reportFooterSection1.Name = "reportFooterSection1";
            this.htbErgebnis.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05999999865889549D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis.Name = "htbErgebnis";
            this.htbErgebnis.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis.Value = "htbErgebnis";
            this.subReport1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.0677084922790527D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.subReport1.Name = "subReport1";
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaBearbeitetAm", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaBearbeitetVon", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaGenehmigtAm", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaGenehmigtVon", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaReviewedAm", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaReviewedVon", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaIstFertig", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaOrdnerAblage", null));
            this.subReport1.Parameters.Add(new Telerik.Reporting.Parameter("ParaNotYetFinishedText", null));
            this.subReport1.ReportSource = this.subReportDocumentSignature1;
            this.subReport1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18.000402450561523D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.967191219329834D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.subReport1.Style.Visible = true;
            this.htbErgebnis2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.2800000011920929D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis2.Name = "htbErgebnis2";
            this.htbErgebnis2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis2.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.htbErgebnis2.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis2.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis2.Value = "htbErgebnis";
            this.htbErgebnis3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.47999998927116394D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis3.Name = "htbErgebnis3";
            this.htbErgebnis3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.htbErgebnis3.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis3.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis3.Value = "htbErgebnis";
            this.htbAttachments.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.7677083015441895D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Name = "htbAttachments";
            this.htbAttachments.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.999900817871094D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000030100345612D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbAttachments.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbAttachments.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.DataSource = typeof(GarlaLio.Reports.Container_G2__RTP__3CHB_U_L__RTP);
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            this.labelsGroup,
            this.gruppierung2Group,
            this.gruppierung1Group});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.labelsGroupHeader,
            this.labelsGroupFooter,
            this.gruppierung2GroupHeader,
            this.gruppierung2GroupFooter,
            this.gruppierung1GroupHeader,
            this.gruppierung1GroupFooter,
            this.pageHeader,
            this.pageFooter,
            this.reportHeader,
            this.detail,
            this.reportFooterSection1});
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = new Telerik.Reporting.Drawing.Unit(1.5D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Left = new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Right = new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Top = new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Title")});
            styleRule1.Style.Color = System.Drawing.Color.Black;
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Italic = false;
            styleRule1.Style.Font.Name = "Arial";
            styleRule1.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(13D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule1.Style.Font.Strikeout = false;
            styleRule1.Style.Font.Underline = false;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption")});
            styleRule2.Style.Color = System.Drawing.Color.Black;
            styleRule2.Style.Font.Name = "Arial";
            styleRule2.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Data")});
            styleRule3.Style.Font.Name = "Arial";
            styleRule3.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("PageInfo")});
            styleRule4.Style.Font.Name = "Arial";
            styleRule4.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4});
            this.Width = new Telerik.Reporting.Drawing.Unit(18.053319931030273D, Telerik.Reporting.Drawing.UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
        /// <summary>
        /// Call this after construction, because the body needs subReport1's parameters, which
        /// InitializeComponent creates. The argument is never reassigned, so ref does not change
        /// what the caller holds.
        /// </summary>
        public void setMyDataSource(ref Container_G2__RTP__3CHB_U_L__RTP AItemsList)
        {
            // Sets the report data source before the header, footer and caption values are filled
            // in.
            base.DataSource = AItemsList;
            // Überschriften
            this.SetzeGrundsatz(AItemsList.HeaderGrundsatz);
            this.SetzeErgebnis(AItemsList.FooterErgebnis, AItemsList.FooterErgebnis2, AItemsList.FooterErgebnis3);
            this.frageTextCaptionTextBox.Value = AItemsList.HeaderColumn1;
            this.chbCaptionTextBox.Value = AItemsList.HeaderColumn2;
            this.stellungnahmeCaptionTextBox.Value = AItemsList.HeaderColumn3;
            this.SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);
            this.setzeAttachmentsListe(AItemsList.AttachmentsListe);

            // Stichtag und Mandant
            this.SetzeMandantStichtag();

            // Unterlagen
            if (AItemsList.BearbeitetAmIstGesetzt())
            {
                // ToShortDateString formats with the current culture. When the date is not set, an
                // empty string is passed instead, so no default date is printed.
                this.subReport1.Parameters[0].Value = AItemsList.BearbeitetAm.ToShortDateString();
            }
            else
            {
                this.subReport1.Parameters[0].Value = "";
            }
            // The name values are passed unchanged, with no check for being set.
            this.subReport1.Parameters[1].Value = AItemsList.BearbeitetVon;
            if (AItemsList.GenehmigtAmIstGesetzt())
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
            // Indices 6 to 8 take the finished flag, the filing folder and the not-yet-finished
            // text, matching ParaIstFertig, ParaOrdnerAblage and ParaNotYetFinishedText.
            this.subReport1.Parameters[6].Value = AItemsList.IstFertigBearbeitet;
            this.subReport1.Parameters[7].Value = AItemsList.OrdnerAblage;
            this.subReport1.Parameters[8].Value = AItemsList.istNochNichtFertigText;
        }
    }
}
