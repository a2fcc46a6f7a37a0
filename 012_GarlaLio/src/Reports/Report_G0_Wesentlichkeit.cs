/*
 * Builds a fixed A4 portrait report that shows one Container_Wesentlichkeit object and adds a
 * signature subreport at the end. InitializeComponent lays out the report header, the page header
 * and footer, a detail section and the report footer, and binds each box to a {Fields.*}
 * expression. setMyDataSource must be called before rendering. It swaps the design-time type for
 * the real object, sets the texts through inherited helpers and fills the subreport's parameters
 * by position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace GarlaLio.Reports
{
    public class Report_G0_Wesentlichkeit : Report_Basic
    {
        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        /// <summary>
        /// Its header and footer are hidden (Style.Visible false), so the group adds no visible
        /// rows. The header still has PrintOnEveryPage set.
        /// </summary>
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportHeaderSection reportHeader;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        private Telerik.Reporting.TextBox pageHeaderDocumentTitle;
        private Telerik.Reporting.TextBox reportHeaderDocumentTitle;
        private Telerik.Reporting.HtmlTextBox htbGrundsatz;
        private Telerik.Reporting.SubReport subReport1;
        /// <summary>
        /// Serves as the ReportSource of subReport1 and gets its nine parameter values from
        /// setMyDataSource.
        /// </summary>
        private SubReportDocumentSignature subReportDocumentSignature1;
        private Telerik.Reporting.TextBox textBoxStichtag;
        private Telerik.Reporting.TextBox textBoxMandant;
        private Telerik.Reporting.TextBox pageInfoTextBox;
        private Telerik.Reporting.HtmlTextBox htbUeberschriftTabelle;
        /// <summary>
        /// The digit after Zeile is the row: row 0 sits at y≈0.80 cm and rows 1–3 at about 1.53,
        /// 2.13 and 2.73 cm. The digit after Spalte is the column, from x=0 up to x≈15.4 cm. Row 0
        /// and column 0 bind to Header fields, and all other cells bind to Wert_ZnSm fields.
        /// </summary>
        private Telerik.Reporting.HtmlTextBox htbZeile0Spalte0;
        private Telerik.Reporting.HtmlTextBox htbZeile1Spalte0;
        private Telerik.Reporting.HtmlTextBox htbZeile2Spalte0;
        private Telerik.Reporting.HtmlTextBox htbZeile3Spalte0;
        private Telerik.Reporting.HtmlTextBox htbZeile0Spalte1;
        private Telerik.Reporting.HtmlTextBox htbZeile0Spalte3;
        private Telerik.Reporting.HtmlTextBox htbZeile0Spalte5;
        private Telerik.Reporting.HtmlTextBox htbZeile0Spalte2;
        private Telerik.Reporting.HtmlTextBox htbZeile0Spalte4;
        private Telerik.Reporting.HtmlTextBox htbZeile1Spalte4;
        private Telerik.Reporting.HtmlTextBox htbZeile1Spalte2;
        private Telerik.Reporting.HtmlTextBox htbZeile1Spalte5;
        private Telerik.Reporting.HtmlTextBox htbZeile1Spalte3;
        private Telerik.Reporting.HtmlTextBox htbZeile1Spalte1;
        private Telerik.Reporting.HtmlTextBox htbZeile2Spalte1;
        private Telerik.Reporting.HtmlTextBox htbZeile2Spalte3;
        private Telerik.Reporting.HtmlTextBox htbZeile2Spalte5;
        private Telerik.Reporting.HtmlTextBox htbZeile2Spalte2;
        private Telerik.Reporting.HtmlTextBox htbZeile2Spalte4;
        private Telerik.Reporting.HtmlTextBox htbZeile3Spalte4;
        private Telerik.Reporting.HtmlTextBox htbZeile3Spalte2;
        private Telerik.Reporting.HtmlTextBox htbZeile3Spalte5;
        private Telerik.Reporting.HtmlTextBox htbZeile3Spalte3;
        private Telerik.Reporting.HtmlTextBox htbZeile3Spalte1;
        private Telerik.Reporting.HtmlTextBox htbBegruendungAusschluss;
        private Telerik.Reporting.HtmlTextBox htbPrologNichtaufgriff;
        private Telerik.Reporting.HtmlTextBox htbTextWesentlichkeit;
        private Telerik.Reporting.HtmlTextBox htbWertWesentlichkeit;
        private Telerik.Reporting.HtmlTextBox htbTextNichtaufgriffsgrenze;
        private Telerik.Reporting.HtmlTextBox htbWertPruefungsdifferenz;
        private Telerik.Reporting.HtmlTextBox htbWertNichtaufgriffsgrenze;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.HtmlTextBox htbAttachments;
        private Telerik.Reporting.HtmlTextBox htbWertToleranz;
        private Telerik.Reporting.HtmlTextBox htbWertPruefungsdifferenzToleranz;
        private Telerik.Reporting.HtmlTextBox htbTextToleranz;
        private Telerik.Reporting.HtmlTextBox htbWertWesentlichkeitToleranz;
        private Telerik.Reporting.HtmlTextBox htbTextWesentlichkeitToleranz;
        private Telerik.Reporting.HtmlTextBox htbPrologToleranz;

        /// <summary>
        /// Builds only the layout. Nothing shows data until setMyDataSource has been called.
        /// </summary>
        public Report_G0_Wesentlichkeit()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// All sizes are in cm. The 18 cm content width fits A4's 21 cm width minus the 1 cm left
        /// and right margins, which leaves 19 cm. The ISupportInitialize BeginInit/EndInit pair
        /// wraps the whole configuration so the settings take effect together.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.labelsGroup = new Telerik.Reporting.Group();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.pageHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.textBoxStichtag = new Telerik.Reporting.TextBox();
            this.textBoxMandant = new Telerik.Reporting.TextBox();
            this.pageInfoTextBox = new Telerik.Reporting.TextBox();
            this.panel3 = new Telerik.Reporting.Panel();
            this.reportHeader = new Telerik.Reporting.ReportHeaderSection();
            this.reportHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.htbGrundsatz = new Telerik.Reporting.HtmlTextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.htbUeberschriftTabelle = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile0Spalte0 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile1Spalte0 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile2Spalte0 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile3Spalte0 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile0Spalte1 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile0Spalte3 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile0Spalte5 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile0Spalte2 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile0Spalte4 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile1Spalte4 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile1Spalte2 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile1Spalte5 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile1Spalte3 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile1Spalte1 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile2Spalte1 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile2Spalte3 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile2Spalte5 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile2Spalte2 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile2Spalte4 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile3Spalte4 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile3Spalte2 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile3Spalte5 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile3Spalte3 = new Telerik.Reporting.HtmlTextBox();
            this.htbZeile3Spalte1 = new Telerik.Reporting.HtmlTextBox();
            this.htbBegruendungAusschluss = new Telerik.Reporting.HtmlTextBox();
            this.htbPrologNichtaufgriff = new Telerik.Reporting.HtmlTextBox();
            this.htbTextWesentlichkeit = new Telerik.Reporting.HtmlTextBox();
            this.htbWertWesentlichkeit = new Telerik.Reporting.HtmlTextBox();
            this.htbTextNichtaufgriffsgrenze = new Telerik.Reporting.HtmlTextBox();
            this.htbWertPruefungsdifferenz = new Telerik.Reporting.HtmlTextBox();
            this.htbWertNichtaufgriffsgrenze = new Telerik.Reporting.HtmlTextBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this.htbWertToleranz = new Telerik.Reporting.HtmlTextBox();
            this.htbWertPruefungsdifferenzToleranz = new Telerik.Reporting.HtmlTextBox();
            this.htbTextToleranz = new Telerik.Reporting.HtmlTextBox();
            this.htbWertWesentlichkeitToleranz = new Telerik.Reporting.HtmlTextBox();
            this.htbTextWesentlichkeitToleranz = new Telerik.Reporting.HtmlTextBox();
            this.htbPrologToleranz = new Telerik.Reporting.HtmlTextBox();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.subReport1 = new Telerik.Reporting.SubReport();
            this.subReportDocumentSignature1 = new GarlaLio.Reports.SubReportDocumentSignature();
            this.htbAttachments = new Telerik.Reporting.HtmlTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // labelsGroupHeader
            // 
            this.labelsGroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            this.labelsGroupHeader.Style.Visible = false;
            // 
            // labelsGroupFooter
            // 
            this.labelsGroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.13229165971279144, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupFooter.Name = "labelsGroupFooter";
            this.labelsGroupFooter.Style.Visible = false;
            // 
            // labelsGroup
            // 
            this.labelsGroup.GroupFooter = this.labelsGroupFooter;
            this.labelsGroup.GroupHeader = this.labelsGroupHeader;
            // 
            // pageHeader
            // 
            this.pageHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7000000476837158, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderDocumentTitle});
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.PrintOnFirstPage = false;
            // 
            // pageHeaderDocumentTitle
            // 
            this.pageHeaderDocumentTitle.Name = "pageHeaderDocumentTitle";
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(12D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageHeaderDocumentTitle.StyleName = "PageInfo";
            this.pageHeaderDocumentTitle.Value = "reportNameTextBox";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = new Telerik.Reporting.Drawing.Unit(0.73000001907348633, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxStichtag,
            this.textBoxMandant,
            this.pageInfoTextBox,
            this.panel3});
            this.pageFooter.Name = "pageFooter";
            this.pageFooter.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dotted;
            // 
            // textBoxStichtag
            // 
            this.textBoxStichtag.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxStichtag.CanGrow = false;
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.12999999523162842, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Name = "textBoxStichtag";
            this.textBoxStichtag.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.5004029273986816, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.60000050067901611, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxStichtag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxStichtag.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStichtag.Value = "textBoxStichtag";
            // 
            // textBoxMandant
            // 
            this.textBoxMandant.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0036092756781727076, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.12999999523162842, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            // 
            // pageInfoTextBox
            // 
            this.pageInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.12999999523162842, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.0036091804504395, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            // 
            // panel3
            // 
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99989891052246, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000070333480835, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            // 
            // reportHeader
            // 
            this.reportHeader.Height = new Telerik.Reporting.Drawing.Unit(1.4000000953674316, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.reportHeaderDocumentTitle,
            this.htbGrundsatz});
            this.reportHeader.Name = "reportHeader";
            // 
            // reportHeaderDocumentTitle
            // 
            this.reportHeaderDocumentTitle.Name = "reportHeaderDocumentTitle";
            this.reportHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.reportHeaderDocumentTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderDocumentTitle.StyleName = "Title";
            this.reportHeaderDocumentTitle.Value = "titleTextBox";
            // 
            // htbGrundsatz
            // 
            this.htbGrundsatz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.70000016689300537, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Name = "htbGrundsatz";
            this.htbGrundsatz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18.000303268432617, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Value = "htbGrundsatz";
            // 
            // detail
            // 
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(6.5856251716613770, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbUeberschriftTabelle,
            this.htbZeile0Spalte0,
            this.htbZeile1Spalte0,
            this.htbZeile2Spalte0,
            this.htbZeile3Spalte0,
            this.htbZeile0Spalte1,
            this.htbZeile0Spalte3,
            this.htbZeile0Spalte5,
            this.htbZeile0Spalte2,
            this.htbZeile0Spalte4,
            this.htbZeile1Spalte4,
            this.htbZeile1Spalte2,
            this.htbZeile1Spalte5,
            this.htbZeile1Spalte3,
            this.htbZeile1Spalte1,
            this.htbZeile2Spalte1,
            this.htbZeile2Spalte3,
            this.htbZeile2Spalte5,
            this.htbZeile2Spalte2,
            this.htbZeile2Spalte4,
            this.htbZeile3Spalte4,
            this.htbZeile3Spalte2,
            this.htbZeile3Spalte5,
            this.htbZeile3Spalte3,
            this.htbZeile3Spalte1,
            this.htbBegruendungAusschluss,
            this.htbPrologNichtaufgriff,
            this.htbTextWesentlichkeit,
            this.htbWertWesentlichkeit,
            this.htbTextNichtaufgriffsgrenze,
            this.htbWertPruefungsdifferenz,
            this.htbWertNichtaufgriffsgrenze,
            this.panel1,
            this.htbWertToleranz,
            this.htbWertPruefungsdifferenzToleranz,
            this.htbTextToleranz,
            this.htbWertWesentlichkeitToleranz,
            this.htbTextWesentlichkeitToleranz,
            this.htbPrologToleranz});
            this.detail.Name = "detail";
            // 
            // htbUeberschriftTabelle
            // 
            this.htbUeberschriftTabelle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00010002215276472270, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.095624811947345734, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbUeberschriftTabelle.Name = "htbUeberschriftTabelle";
            this.htbUeberschriftTabelle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbUeberschriftTabelle.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbUeberschriftTabelle.Style.Font.Bold = true;
            this.htbUeberschriftTabelle.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbUeberschriftTabelle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbUeberschriftTabelle.Value = "{Fields.UeberschriftTabelle}";
            // 
            // htbZeile0Spalte0
            // 
            this.htbZeile0Spalte0.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.992122068069875E-05, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.795624852180481, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte0.Name = "htbZeile0Spalte0";
            this.htbZeile0Spalte0.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte0.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile0Spalte0.Value = "{Fields.HeaderSpalte0}";
            // 
            // htbZeile1Spalte0
            // 
            this.htbZeile1Spalte0.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00010012308484874666, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5283175706863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte0.Name = "htbZeile1Spalte0";
            this.htbZeile1Spalte0.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.9999995231628418, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte0.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile1Spalte0.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile1Spalte0.Value = "{Fields.HeaderZeile1}";
            // 
            // htbZeile2Spalte0
            // 
            this.htbZeile2Spalte0.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.1285178661346436, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte0.Name = "htbZeile2Spalte0";
            this.htbZeile2Spalte0.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.0000996589660645, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59960019588470459, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte0.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile2Spalte0.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile2Spalte0.Value = "{Fields.HeaderZeile2}";
            // 
            // htbZeile3Spalte0
            // 
            this.htbZeile3Spalte0.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.7283194065093994, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte0.Name = "htbZeile3Spalte0";
            this.htbZeile3Spalte0.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.0000996589660645, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59960019588470459, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte0.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile3Spalte0.Value = "{Fields.HeaderZeile3}";
            // 
            // htbZeile0Spalte1
            // 
            this.htbZeile0Spalte1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(4.0001997947692871, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.79562610387802124, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte1.Name = "htbZeile0Spalte1";
            this.htbZeile0Spalte1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte1.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile0Spalte1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile0Spalte1.Value = "{Fields.HeaderSpalte1}";
            // 
            // htbZeile0Spalte3
            // 
            this.htbZeile0Spalte3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.3506002426147461, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.7956248521804809, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte3.Name = "htbZeile0Spalte3";
            this.htbZeile0Spalte3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte3.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile0Spalte3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile0Spalte3.Value = "{Fields.HeaderSpalte3}";
            // 
            // htbZeile0Spalte5
            // 
            this.htbZeile0Spalte5.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.401101112365723, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.79562443494796753, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte5.Name = "htbZeile0Spalte5";
            this.htbZeile0Spalte5.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.6000018119812012, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte5.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile0Spalte5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile0Spalte5.Value = "{Fields.HeaderSpalte5}";
            // 
            // htbZeile0Spalte2
            // 
            this.htbZeile0Spalte2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.0004000663757324, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.79522556066513062, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte2.Name = "htbZeile0Spalte2";
            this.htbZeile0Spalte2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3499999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.60040050745010376, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte2.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile0Spalte2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile0Spalte2.Value = "{Fields.HeaderSpalte2}";
            // 
            // htbZeile0Spalte4
            // 
            this.htbZeile0Spalte4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.050900459289551, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.79562568664550781, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte4.Name = "htbZeile0Spalte4";
            this.htbZeile0Spalte4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3499999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile0Spalte4.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbZeile0Spalte4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile0Spalte4.Value = "{Fields.HeaderSpalte4}";
            // 
            // htbZeile1Spalte4
            // 
            this.htbZeile1Spalte4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.049696922302246, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5283191204071045, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte4.Name = "htbZeile1Spalte4";
            this.htbZeile1Spalte4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3500003814697266, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile1Spalte4.Value = "{Fields.[Wert_Z1S4]}";
            // 
            // htbZeile1Spalte2
            // 
            this.htbZeile1Spalte2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(6.9991970062255859, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5283191204071045, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte2.Name = "htbZeile1Spalte2";
            this.htbZeile1Spalte2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3500003814697266, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59959948062896729, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile1Spalte2.Value = "{Fields.[Wert_Z1S2]}";
            // 
            // htbZeile1Spalte5
            // 
            this.htbZeile1Spalte5.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.399897575378418, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5283182859420776, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte5.Name = "htbZeile1Spalte5";
            this.htbZeile1Spalte5.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.600001811981201, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile1Spalte5.Value = "{Fields.[Wert_Z1S5]}";
            // 
            // htbZeile1Spalte3
            // 
            this.htbZeile1Spalte3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.349396705627441, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5283175706863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte3.Name = "htbZeile1Spalte3";
            this.htbZeile1Spalte3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile1Spalte3.Value = "{Fields.[Wert_Z1S3]}";
            // 
            // htbZeile1Spalte1
            // 
            this.htbZeile1Spalte1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(3.9990968704223633, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5283182859420776, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte1.Name = "htbZeile1Spalte1";
            this.htbZeile1Spalte1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.9998998641967773, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile1Spalte1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile1Spalte1.Value = "{Fields.[Wert_Z1S1]}";
            // 
            // htbZeile2Spalte1
            // 
            this.htbZeile2Spalte1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(3.9989967346191406, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.1281182765960693, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte1.Name = "htbZeile2Spalte1";
            this.htbZeile2Spalte1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile2Spalte1.Value = "{Fields.[Wert_Z2S1]}";
            // 
            // htbZeile2Spalte3
            // 
            this.htbZeile2Spalte3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.349396705627441, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.1281182765960693, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte3.Name = "htbZeile2Spalte3";
            this.htbZeile2Spalte3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.9999985694885254, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile2Spalte3.Value = "{Fields.[Wert_Z2S3]}";
            // 
            // htbZeile2Spalte5
            // 
            this.htbZeile2Spalte5.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.399897575378418, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.1285195350646973, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte5.Name = "htbZeile2Spalte5";
            this.htbZeile2Spalte5.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.6000034809112549, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile2Spalte5.Value = "{Fields.[Wert_Z2S5]}";
            // 
            // htbZeile2Spalte2
            // 
            this.htbZeile2Spalte2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(6.9991970062255859, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.127718448638916, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte2.Name = "htbZeile2Spalte2";
            this.htbZeile2Spalte2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3500003814697266, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile2Spalte2.Value = "{Fields.[Wert_Z2S2]}";
            // 
            // htbZeile2Spalte4
            // 
            this.htbZeile2Spalte4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.049696922302246, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.1285195350646973, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte4.Name = "htbZeile2Spalte4";
            this.htbZeile2Spalte4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3500003814697266, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile2Spalte4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile2Spalte4.Value = "{Fields.[Wert_Z2S4]}";
            // 
            // htbZeile3Spalte4
            // 
            this.htbZeile3Spalte4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.050900459289551, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.72871994972229, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte4.Name = "htbZeile3Spalte4";
            this.htbZeile3Spalte4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3500003814697266, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.htbZeile3Spalte4.Value = "{Fields.[Wert_Z3S4]}";
            // 
            // htbZeile3Spalte2
            // 
            this.htbZeile3Spalte2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.0004000663757324, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.727918863296509, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte2.Name = "htbZeile3Spalte2";
            this.htbZeile3Spalte2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.3500003814697266, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile3Spalte2.Value = "{Fields.[Wert_Z3S2]}";
            // 
            // htbZeile3Spalte5
            // 
            this.htbZeile3Spalte5.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.401101112365723, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.72871994972229, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte5.Name = "htbZeile3Spalte5";
            this.htbZeile3Spalte5.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.6000034809112549, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile3Spalte5.Value = "{Fields.[Wert_Z3S5]}";
            // 
            // htbZeile3Spalte3
            // 
            this.htbZeile3Spalte3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.3506002426147461, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.72871994972229, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte3.Name = "htbZeile3Spalte3";
            this.htbZeile3Spalte3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.9999985694885254, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile3Spalte3.Value = "{Fields.[Wert_Z3S3]}";
            // 
            // htbZeile3Spalte1
            // 
            this.htbZeile3Spalte1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(4.00029993057251, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.727918863296509, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte1.Name = "htbZeile3Spalte1";
            this.htbZeile3Spalte1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.9998998641967773, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbZeile3Spalte1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbZeile3Spalte1.Value = "{Fields.[Wert_Z3S1]}";
            // 
            // htbBegruendungAusschluss
            // 
            this.htbBegruendungAusschluss.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(3.3956243991851807, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbBegruendungAusschluss.Name = "htbBegruendungAusschluss";
            this.htbBegruendungAusschluss.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18.0011043548584, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.40457427501678467, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbBegruendungAusschluss.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbBegruendungAusschluss.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbBegruendungAusschluss.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbBegruendungAusschluss.Value = "{Fields.BegruendungAusschlussWesentlichkeit}";
            // 
            // htbPrologNichtaufgriff
            // 
            this.htbPrologNichtaufgriff.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0035075377672910690, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(5.175426006317139, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbPrologNichtaufgriff.Name = "htbPrologNichtaufgriff";
            this.htbPrologNichtaufgriff.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99909782409668, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.31019937992095947, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbPrologNichtaufgriff.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbPrologNichtaufgriff.Style.Font.Bold = false;
            this.htbPrologNichtaufgriff.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbPrologNichtaufgriff.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbPrologNichtaufgriff.Value = "{Fields.PrologNichtaufgriffsgrenze}";
            // 
            // htbTextWesentlichkeit
            // 
            this.htbTextWesentlichkeit.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0035075377672910690, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(5.585624694824219, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextWesentlichkeit.Name = "htbTextWesentlichkeit";
            this.htbTextWesentlichkeit.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(5.399500370025635, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextWesentlichkeit.Value = "{Fields.TextWesentlichkeit}";
            // 
            // htbWertWesentlichkeit
            // 
            this.htbWertWesentlichkeit.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.3541088104248047, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(5.585624694824219, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertWesentlichkeit.Name = "htbWertWesentlichkeit";
            this.htbWertWesentlichkeit.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.4992990493774414, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertWesentlichkeit.Value = "{Fields.WertWesentlichkeit}";
            // 
            // htbTextNichtaufgriffsgrenze
            // 
            this.htbTextNichtaufgriffsgrenze.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.3541078567504883, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(5.585624694824219, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextNichtaufgriffsgrenze.Name = "htbTextNichtaufgriffsgrenze";
            this.htbTextNichtaufgriffsgrenze.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(6D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextNichtaufgriffsgrenze.Value = "{Fields.TextNichtaufgriffsgrenze}";
            // 
            // htbWertPruefungsdifferenz
            // 
            this.htbWertPruefungsdifferenz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.8536081314086914, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(5.585624694824219, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertPruefungsdifferenz.Name = "htbWertPruefungsdifferenz";
            this.htbWertPruefungsdifferenz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.5003000497817993, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertPruefungsdifferenz.Value = "{Fields.WertPruefungsdifferenz}";
            // 
            // htbWertNichtaufgriffsgrenze
            // 
            this.htbWertNichtaufgriffsgrenze.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.35430812835693, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(5.585624694824219, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertNichtaufgriffsgrenze.Name = "htbWertNichtaufgriffsgrenze";
            this.htbWertNichtaufgriffsgrenze.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.6004006862640381, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertNichtaufgriffsgrenze.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbWertNichtaufgriffsgrenze.Value = "{Fields.WertNichtaufgriffsgrenze}";
            // 
            // panel1
            // 
            this.panel1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.3958264589309692, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18.0011043548584, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.13229165971279144, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.panel1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            // 
            // htbWertToleranz
            // 
            this.htbWertToleranz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(15.348236083984375, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.285624980926514, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertToleranz.Name = "htbWertToleranz";
            this.htbWertToleranz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.6004006862640381, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertToleranz.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htbWertToleranz.Value = "{Fields.WertToleranz}";
            // 
            // htbWertPruefungsdifferenzToleranz
            // 
            this.htbWertPruefungsdifferenzToleranz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.8340692520141602, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.285624980926514, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertPruefungsdifferenzToleranz.Name = "htbWertPruefungsdifferenzToleranz";
            this.htbWertPruefungsdifferenzToleranz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.5003000497817993, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertPruefungsdifferenzToleranz.Value = "{Fields.WertPruefungsdifferenzToleranz}";
            // 
            // htbTextToleranz
            // 
            this.htbTextToleranz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.342194557189941, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.285624980926514, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextToleranz.Name = "htbTextToleranz";
            this.htbTextToleranz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(6D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextToleranz.Value = "{Fields.TextToleranz}";
            // 
            // htbWertWesentlichkeitToleranz
            // 
            this.htbWertWesentlichkeitToleranz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.3469862937927246, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.285624980926514, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertWesentlichkeitToleranz.Name = "htbWertWesentlichkeitToleranz";
            this.htbWertWesentlichkeitToleranz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.4992990493774414, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.59999972581863403, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbWertWesentlichkeitToleranz.Value = "{Fields.WertWesentlichkeitToleranz}";
            // 
            // htbTextWesentlichkeitToleranz
            // 
            this.htbTextWesentlichkeitToleranz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0024029540363699198, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.285624980926514, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextWesentlichkeitToleranz.Name = "htbTextWesentlichkeitToleranz";
            this.htbTextWesentlichkeitToleranz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(5.399500370025635, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbTextWesentlichkeitToleranz.Value = "{Fields.TextWesentlichkeitToleranz}";
            // 
            // htbPrologToleranz
            // 
            this.htbPrologToleranz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0035075377672910690, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(3.975224733352661, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbPrologToleranz.Name = "htbPrologToleranz";
            this.htbPrologToleranz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99909782409668, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.31019937992095947, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbPrologToleranz.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbPrologToleranz.Style.Font.Bold = false;
            this.htbPrologToleranz.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbPrologToleranz.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbPrologToleranz.Value = "{Fields.PrologToleranz}";
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.Height = new Telerik.Reporting.Drawing.Unit(3.8001999855041504, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.subReport1,
            this.htbAttachments});
            this.reportFooterSection1.Name = "reportFooterSection1";
            // 
            // subReport1
            // 
            this.subReport1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0035075377672910690, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.867908060550689697, Telerik.Reporting.Drawing.UnitType.Cm));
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
            this.subReport1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18.000402450561523, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.93209171295166, Telerik.Reporting.Drawing.UnitType.Cm));
            this.subReport1.Style.Visible = true;
            // 
            // htbAttachments
            // 
            this.htbAttachments.Name = "htbAttachments";
            this.htbAttachments.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.999900817871094, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.86770826578140259, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.htbAttachments.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbAttachments.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            // 
            // Report_G0_Wesentlichkeit
            // 
            this.DataSource = typeof(GarlaLio.Reports.Container_Wesentlichkeit);
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            this.labelsGroup});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.labelsGroupHeader,
            this.labelsGroupFooter,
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
            this.Style.Visible = true;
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
            this.Width = new Telerik.Reporting.Drawing.Unit(18.003910064697266, Telerik.Reporting.Drawing.UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        /// <summary>
        /// Must run after construction and before rendering, because the subreport parameters start
        /// as null.
        /// </summary>
        public void setMyDataSource(ref Container_Wesentlichkeit AItemsList)
        {
            // Replaces the design-time DataSource, which is only a type, with this instance so
            // that every {Fields.*} expression reads its properties.
            this.DataSource = AItemsList;
            // These helpers are inherited from Report_Basic and fill the header text, the titles,
            // the attachments box and the footer's client and date boxes.
            this.SetzeGrundsatz(AItemsList.HeaderGrundsatz);
            this.SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);
            this.setzeAttachmentsListe(AItemsList.AttachmentsListe);
            this.SetzeMandantStichtag();

            // Parameter indexes follow the order of the Parameters.Add calls in
            // InitializeComponent, so reordering those calls mismatches the values. For example,
            // if BearbeitetAmIstGesetzt() returns false, index 0 (ParaBearbeitetAm) becomes ""
            // whatever BearbeitetAm holds. Otherwise it gets the date formatted by
            // ToShortDateString for the current culture.
            if (AItemsList.BearbeitetAmIstGesetzt())
            {
                this.subReport1.Parameters[0].Value = AItemsList.BearbeitetAm.ToShortDateString();
            }
            else
            {
                this.subReport1.Parameters[0].Value = "";
            }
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
            // Indexes 6 to 8 map to ParaIstFertig, ParaOrdnerAblage and ParaNotYetFinishedText,
            // and their values are passed through unchanged.
            this.subReport1.Parameters[6].Value = AItemsList.IstFertigBearbeitet;
            this.subReport1.Parameters[7].Value = AItemsList.OrdnerAblage;
            this.subReport1.Parameters[8].Value = AItemsList.istNochNichtFertigText;
        }
    }
}
