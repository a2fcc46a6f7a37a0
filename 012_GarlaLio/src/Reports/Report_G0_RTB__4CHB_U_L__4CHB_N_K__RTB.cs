/*
 * Lays out an A4 portrait Telerik report with a report header, a column header repeated on every
 * page, one detail row per item and a report footer with result texts, an attachment list and a
 * signature subreport. The detail row shows a description, a statement, four labelled checkboxes
 * stacked at 0.5 cm steps, and four more checkboxes side by side under the
 * Ausw./Best./Vollst./Bew. labels. The constructor builds the layout. setMyDataSource then binds a
 * container, fills texts and subreport parameters, and can collapse two of the four side-by-side
 * columns. setzeSeitenausrichtung widens items by the base class's scaling factor when the
 * orientation changes.
 */
namespace GarlaLio.Reports
{
    using System;
    using System.Collections.Generic;
    using IEnumerable = System.Collections.IEnumerable;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ISupportInitialize = System.ComponentModel.ISupportInitialize;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    
    /// <summary>
    /// Summary description for Report_G0_RTB__4CHB_U_L__4CHB_N_K__RTB.
    /// </summary>
    public partial class Report_G0_RTB__4CHB_U_L__4CHB_N_K__RTB : Report_Basic
    {
        public Report_G0_RTB__4CHB_U_L__4CHB_N_K__RTB()
        {
			//
			// Required for telerik Reporting designer support
			//
            InitializeComponent();
			// Marks this report as able to switch to landscape; the widths are adjusted in
			// setzeSeitenausrichtung below.
			supportsLandscape = true;
        }
    }
}

