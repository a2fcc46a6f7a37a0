/*
 * Builds a Telerik report for A4 portrait pages. Data rows are grouped by Pruefungsziel. Each
 * detail row shows a description column, five risk text and checkbox pairs, an Aufbauprüfung
 * column and a Funktionstest column. InitializeComponent creates and places every control with
 * placeholder texts. setMyDataSource must then be called to bind the container and replace the
 * column captions, titles, result blocks, attachments and signature subreport parameters with real
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace GarlaLio.Reports
{
    public class Report_G1_RTB__5CHB_U_L__RTB__RTB : Report_Basic
    {
        #region Report Controls
        /// <summary>
        /// PrintOnEveryPage makes the column captions repeat on each page that a group continues
        /// onto.
        /// </summary>
        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        private Telerik.Reporting.TextBox beschreibungCaptionTextBox;
        private Telerik.Reporting.TextBox tbRisikoBeurteilung;
        private Telerik.Reporting.TextBox aufbaupruefungCaptionTextBox;
        private Telerik.Reporting.TextBox funktionstestCaptionTextBox;
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        /// <summary>
        /// Listed after pruefungszielGroup in Groups, so it nests inside it. It has no grouping
        /// expression and only carries the caption header; its footer is hidden.
        /// </summary>
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.GroupHeaderSection pruefungszielGroupHeader;
        private Telerik.Reporting.TextBox pruefungszielDataTextBox;
        private Telerik.Reporting.GroupFooterSection pruefungszielGroupFooter;
        private Telerik.Reporting.Group pruefungszielGroup;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportHeaderSection reportHeader;
        private Telerik.Reporting.DetailSection detail;
        /// <summary>
        /// The five risk text boxes sit at x 5.2 cm, and checkBox1..5 sit beside them at 8.2 cm on
        /// the same rows. Rows start at about 0.085 cm and step down 0.5 cm each, so the fifth row
        /// begins near 2.09 cm.
        /// </summary>
        private Telerik.Reporting.TextBox risiko_Checkbox1DataTextBox;
        private Telerik.Reporting.TextBox risiko_Checkbox2DataTextBox;
        private Telerik.Reporting.TextBox risiko_Checkbox3DataTextBox;
        private Telerik.Reporting.TextBox risiko_Checkbox4DataTextBox;
        /// <summary>
        /// The fifth pair is hidden conditionally, using two different tests. This text box is
        /// hidden when Risiko_Checkbox5_Text equals null, and checkBox5 is hidden when it equals
        /// "".
        /// </summary>
        private Telerik.Reporting.TextBox risiko_Checkbox5DataTextBox;
        private Telerik.Reporting.TextBox pageHeaderPageTitle;
        private Telerik.Reporting.TextBox pageHeaderDocumentTitle;
        private Telerik.Reporting.TextBox reportHeaderPageTitle;
        private Telerik.Reporting.HtmlTextBox htbGrundsatz;
        private Telerik.Reporting.TextBox reportHeaderDocumentTitle;
        private Telerik.Reporting.TextBox pageInfoTextBox;
        private Telerik.Reporting.TextBox textBoxMandant;
        private Telerik.Reporting.TextBox textBoxStichtag;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        /// <summary>
        /// Shows the signature block in the report footer. setMyDataSource fills its nine
        /// parameters by index, so the order of the Add calls in InitializeComponent must stay the
        /// same.
        /// </summary>
        private Telerik.Reporting.SubReport subReport1;
        /// <summary>
        /// The result boxes and htbAttachments are stacked 0.2 cm apart in the report footer, above
        /// subReport1 at 1.37 cm.
        /// </summary>
        private Telerik.Reporting.HtmlTextBox htbErgebnis;
        private SubReportDocumentSignature subReportDocumentSignature1;
        private Telerik.Reporting.CheckBox checkBox1;
        private Telerik.Reporting.CheckBox checkBox2;
        private Telerik.Reporting.CheckBox checkBox3;
        private Telerik.Reporting.CheckBox checkBox4;
        private Telerik.Reporting.CheckBox checkBox5;
        private Telerik.Reporting.HtmlTextBox htbBeschreibung;
        private Telerik.Reporting.HtmlTextBox htbAufbauPruefung;
        private Telerik.Reporting.HtmlTextBox htbFunktionstest;
        private Telerik.Reporting.HtmlTextBox htbErgebnis2;
        private Telerik.Reporting.HtmlTextBox htbErgebnis3;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.Panel panel2;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.HtmlTextBox htbErgebnis4;
        private Telerik.Reporting.HtmlTextBox htbErgebnis5;
        private Telerik.Reporting.HtmlTextBox htbAttachments;
        #endregion
        #region Constructor
        /// <summary>
        /// Required for telerik Reporting designer support.
        /// </summary>
        public Report_G1_RTB__5CHB_U_L__RTB__RTB()
        {
            //
            //Required for telerik Reporting designer support
            //
            this.InitializeComponent();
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
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();

            // Labels Group Header
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.beschreibungCaptionTextBox = new Telerik.Reporting.TextBox();
            this.tbRisikoBeurteilung = new Telerik.Reporting.TextBox();
            this.aufbaupruefungCaptionTextBox = new Telerik.Reporting.TextBox();
            this.funktionstestCaptionTextBox = new Telerik.Reporting.TextBox();
            this.panel1 = new Telerik.Reporting.Panel();

            // Labels Group Footer
            this.labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.labelsGroup = new Telerik.Reporting.Group();

            // Pruefungsziel Group Header
            this.pruefungszielGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.pruefungszielDataTextBox = new Telerik.Reporting.TextBox();

            // Pruefungsziel Group Footer
            this.pruefungszielGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.pruefungszielGroup = new Telerik.Reporting.Group();

            // Detail Section Cases
            this.risiko_Checkbox1DataTextBox = new Telerik.Reporting.TextBox();
            this.risiko_Checkbox2DataTextBox = new Telerik.Reporting.TextBox();
            this.risiko_Checkbox3DataTextBox = new Telerik.Reporting.TextBox();
            this.risiko_Checkbox4DataTextBox = new Telerik.Reporting.TextBox();
            this.risiko_Checkbox5DataTextBox = new Telerik.Reporting.TextBox();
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
            this.checkBox1 = new Telerik.Reporting.CheckBox();
            this.checkBox2 = new Telerik.Reporting.CheckBox();
            this.checkBox3 = new Telerik.Reporting.CheckBox();
            this.checkBox4 = new Telerik.Reporting.CheckBox();
            this.checkBox5 = new Telerik.Reporting.CheckBox();
            this.htbBeschreibung = new Telerik.Reporting.HtmlTextBox();
            this.htbAufbauPruefung = new Telerik.Reporting.HtmlTextBox();
            this.htbFunktionstest = new Telerik.Reporting.HtmlTextBox();
            this.panel2 = new Telerik.Reporting.Panel();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.subReport1 = new Telerik.Reporting.SubReport();
            this.subReportDocumentSignature1 = new SubReportDocumentSignature();
            this.htbErgebnis = new Telerik.Reporting.HtmlTextBox();
            this.htbErgebnis2 = new Telerik.Reporting.HtmlTextBox();
            this.htbErgebnis3 = new Telerik.Reporting.HtmlTextBox();
            this.htbErgebnis4 = new Telerik.Reporting.HtmlTextBox();
            this.htbErgebnis5 = new Telerik.Reporting.HtmlTextBox();
            this.htbAttachments = new Telerik.Reporting.HtmlTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // labelsGroupHeader
            //
            this.labelsGroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.beschreibungCaptionTextBox,
            this.tbRisikoBeurteilung,
            this.aufbaupruefungCaptionTextBox,
            this.funktionstestCaptionTextBox,
            this.panel1});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            this.labelsGroupHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            //
            // beschreibungCaptionTextBox
            //
            this.beschreibungCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.beschreibungCaptionTextBox.Name = "beschreibungCaptionTextBox";
            this.beschreibungCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(5.099999904632568, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.beschreibungCaptionTextBox.Style.Font.Bold = true;
            this.beschreibungCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.beschreibungCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.beschreibungCaptionTextBox.StyleName = "Caption";
            this.beschreibungCaptionTextBox.Value = "Beschreibung";
            //
            // tbRisikoBeurteilung
            //
            this.tbRisikoBeurteilung.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbRisikoBeurteilung.Name = "tbRisikoBeurteilung";
            this.tbRisikoBeurteilung.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.8000001907348633, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.tbRisikoBeurteilung.Style.Font.Bold = true;
            this.tbRisikoBeurteilung.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.tbRisikoBeurteilung.StyleName = "Caption";
            this.tbRisikoBeurteilung.Value = "Risikobeurteilung";
            //
            // aufbaupruefungCaptionTextBox
            //
            this.aufbaupruefungCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.09999942779541, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.aufbaupruefungCaptionTextBox.Name = "aufbaupruefungCaptionTextBox";
            this.aufbaupruefungCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.aufbaupruefungCaptionTextBox.Style.Font.Bold = true;
            this.aufbaupruefungCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.aufbaupruefungCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.aufbaupruefungCaptionTextBox.StyleName = "Caption";
            this.aufbaupruefungCaptionTextBox.Value = "Aufbauprüfung";
            //
            // funktionstestCaptionTextBox
            //
            this.funktionstestCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.699999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05000000074505806, Telerik.Reporting.Drawing.UnitType.Cm));
            this.funktionstestCaptionTextBox.Name = "funktionstestCaptionTextBox";
            this.funktionstestCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.280402183532715, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.funktionstestCaptionTextBox.Style.Font.Bold = true;
            this.funktionstestCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.10000000149011612, Telerik.Reporting.Drawing.UnitType.Cm);
            this.funktionstestCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.funktionstestCaptionTextBox.StyleName = "Caption";
            this.funktionstestCaptionTextBox.Value = "Funktionstest";
            //
            // panel1
            //
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99959945678711, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.7000000476837158, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.panel1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            //
            // labelsGroupFooter
            //
            this.labelsGroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupFooter.Name = "labelsGroupFooter";
            this.labelsGroupFooter.Style.Visible = false;
            //
            // labelsGroup
            //
            this.labelsGroup.GroupFooter = this.labelsGroupFooter;
            this.labelsGroup.GroupHeader = this.labelsGroupHeader;
            this.labelsGroup.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            //
            // pruefungszielGroupHeader
            //
            this.pruefungszielGroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7670913934707642, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pruefungszielGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pruefungszielDataTextBox});
            this.pruefungszielGroupHeader.Name = "pruefungszielGroupHeader";
            //
            // pruefungszielDataTextBox
            //
            this.pruefungszielDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pruefungszielDataTextBox.Name = "pruefungszielDataTextBox";
            this.pruefungszielDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pruefungszielDataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.pruefungszielDataTextBox.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pruefungszielDataTextBox.Style.Font.Bold = true;
            this.pruefungszielDataTextBox.Style.Font.Name = "Arial";
            this.pruefungszielDataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pruefungszielDataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pruefungszielDataTextBox.StyleName = "Data";
            this.pruefungszielDataTextBox.Value = "=Fields.Pruefungsziel";
            //
            // pruefungszielGroupFooter
            //
            this.pruefungszielGroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pruefungszielGroupFooter.Name = "pruefungszielGroupFooter";
            this.pruefungszielGroupFooter.Style.Visible = false;
            //
            // pruefungszielGroup
            //
            this.pruefungszielGroup.GroupFooter = this.pruefungszielGroupFooter;
            this.pruefungszielGroup.GroupHeader = this.pruefungszielGroupHeader;
            this.pruefungszielGroup.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Pruefungsziel")});
            this.pruefungszielGroup.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            //
            // pageHeader
            //
            this.pageHeader.Height = new Telerik.Reporting.Drawing.Unit(1.2000001668930054, Telerik.Reporting.Drawing.UnitType.Cm);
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
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599800169467926, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Name = "Arial";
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
            this.pageInfoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(1.999999761581421, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Style.Font.Name = "Arial";
            this.pageInfoTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            //
            // textBoxMandant
            //
            this.textBoxMandant.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            //
            // textBoxStichtag
            //
            this.textBoxStichtag.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxStichtag.CanGrow = false;
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(10.479999542236328, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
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
            this.reportHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.599999725818634, Telerik.Reporting.Drawing.UnitType.Cm));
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
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(2.818533420562744, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.risiko_Checkbox1DataTextBox,
            this.risiko_Checkbox2DataTextBox,
            this.risiko_Checkbox3DataTextBox,
            this.risiko_Checkbox4DataTextBox,
            this.risiko_Checkbox5DataTextBox,
            this.checkBox1,
            this.checkBox2,
            this.checkBox3,
            this.checkBox4,
            this.checkBox5,
            this.htbBeschreibung,
            this.htbAufbauPruefung,
            this.htbFunktionstest,
            this.panel2});
            this.detail.Name = "detail";
            this.detail.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            //
            // risiko_Checkbox1DataTextBox
            //
            this.risiko_Checkbox1DataTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.risiko_Checkbox1DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.08491002768278122, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox1DataTextBox.Name = "risiko_Checkbox1DataTextBox";
            this.risiko_Checkbox1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.999800682067871, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox1DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.risiko_Checkbox1DataTextBox.StyleName = "Data";
            this.risiko_Checkbox1DataTextBox.Value = "= Fields.[Risiko_Checkbox1_Text]";
            //
            // risiko_Checkbox2DataTextBox
            //
            this.risiko_Checkbox2DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5851104259490967, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox2DataTextBox.Name = "risiko_Checkbox2DataTextBox";
            this.risiko_Checkbox2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.999800682067871, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox2DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.risiko_Checkbox2DataTextBox.StyleName = "Data";
            this.risiko_Checkbox2DataTextBox.Value = "= Fields.[Risiko_Checkbox2_Text]";
            //
            // risiko_Checkbox3DataTextBox
            //
            this.risiko_Checkbox3DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.19999885559082, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.0853108167648315, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox3DataTextBox.Name = "risiko_Checkbox3DataTextBox";
            this.risiko_Checkbox3DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.999799966812134, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox3DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.risiko_Checkbox3DataTextBox.StyleName = "Data";
            this.risiko_Checkbox3DataTextBox.Value = "= Fields.[Risiko_Checkbox3_Text]";
            //
            // risiko_Checkbox4DataTextBox
            //
            this.risiko_Checkbox4DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5855112075805664, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox4DataTextBox.Name = "risiko_Checkbox4DataTextBox";
            this.risiko_Checkbox4DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.9997990131378174, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox4DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.risiko_Checkbox4DataTextBox.StyleName = "Data";
            this.risiko_Checkbox4DataTextBox.Value = "= Fields.[Risiko_Checkbox4_Text]";
            //
            // risiko_Checkbox5DataTextBox
            //
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.[Risiko_Checkbox5_Text]", Telerik.Reporting.Data.FilterOperator.Equal, null)});
            formattingRule1.Style.Visible = false;
            this.risiko_Checkbox5DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.risiko_Checkbox5DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(5.19999885559082, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.085711717605591, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox5DataTextBox.Name = "risiko_Checkbox5DataTextBox";
            this.risiko_Checkbox5DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.9997990131378174, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.risiko_Checkbox5DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.risiko_Checkbox5DataTextBox.StyleName = "Data";
            this.risiko_Checkbox5DataTextBox.Value = "= Fields.[Risiko_Checkbox5_Text]";
            //
            // checkBox1
            //
            this.checkBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.08491002768278122, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox1.Value = "= Fields.[Risiko_Checkbox1]";
            //
            // checkBox2
            //
            this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5851104259490967, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox2.Value = "= Fields.[Risiko_Checkbox2]";
            //
            // checkBox3
            //
            this.checkBox3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.0853108167648315, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox3.Value = "= Fields.[Risiko_Checkbox3]";
            //
            // checkBox4
            //
            this.checkBox4.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5855112075805664, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox4.Value = "= Fields.[Risiko_Checkbox4]";
            //
            // checkBox5
            //
            this.checkBox5.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            formattingRule2.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.[Risiko_Checkbox5_Text]", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule2.Style.Visible = false;
            this.checkBox5.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule2});
            this.checkBox5.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.199999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.085711717605591, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.5, Telerik.Reporting.Drawing.UnitType.Cm));
            this.checkBox5.Value = "= Fields.[Risiko_Checkbox5]";
            //
            // htbBeschreibung
            //
            this.htbBeschreibung.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.htbBeschreibung.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbBeschreibung.Name = "htbBeschreibung";
            this.htbBeschreibung.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(5.099999904632568, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.433596611022949, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbBeschreibung.Value = "{Fields.Beschreibung}";
            //
            // htbAufbauPruefung
            //
            this.htbAufbauPruefung.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.htbAufbauPruefung.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(9.09999942779541, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAufbauPruefung.Name = "htbAufbauPruefung";
            this.htbAufbauPruefung.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.499999523162842, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.433596611022949, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAufbauPruefung.Value = "{Fields.Aufbaupruefung}";
            //
            // htbFunktionstest
            //
            this.htbFunktionstest.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.htbFunktionstest.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.699999809265137, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbFunktionstest.Name = "htbFunktionstest";
            this.htbFunktionstest.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(4.280402183532715, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.433596611022949, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbFunktionstest.Value = "{Fields.Funktionstest}";
            //
            // panel2
            //
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(2.6185336112976074, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel2.Name = "panel2";
            this.panel2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.99959945678711, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.19919851422309875, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            //
            // reportFooterSection1
            //
            this.reportFooterSection1.Height = new Telerik.Reporting.Drawing.Unit(6.471249580383301, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.subReport1,
            this.htbErgebnis,
            this.htbErgebnis2,
            this.htbErgebnis3,
            this.htbErgebnis4,
            this.htbErgebnis5,
            this.htbAttachments});
            this.reportFooterSection1.Name = "reportFooterSection1";
            //
            // subReport1
            //
            this.subReport1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.371249794960022, Telerik.Reporting.Drawing.UnitType.Cm));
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
            // htbErgebnis
            //
            this.htbErgebnis.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.07999999821186066, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis.Name = "htbErgebnis";
            this.htbErgebnis.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbErgebnis.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            //
            // htbErgebnis2
            //
            this.htbErgebnis2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.2800000011920929, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis2.Name = "htbErgebnis2";
            this.htbErgebnis2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis2.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.htbErgebnis2.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis2.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            //
            // htbErgebnis3
            //
            this.htbErgebnis3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.47999998927116394, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis3.Name = "htbErgebnis3";
            this.htbErgebnis3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.htbErgebnis3.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis3.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            //
            // htbErgebnis4
            //
            this.htbErgebnis4.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6712501645088196, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis4.Name = "htbErgebnis4";
            this.htbErgebnis4.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis4.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.htbErgebnis4.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis4.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            //
            // htbErgebnis5
            //
            this.htbErgebnis5.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.8712500929832458, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis5.Name = "htbErgebnis5";
            this.htbErgebnis5.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.15000000596046448, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbErgebnis5.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.htbErgebnis5.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbErgebnis5.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            //
            // htbAttachments
            //
            this.htbAttachments.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.0712499618530273, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Name = "htbAttachments";
            this.htbAttachments.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(17.999900817871094, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000030100345612, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            this.htbAttachments.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbAttachments.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            //
            // Report_G1_RTB__5CHB_U_L__RTB__RTB
            //
            this.DataSource = typeof(GarlaLio.Reports.Container_G1_RTB__5CHB_U_L__RTB__RTB);
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            this.pruefungszielGroup,
            this.labelsGroup});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pruefungszielGroupHeader,
            this.pruefungszielGroupFooter,
            this.labelsGroupHeader,
            this.labelsGroupFooter,
            this.pageHeader,
            this.pageFooter,
            this.reportHeader,
            this.detail,
            this.reportFooterSection1});
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins.Bottom = new Telerik.Reporting.Drawing.Unit(1.5, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Left = new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Right = new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.Margins.Top = new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Title")});
            styleRule4.Style.Color = System.Drawing.Color.Black;
            styleRule4.Style.Font.Bold = true;
            styleRule4.Style.Font.Italic = false;
            styleRule4.Style.Font.Name = "Tahoma";
            styleRule4.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(20D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule4.Style.Font.Strikeout = false;
            styleRule4.Style.Font.Underline = false;
            styleRule5.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption")});
            styleRule5.Style.Color = System.Drawing.Color.Black;
            styleRule5.Style.Font.Bold = true;
            styleRule5.Style.Font.Name = "Arial";
            styleRule5.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Data")});
            styleRule2.Style.Font.Name = "Tahoma";
            styleRule2.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("PageInfo")});
            styleRule3.Style.Font.Name = "Tahoma";
            styleRule3.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule4,
            styleRule5,
            styleRule2,
            styleRule3});
            this.Width = new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
        #endregion
        #region Change Data Source
        /// <summary>
        /// Sets the container as DataSource for the detail fields. It then copies its header,
        /// footer and signature values into controls and subreport parameters. The ref parameter is
        /// only read and never reassigned.
        /// </summary>
        public void setMyDataSource(ref Container_G1_RTB__5CHB_U_L__RTB__RTB AItemsList)
        {
            this.DataSource = AItemsList;

            SetzeGrundsatz(AItemsList.HeaderGrundsatz);

            SetzeErgebnis(AItemsList.FooterErgebnis, AItemsList.FooterErgebnis2, AItemsList.FooterErgebnis3, AItemsList.FooterErgebnis4, AItemsList.FooterErgebnis5);

            // These overwrite the caption placeholders of the group header that repeats on each
            // page.
            this.beschreibungCaptionTextBox.Value = AItemsList.HeaderBeschreibung;
            this.tbRisikoBeurteilung.Value = AItemsList.HeaderCheckboxes;
            this.aufbaupruefungCaptionTextBox.Value = AItemsList.HeaderAufbaupruefung;
            this.funktionstestCaptionTextBox.Value = AItemsList.HeaderFunktionstest;

            SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);

            setzeAttachmentsListe(AItemsList.AttachmentsListe);
            SetzeMandantStichtag();

            /// Zufügen des jeweiligen Arbeitsschleifen Faktums
            if (AItemsList.BearbeitetAmIstGesetzt() == true)
            {
                // Each date is sent as a short date string in the current culture when its flag is
                // set. Otherwise the parameter gets "", so the subreport never receives an unset
                // date.
                this.subReport1.Parameters[0].Value = AItemsList.BearbeitetAm.ToShortDateString();
            }
            else
            {
                this.subReport1.Parameters[0].Value = "";
            }
            // Indices 0 to 8 follow the Add order: BearbeitetAm, BearbeitetVon, GenehmigtAm,
            // GenehmigtVon, ReviewedAm, ReviewedVon, IstFertig, OrdnerAblage, NotYetFinishedText.
            this.subReport1.Parameters[1].Value = AItemsList.BearbeitetVon;

            if (AItemsList.GenehmigtAmIstGesetzt() == true)
            {
                this.subReport1.Parameters[2].Value = AItemsList.GenehmigtAm.ToShortDateString();
            }
            else
            {
                this.subReport1.Parameters[2].Value = "";
            }
            this.subReport1.Parameters[3].Value = AItemsList.GenehmigtVon;

            if (AItemsList.ReviewedAmIstGesetzt() == true)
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
        /// <summary>
        /// Passes the first three texts to the three-argument overload, then handles boxes 4 and 5
        /// the same way itself. A non-empty text is shown. Null or "" clears the box and hides it;
        /// for example, textErgebnis4 = "" gives Value "" and Visible false.
        /// </summary>
        private void SetzeErgebnis(string textErgebnis1, string textErgebnis2, string textErgebnis3, string textErgebnis4, string textErgebnis5)
        {
            SetzeErgebnis(textErgebnis1, textErgebnis2, textErgebnis3);

            // This local looks up the control by its Name and shadows the field of the same name.
            // If the lookup returns null, the box is left as it is.
            Telerik.Reporting.HtmlTextBox htbErgebnis4 = findHtmlTextBoxByName("htbErgebnis4");
            if (htbErgebnis4 != null)
            {
                if (!string.IsNullOrEmpty(textErgebnis4))
                {
                    htbErgebnis4.Value = textErgebnis4;
                    htbErgebnis4.Visible = true;
                }
                else
                {
                    htbErgebnis4.Value = "";
                    htbErgebnis4.Visible = false;
                }
            }

            Telerik.Reporting.HtmlTextBox htbErgebnis5 = findHtmlTextBoxByName("htbErgebnis5");
            if (htbErgebnis5 != null)
            {
                if (!string.IsNullOrEmpty(textErgebnis5))
                {
                    htbErgebnis5.Value = textErgebnis5;
                    htbErgebnis5.Visible = true;
                }
                else
                {
                    htbErgebnis5.Value = "";
                    htbErgebnis5.Visible = false;
                }
            }
        }
        #endregion
    }
}