namespace GarlaLio.Reports
{
    partial class Report_G0_RTB__4CHB_U_L__4CHB_N_K__RTB
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - 
        /// do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.textBoxBewertung = new Telerik.Reporting.TextBox();
            this.textBoxVollstaendigkeit = new Telerik.Reporting.TextBox();
            this.textBoxBestand = new Telerik.Reporting.TextBox();
            this.textBoxAusweis = new Telerik.Reporting.TextBox();
            this.tbHeaderStellungnahme = new Telerik.Reporting.TextBox();
            this.tbHeaderRisikobeurteilungDetail = new Telerik.Reporting.TextBox();
            this.tbHeaderRisikoBeurteilung = new Telerik.Reporting.TextBox();
            this.tbHeaderBeurteilungsgegenstand = new Telerik.Reporting.TextBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this.labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.labelsGroup = new Telerik.Reporting.Group();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.pageHeaderPageTitle = new Telerik.Reporting.TextBox();
            this.pageHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.pageInfoTextBox = new Telerik.Reporting.TextBox();
            this.textBoxMandant = new Telerik.Reporting.TextBox();
            this.textBoxStichtag = new Telerik.Reporting.TextBox();
            this.panel3 = new Telerik.Reporting.Panel();
            this.reportHeader = new Telerik.Reporting.ReportHeaderSection();
            this.reportHeaderPageTitle = new Telerik.Reporting.TextBox();
            this.htbGrundsatz = new Telerik.Reporting.HtmlTextBox();
            this.reportHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.htbBeurteilungsgegenstand = new Telerik.Reporting.HtmlTextBox();
            this.htbStellungnahme = new Telerik.Reporting.HtmlTextBox();
            this.checkBox1_4 = new Telerik.Reporting.CheckBox();
            this.checkBox1_3 = new Telerik.Reporting.CheckBox();
            this.checkBox1_2 = new Telerik.Reporting.CheckBox();
            this.checkBox1_1 = new Telerik.Reporting.CheckBox();
            this.checkBox4TextDataTextBox = new Telerik.Reporting.TextBox();
            this.checkBox3TextDataTextBox = new Telerik.Reporting.TextBox();
            this.checkBox2TextDataTextBox = new Telerik.Reporting.TextBox();
            this.checkBox1TextDataTextBox = new Telerik.Reporting.TextBox();
            this.checkBox2_1 = new Telerik.Reporting.CheckBox();
            this.checkBox2_2 = new Telerik.Reporting.CheckBox();
            this.checkBox2_3 = new Telerik.Reporting.CheckBox();
            this.checkBox2_4 = new Telerik.Reporting.CheckBox();
            this.panel2 = new Telerik.Reporting.Panel();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.htbErgebnis = new Telerik.Reporting.HtmlTextBox();
            this.subReport1 = new Telerik.Reporting.SubReport();
            this.subReportDocumentSignature1 = new GarlaLio.Reports.SubReportDocumentSignature();
            this.htbErgebnis2 = new Telerik.Reporting.HtmlTextBox();
            this.htbErgebnis3 = new Telerik.Reporting.HtmlTextBox();
            this.htbAttachments = new Telerik.Reporting.HtmlTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // labelsGroupHeader
            // 
            this.labelsGroupHeader.Height = new Telerik.Reporting.Drawing.Unit(1.7999999523162842, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxBewertung,
            this.textBoxVollstaendigkeit,
            this.textBoxBestand,
            this.textBoxAusweis,
            this.tbHeaderStellungnahme,
            this.tbHeaderRisikobeurteilungDetail,
            this.tbHeaderRisikoBeurteilung,
            this.tbHeaderBeurteilungsgegenstand,
            this.panel1});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            this.labelsGroupHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // textBoxBewertung
            // 
            this.textBoxBewertung.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(12.095816612243652, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.1999996900558472, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxBewertung.Name = "textBoxBewertung";
            this.textBoxBewertung.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.49999934434890747, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxBewertung.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.textBoxBewertung.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxBewertung.Value = "Bew.";
            // 
            // textBoxVollstaendigkeit
            // 
            this.textBoxVollstaendigkeit.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.995616912841797, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.1999996900558472, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxVollstaendigkeit.Name = "textBoxVollstaendigkeit";
            this.textBoxVollstaendigkeit.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.49999934434890747, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxVollstaendigkeit.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.textBoxVollstaendigkeit.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxVollstaendigkeit.Value = "Vollst.";
            // 
            // textBoxBestand
            // 
            this.textBoxBestand.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.895416259765625, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.1999996900558472, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxBestand.Name = "textBoxBestand";
            this.textBoxBestand.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.49999934434890747, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxBestand.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.textBoxBestand.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxBestand.Value = "Best.";
            // 
            // textBoxAusweis
            // 
            this.textBoxAusweis.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.78416633605957, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.1999996900558472, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxAusweis.Name = "textBoxAusweis";
            this.textBoxAusweis.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.49999934434890747, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxAusweis.Style.Font.Bold = false;
            this.textBoxAusweis.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.textBoxAusweis.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxAusweis.Value = "Ausw.";
            // 
            // tbHeaderStellungnahme
            // 
            this.tbHeaderStellungnahme.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.499999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.19999989867210388, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderStellungnahme.Name = "tbHeaderStellungnahme";
            this.tbHeaderStellungnahme.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.499801158905029, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.0000003576278687, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderStellungnahme.Style.Font.Bold = true;
            this.tbHeaderStellungnahme.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbHeaderStellungnahme.Value = "Stellungnahme und AP-Verweis\r\n";
            // 
            // tbHeaderRisikobeurteilungDetail
            // 
            this.tbHeaderRisikobeurteilungDetail.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.78416633605957, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.19999989867210388, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderRisikobeurteilungDetail.Name = "tbHeaderRisikobeurteilungDetail";
            this.tbHeaderRisikobeurteilungDetail.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.411650657653809, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.0000003576278687, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderRisikobeurteilungDetail.Style.Font.Bold = true;
            this.tbHeaderRisikobeurteilungDetail.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbHeaderRisikobeurteilungDetail.Value = "Risikobeurteilung im Detail\r\nPrüfungsziele";
            // 
            // tbHeaderRisikoBeurteilung
            // 
            this.tbHeaderRisikoBeurteilung.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.000200271606445, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.19999989867210388, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderRisikoBeurteilung.Name = "tbHeaderRisikoBeurteilung";
            this.tbHeaderRisikoBeurteilung.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.499799966812134, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.40000060200691223, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderRisikoBeurteilung.Style.Font.Bold = true;
            this.tbHeaderRisikoBeurteilung.Value = "Risikobeurteilung";
            // 
            // tbHeaderBeurteilungsgegenstand
            // 
            this.tbHeaderBeurteilungsgegenstand.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0005021293764002621, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderBeurteilungsgegenstand.Name = "tbHeaderBeurteilungsgegenstand";
            this.tbHeaderBeurteilungsgegenstand.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.799497604370117, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.4000002145767212, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbHeaderBeurteilungsgegenstand.Style.Font.Bold = true;
            this.tbHeaderBeurteilungsgegenstand.Value = "Beurteilungsgegenstand";
            // 
            // panel1
            // 
            this.panel1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom));
            this.panel1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0004021072236355394, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.00010012308484874666, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.999399185180664, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.7998998165130615, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.panel1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // labelsGroupFooter
            // 
            this.labelsGroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.6999988555908203, Telerik.Reporting.Drawing.UnitType.Cm);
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
            this.pageHeader.Height = new Telerik.Reporting.Drawing.Unit(1.200200080871582, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderPageTitle,
            this.pageHeaderDocumentTitle});
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.PrintOnFirstPage = false;
            this.pageHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // pageHeaderPageTitle
            // 
            this.pageHeaderPageTitle.Name = "pageHeaderPageTitle";
            this.pageHeaderPageTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000834465027, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderPageTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageHeaderPageTitle.Style.Font.Bold = true;
            this.pageHeaderPageTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(12D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageHeaderPageTitle.Value = "pageHeaderPageTitle";
            // 
            // pageHeaderDocumentTitle
            // 
            this.pageHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6001999378204346, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Name = "pageHeaderDocumentTitle";
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageHeaderDocumentTitle.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeaderDocumentTitle.StyleName = "PageInfo";
            this.pageHeaderDocumentTitle.Value = "pageHeaderDocumentTitle";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = new Telerik.Reporting.Drawing.Unit(0.6400012969970703, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageInfoTextBox,
            this.textBoxMandant,
            this.textBoxStichtag,
            this.panel3});
            this.pageFooter.Name = "pageFooter";
            this.pageFooter.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // pageInfoTextBox
            // 
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.0004019737243652, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            // 
            // textBoxMandant
            // 
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.0004021072236355394, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            // 
            // textBoxStichtag
            // 
            this.textBoxStichtag.CanGrow = false;
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Name = "textBoxStichtag";
            this.textBoxStichtag.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.500402927398682, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000005006790161, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxStichtag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxStichtag.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStichtag.Value = "textBoxStichtag";
            // 
            // panel3
            // 
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99959945678711, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.24895766377449036, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Groove;
            // 
            // reportHeader
            // 
            this.reportHeader.Height = new Telerik.Reporting.Drawing.Unit(1.600000023841858, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.reportHeaderPageTitle,
            this.htbGrundsatz,
            this.reportHeaderDocumentTitle});
            this.reportHeader.Name = "reportHeader";
            // 
            // reportHeaderPageTitle
            // 
            this.reportHeaderPageTitle.Name = "reportHeaderPageTitle";
            this.reportHeaderPageTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderPageTitle.Style.Font.Bold = true;
            this.reportHeaderPageTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(13D, Telerik.Reporting.Drawing.UnitType.Point);
            this.reportHeaderPageTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderPageTitle.Value = "reportHeaderPageTitle";
            // 
            // htbGrundsatz
            // 
            this.htbGrundsatz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.2999999523162842, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Name = "htbGrundsatz";
            this.htbGrundsatz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.12999999523162842, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.htbGrundsatz.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.30000001192092896, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbGrundsatz.Value = "htbGrundsatz";
            // 
            // reportHeaderDocumentTitle
            // 
            this.reportHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5999999642372131, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Name = "reportHeaderDocumentTitle";
            this.reportHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5998000502586365, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.reportHeaderDocumentTitle.Style.Font.Name = "Arial";
            this.reportHeaderDocumentTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(12D, Telerik.Reporting.Drawing.UnitType.Point);
            this.reportHeaderDocumentTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderDocumentTitle.StyleName = "Title";
            this.reportHeaderDocumentTitle.Value = "reportHeaderDocumentTitle";
            // 
            // detail
            // 
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(2.200000762939453, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbBeurteilungsgegenstand,
            this.htbStellungnahme,
            this.checkBox1_4,
            this.checkBox1_3,
            this.checkBox1_2,
            this.checkBox1_1,
            this.checkBox4TextDataTextBox,
            this.checkBox3TextDataTextBox,
            this.checkBox2TextDataTextBox,
            this.checkBox1TextDataTextBox,
            this.checkBox2_1,
            this.checkBox2_2,
            this.checkBox2_3,
            this.checkBox2_4,
            this.panel2});
            this.detail.Name = "detail";
            this.detail.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // htbBeurteilungsgegenstand
            // 
            this.htbBeurteilungsgegenstand.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.10000035166740417, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbBeurteilungsgegenstand.Name = "htbBeurteilungsgegenstand";
            this.htbBeurteilungsgegenstand.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.800000190734863, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbBeurteilungsgegenstand.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbBeurteilungsgegenstand.Value = "{Fields.Beschreibung}";
            // 
            // htbStellungnahme
            // 
            this.htbStellungnahme.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.499698638916016, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.10000196844339371, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbStellungnahme.Name = "htbStellungnahme";
            this.htbStellungnahme.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.499801158905029, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.9999983310699463, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbStellungnahme.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbStellungnahme.Value = "{Fields.Stellungnahme}";
            // 
            // checkBox1_4
            // 
            this.checkBox1_4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.700200080871582, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.600000023841858, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_4.Name = "checkBox1_4";
            this.checkBox1_4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_4.Value = "= Fields.[CheckboxChecked_1_4]";
            // 
            // checkBox1_3
            // 
            this.checkBox1_3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.700200080871582, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.1000006198883057, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_3.Name = "checkBox1_3";
            this.checkBox1_3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_3.Value = "= Fields.[CheckboxChecked_1_3]";
            // 
            // checkBox1_2
            // 
            this.checkBox1_2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.700200080871582, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000005006790161, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_2.Name = "checkBox1_2";
            this.checkBox1_2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_2.Value = "= Fields.[CheckboxChecked_1_2]";
            // 
            // checkBox1_1
            // 
            this.checkBox1_1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(7.700000762939453, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.09999954700469971, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_1.Name = "checkBox1_1";
            this.checkBox1_1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1_1.Value = "= Fields.[CheckboxChecked_1_1]";
            // 
            // checkBox4TextDataTextBox
            // 
            this.checkBox4TextDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.000200271606445, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.600000023841858, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox4TextDataTextBox.Name = "checkBox4TextDataTextBox";
            this.checkBox4TextDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.700000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox4TextDataTextBox.Value = "= Fields.[CheckBox1_4Text]";
            // 
            // checkBox3TextDataTextBox
            // 
            this.checkBox3TextDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.000200271606445, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.1000006198883057, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox3TextDataTextBox.Name = "checkBox3TextDataTextBox";
            this.checkBox3TextDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.700000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox3TextDataTextBox.Value = "= Fields.[CheckBox1_3Text]";
            // 
            // checkBox2TextDataTextBox
            // 
            this.checkBox2TextDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.000200271606445, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000005006790161, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2TextDataTextBox.Name = "checkBox2TextDataTextBox";
            this.checkBox2TextDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.700000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2TextDataTextBox.Value = "= Fields.[CheckBox1_2Text]";
            // 
            // checkBox1TextDataTextBox
            // 
            this.checkBox1TextDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.000200271606445, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.10000035166740417, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1TextDataTextBox.Name = "checkBox1TextDataTextBox";
            this.checkBox1TextDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.700000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1TextDataTextBox.Value = "= Fields.[CheckBox1_1Text]";
            // 
            // checkBox2_1
            // 
            this.checkBox2_1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2_1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.78416633605957, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.10000035166740417, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_1.Name = "checkBox2_1";
            this.checkBox2_1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000834465027, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_1.Value = "= Fields.[CheckboxChecked_2_1]";
            // 
            // checkBox2_2
            // 
            this.checkBox2_2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2_2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.895416259765625, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.10000035166740417, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_2.Name = "checkBox2_2";
            this.checkBox2_2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599998950958252, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_2.Value = "= Fields.[CheckboxChecked_2_2]";
            // 
            // checkBox2_3
            // 
            this.checkBox2_3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2_3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.995616912841797, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.10000196844339371, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_3.Name = "checkBox2_3";
            this.checkBox2_3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5999988913536072, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_3.Value = "= Fields.[CheckboxChecked_2_3]";
            // 
            // checkBox2_4
            // 
            this.checkBox2_4.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2_4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(12.095816612243652, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.10000196844339371, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_4.Name = "checkBox2_4";
            this.checkBox2_4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.0999999046325684, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599997341632843, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2_4.Value = "= Fields.[CheckboxChecked_2_4]";
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.999999761581421, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel2.Name = "panel2";
            this.panel2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99959945678711, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.19919851422309875, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.Height = new Telerik.Reporting.Drawing.Unit(5.999799728393555, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbErgebnis,
            this.subReport1,
            this.htbErgebnis2,
            this.htbErgebnis3,
            this.htbAttachments});
            this.reportFooterSection1.Name = "reportFooterSection1";
            // 
            // htbErgebnis
            // 
            this.htbErgebnis.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05999999865889549, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis.Name = "htbErgebnis";
            this.htbErgebnis.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbErgebnis.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis.Value = "htbErgebnis";
            // 
            // subReport1
            // 
            this.subReport1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.9998011589050293, Telerik.Reporting.Drawing.UnitType.Cm));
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
            this.subReport1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.96999979019165, Telerik.Reporting.Drawing.UnitType.Cm));
            this.subReport1.Style.Visible = true;
            // 
            // htbErgebnis2
            // 
            this.htbErgebnis2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.2800000011920929, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis2.Name = "htbErgebnis2";
            this.htbErgebnis2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis2.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.htbErgebnis2.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis2.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            // 
            // htbErgebnis3
            // 
            this.htbErgebnis3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.47999998927116394, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis3.Name = "htbErgebnis3";
            this.htbErgebnis3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.htbErgebnis3.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis3.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            // 
            // htbAttachments
            // 
            this.htbAttachments.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6998006105422974, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Name = "htbAttachments";
            this.htbAttachments.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.999900817871094, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000030100345612, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            this.htbAttachments.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbAttachments.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            // 
            // Report_G0_RTB__4CHB_U_L__4CHB_N_K__RTB
            // 
            this.DataSource = typeof(GarlaLio.Reports.Container_G0_RTB__4CHB_U_L__4CHB_N_K__RTB);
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
            this.Width = new Telerik.Reporting.Drawing.Unit(18.000402450561523, Telerik.Reporting.Drawing.UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        /// <summary>
        /// The group has no grouping expression in InitializeComponent, so labelsGroupHeader wraps
        /// all detail rows and repeats through PrintOnEveryPage.
        /// </summary>
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportHeaderSection reportHeader;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox pageHeaderPageTitle;
        private Telerik.Reporting.TextBox pageHeaderDocumentTitle;
        private Telerik.Reporting.TextBox reportHeaderPageTitle;
        private Telerik.Reporting.HtmlTextBox htbGrundsatz;
        private Telerik.Reporting.TextBox reportHeaderDocumentTitle;
        private Telerik.Reporting.TextBox pageInfoTextBox;
        private Telerik.Reporting.TextBox textBoxMandant;
        private Telerik.Reporting.TextBox textBoxStichtag;
        /// <summary>
        /// These four header labels use the same x positions (8.78, 9.90, 11.00, 12.10 cm) as
        /// checkBox2_1 to checkBox2_4, so each label sits above its checkbox column.
        /// </summary>
        private Telerik.Reporting.TextBox textBoxBewertung;
        private Telerik.Reporting.TextBox textBoxVollstaendigkeit;
        private Telerik.Reporting.TextBox textBoxBestand;
        private Telerik.Reporting.TextBox textBoxAusweis;
        private Telerik.Reporting.TextBox tbHeaderStellungnahme;
        private Telerik.Reporting.TextBox tbHeaderRisikobeurteilungDetail;
        private Telerik.Reporting.TextBox tbHeaderRisikoBeurteilung;
        private Telerik.Reporting.TextBox tbHeaderBeurteilungsgegenstand;
        private Telerik.Reporting.HtmlTextBox htbBeurteilungsgegenstand;
        private Telerik.Reporting.HtmlTextBox htbStellungnahme;
        /// <summary>
        /// First checkbox column at x of about 7.7 cm, bound to CheckboxChecked_1_1 to _1_4, with
        /// its captions in checkBox1TextDataTextBox to checkBox4TextDataTextBox at 5.0 cm on the
        /// same rows.
        /// </summary>
        private Telerik.Reporting.CheckBox checkBox1_4;
        private Telerik.Reporting.CheckBox checkBox1_3;
        private Telerik.Reporting.CheckBox checkBox1_2;
        private Telerik.Reporting.CheckBox checkBox1_1;
        private Telerik.Reporting.TextBox checkBox4TextDataTextBox;
        private Telerik.Reporting.TextBox checkBox3TextDataTextBox;
        private Telerik.Reporting.TextBox checkBox2TextDataTextBox;
        private Telerik.Reporting.TextBox checkBox1TextDataTextBox;
        private Telerik.Reporting.CheckBox checkBox2_1;
        private Telerik.Reporting.CheckBox checkBox2_2;
        private Telerik.Reporting.CheckBox checkBox2_3;
        private Telerik.Reporting.CheckBox checkBox2_4;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        private Telerik.Reporting.HtmlTextBox htbErgebnis;
        private Telerik.Reporting.SubReport subReport1;
        /// <summary>
        /// Report instance used as subReport1.ReportSource; setzeSeitenausrichtung scales its width
        /// together with the SubReport frame.
        /// </summary>
        private GarlaLio.Reports.SubReportDocumentSignature subReportDocumentSignature1;
        private Telerik.Reporting.HtmlTextBox htbErgebnis2;
        private Telerik.Reporting.HtmlTextBox htbErgebnis3;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.Panel panel2;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.HtmlTextBox htbAttachments;

        /// <summary>
        /// The DataSource is assigned before any member of AItemsList is read, so a null argument
        /// sets a null DataSource and then throws a NullReferenceException on HeaderGrundsatz.
        /// </summary>
        public void setMyDataSource(ref Container_G0_RTB__4CHB_U_L__4CHB_N_K__RTB AItemsList)
        {
            this.DataSource = AItemsList;
            SetzeGrundsatz(AItemsList.HeaderGrundsatz);
            SetzeErgebnis(AItemsList.FooterErgebnis, AItemsList.FooterErgebnis2, AItemsList.FooterErgebnis3);
            setzeAttachmentsListe(AItemsList.AttachmentsListe);
            // Hides the second and fourth columns and doubles the others so that they fill the
            // gaps: Ausweis at 8.78 cm with width 1.1 grows to 2.2 and reaches about 10.98 cm,
            // just short of the Vollst. column at 11.00 cm. Vollst. likewise reaches 13.2 cm, the
            // right edge of the hidden Bew. column.
            if (AItemsList.HideSecondAndFourthCheckBox) {

                this.textBoxBestand.Visible = false;
                this.textBoxBewertung.Visible = false;

                // Width.Multiply returns a new Unit, so the result must be assigned back for the
                // width to change.
                this.textBoxAusweis.Width = this.textBoxAusweis.Width.Multiply(2);
                this.textBoxVollstaendigkeit.Width = this.textBoxVollstaendigkeit.Width.Multiply(2);

                this.checkBox2_2.Visible = false;
                this.checkBox2_4.Visible = false;

                // The checkboxes are widened exactly like their header labels, so with CheckAlign
                // MiddleCenter each check mark stays centred under its widened label.
                this.checkBox2_1.Width = this.checkBox2_1.Width.Multiply(2);
                this.checkBox2_3.Width = this.checkBox2_3.Width.Multiply(2);

            }

            SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);
            SetzeMandantStichtag();

            // Parameters are addressed by position, which matches the order of the Add calls in
            // InitializeComponent (ParaBearbeitetAm at 0 through ParaNotYetFinishedText at 8).
            // Reordering those calls would send the values to the wrong parameters. An unset date
            // is passed as an empty string. A set date is formatted with ToShortDateString, which
            // follows the current culture.
            if (AItemsList.BearbeitetAmIstGesetzt()) {
                subReport1.Parameters[0].Value = AItemsList.BearbeitetAm.ToShortDateString();
            } else {
                subReport1.Parameters[0].Value = "";
            }
            subReport1.Parameters[1].Value = AItemsList.BearbeitetVon;
            if (AItemsList.GenehmigtAmIstGesetzt()) {
                subReport1.Parameters[2].Value = AItemsList.GenehmigtAm.ToShortDateString();
            } else {
                subReport1.Parameters[2].Value = "";
            }
            subReport1.Parameters[3].Value = AItemsList.GenehmigtVon;
			if (AItemsList.ReviewedAmIstGesetzt()) {
				subReport1.Parameters[4].Value = AItemsList.ReviewedAm.ToShortDateString();
			} else {
				subReport1.Parameters[4].Value = "";
			}
			subReport1.Parameters[5].Value = AItemsList.ReviewedVon;
			// The finished flag is passed to the subreport as the raw value, without any string
			// formatting.
			subReport1.Parameters[6].Value = AItemsList.IstFertigBearbeitet;
			subReport1.Parameters[7].Value = AItemsList.OrdnerAblage;
			subReport1.Parameters[8].Value = AItemsList.istNochNichtFertigText;
        }

        /// <summary>
        /// Rescales only when the requested orientation differs from PageSettings.Landscape.
        /// Without this guard, repeated calls with the same value would multiply the widths again
        /// each time.
        /// </summary>
        public override void setzeSeitenausrichtung(bool istQuerformat)
        {
            if (this.PageSettings.Landscape != istQuerformat) {
                // The base method runs first, and aktSkalierungsfaktor is read only after it
                // returns, for every item below.
                base.setzeSeitenausrichtung(istQuerformat);

                this.pageHeaderPageTitle.Width = this.pageHeaderPageTitle.Width.Multiply(aktSkalierungsfaktor);
                this.pageHeaderDocumentTitle.Width = this.pageHeaderDocumentTitle.Width.Multiply(aktSkalierungsfaktor);

                this.reportHeaderPageTitle.Width = this.reportHeaderPageTitle.Width.Multiply(aktSkalierungsfaktor);
                this.reportHeaderDocumentTitle.Width = this.reportHeaderDocumentTitle.Width.Multiply(aktSkalierungsfaktor);

                this.htbGrundsatz.Width = this.htbGrundsatz.Width.Multiply(aktSkalierungsfaktor);

                this.subReport1.Width = this.subReport1.Width.Multiply(aktSkalierungsfaktor);
                // Both the SubReport frame and its embedded report are widened. Otherwise the
                // signature report would keep its 18 cm layout inside a wider frame.
                this.subReport1.ReportSource.Width = this.subReport1.ReportSource.Width.Multiply(aktSkalierungsfaktor);

                // The panels only draw borders across the full width: the double and solid lines
                // under the column header, the dotted line under each detail row, and the groove
                // line in the page footer.
                this.panel1.Width = this.panel1.Width.Multiply(aktSkalierungsfaktor);
                this.panel2.Width = this.panel2.Width.Multiply(aktSkalierungsfaktor);
                this.panel3.Width = this.panel3.Width.Multiply(aktSkalierungsfaktor);

                RescaleTextBox(this.textBoxMandant, this.aktSkalierungsfaktor, true);

                RescaleTextBox(this.textBoxStichtag, this.aktSkalierungsfaktor, true);

                RescaleTextBox(this.pageInfoTextBox, this.aktSkalierungsfaktor, true);

                // The three result boxes go through RescaleTextBox with false, unlike the header
                // and detail boxes, which pass true.
                RescaleTextBox(this.htbErgebnis, this.aktSkalierungsfaktor, false);
                RescaleTextBox(this.htbErgebnis2, this.aktSkalierungsfaktor, false);
                RescaleTextBox(this.htbErgebnis3, this.aktSkalierungsfaktor, false);

                // htbAttachments gets a plain width multiplication, so only its width changes, as
                // with the titles and htbGrundsatz above.
                this.htbAttachments.Width = this.htbAttachments.Width.Multiply(aktSkalierungsfaktor);

                RescaleTextBox(this.tbHeaderRisikoBeurteilung, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.tbHeaderRisikobeurteilungDetail, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.tbHeaderStellungnahme, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.textBoxAusweis, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.textBoxBestand, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.textBoxVollstaendigkeit, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.textBoxBewertung, this.aktSkalierungsfaktor, true);

                RescaleTextBox(this.htbBeurteilungsgegenstand, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.htbStellungnahme, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.checkBox1TextDataTextBox, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.checkBox2TextDataTextBox, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.checkBox3TextDataTextBox, this.aktSkalierungsfaktor, true);
                RescaleTextBox(this.checkBox4TextDataTextBox, this.aktSkalierungsfaktor, true);

                // Both checkbox columns are rescaled, including checkBox2_2 and checkBox2_4 when
                // setMyDataSource has hidden them. Widths already doubled there are multiplied
                // again by the factor.
                RescaleCheckBox(this.checkBox1_1, this.aktSkalierungsfaktor, true);
                RescaleCheckBox(this.checkBox1_2, this.aktSkalierungsfaktor, true);
                RescaleCheckBox(this.checkBox1_3, this.aktSkalierungsfaktor, true);
                RescaleCheckBox(this.checkBox1_4, this.aktSkalierungsfaktor, true);
                
                RescaleCheckBox(this.checkBox2_1, this.aktSkalierungsfaktor, true);
                RescaleCheckBox(this.checkBox2_2, this.aktSkalierungsfaktor, true);
                RescaleCheckBox(this.checkBox2_3, this.aktSkalierungsfaktor, true);
                RescaleCheckBox(this.checkBox2_4, this.aktSkalierungsfaktor, true);
            }
        }
    }
}
