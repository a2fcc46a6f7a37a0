/*
 * Fills a landscape audit-planning table from a container and adds a sign-off block at the end.
 * The caller constructs the report and then calls setMyDataSource, which writes into controls that
 * InitializeComponent creates. setMyDataSource binds the container, replaces the designer's
 * placeholder captions and passes sign-off values to the signature subreport by position. Rows are
 * split by Gruppe3, Gruppe2 and Gruppe1, under a column-label header that prints on every page.
 */
namespace GarlaLio.Reports
{
    using System.Collections.Generic;
    using System.Drawing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;
    using GarlaLio.Reports;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    public class Report_G3_VorabEinschaetzung : Report_Basic
    {
        public Report_G3_VorabEinschaetzung()
        {
            InitializeComponent();
            // Landscape is the only orientation offered, which matches PageSettings.Landscape and
            // the 27 cm layout width.
            this.supportsLandscape = true;
            this.supportsPortrait = false;
            this.DefaultOrientationPortrait = false;
        }

        /// <summary>
        /// AItemsList is passed by ref but never reassigned. If it is null, DataSource is still
        /// set, and then the read of HeaderGrundsatz throws a NullReferenceException.
        /// </summary>
        public void setMyDataSource(ref Container_G3_VorabEinschaetzung AItemsList)
        {
            DataSource = AItemsList;
            SetzeGrundsatz(AItemsList.HeaderGrundsatz);

            // HeaderColumn3 to HeaderColumn8 fill the caption boxes from left to right, at 8.9,
            // 11.5, 14.1, 18.0, 20.6 and 23.2 cm, above their matching data columns.
            postentextCaptionTextBox.Value = AItemsList.HeaderColumnPostenText;
            WesentlichesPrueffeldCaptionTextBox.Value = AItemsList.HeaderColumn3;
            SonstigeRisikenCaptionTextBox.Value = AItemsList.HeaderColumn4;
            ZusatzHinweise1CaptionTextBox.Value = AItemsList.HeaderColumn5;
            IKSPruefungCaptionTextBox.Value = AItemsList.HeaderColumn6;
            EinzelfallpruefungCaptionTextBox.Value = AItemsList.HeaderColumn7;
            Zusatzhinweise2CaptionTextBox.Value = AItemsList.HeaderColumn8;

            SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);
            this.setzeAttachmentsListe(AItemsList.AttachmentsListe);
            SetzeMandantStichtag();

            // Gives the signature subreport the host's width of about 27.0004 cm, so it spans the
            // same width as the table.
            this.subReport1.ReportSource.Width = this.Width;

            // Parameters are addressed by index, so indexes 0 to 8 must stay in the order they are
            // added in InitializeComponent, from ParaBearbeitetAm to ParaNotYetFinishedText. An
            // unset date is passed as an empty string, and a set one as the current culture's
            // short date.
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
                this.subReport1.Parameters[4].Value = AItemsList.ReviewedAm.ToShortDateString(); ;
            }
            else
            {
                this.subReport1.Parameters[4].Value = "";
            }

            this.subReport1.Parameters[5].Value = AItemsList.ReviewedVon;
            // Index 6 is ParaIstFertig, index 7 is ParaOrdnerAblage and index 8 is
            // ParaNotYetFinishedText.
            this.subReport1.Parameters[6].Value = AItemsList.IstFertigBearbeitet;
            this.subReport1.Parameters[7].Value = AItemsList.OrdnerAblage;
            this.subReport1.Parameters[8].Value = AItemsList.istNochNichtFertigText;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule5 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule6 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule7 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule8 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule9 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule10 = new Telerik.Reporting.Drawing.FormattingRule();
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.panel1 = new Telerik.Reporting.Panel();
            this.EinzelfallpruefungCaptionTextBox = new Telerik.Reporting.TextBox();
            this.IKSPruefungCaptionTextBox = new Telerik.Reporting.TextBox();
            this.ZusatzHinweise1CaptionTextBox = new Telerik.Reporting.TextBox();
            this.Zusatzhinweise2CaptionTextBox = new Telerik.Reporting.TextBox();
            this.postentextCaptionTextBox = new Telerik.Reporting.TextBox();
            this.WesentlichesPrueffeldCaptionTextBox = new Telerik.Reporting.TextBox();
            this.SonstigeRisikenCaptionTextBox = new Telerik.Reporting.TextBox();
            this.labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.labelsGroup = new Telerik.Reporting.Group();
            this.gruppe1GroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.gruppe1DataTextBox = new Telerik.Reporting.TextBox();
            this.gruppe3DataTextBox = new Telerik.Reporting.TextBox();
            this.gruppe1GroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.gruppe3Group = new Telerik.Reporting.Group();
            this.gruppe3GroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.gruppe3GroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.gruppe2GroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.gruppe2DataTextBox = new Telerik.Reporting.TextBox();
            this.gruppe2GroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.gruppe2Group = new Telerik.Reporting.Group();
            this.gruppe1Group = new Telerik.Reporting.Group();
            this.pageHeader = new Telerik.Reporting.PageHeaderSection();
            this.pageHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.pageFooter = new Telerik.Reporting.PageFooterSection();
            this.textBoxStichtag = new Telerik.Reporting.TextBox();
            this.textBoxMandant = new Telerik.Reporting.TextBox();
            this.pageInfoTextBox = new Telerik.Reporting.TextBox();
            this.panel3 = new Telerik.Reporting.Panel();
            this.reportHeader = new Telerik.Reporting.ReportHeaderSection();
            this.htbGrundsatz = new Telerik.Reporting.HtmlTextBox();
            this.reportHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.nichtauffindbar = new Telerik.Reporting.HtmlTextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.postentextDataTextBox = new Telerik.Reporting.TextBox();
            this.wesentlichesPrueffeldDataTextBox = new Telerik.Reporting.TextBox();
            this.sonstigeRisikenDataTextBox = new Telerik.Reporting.TextBox();
            this.zusatzHinweis1DataTextBox = new Telerik.Reporting.TextBox();
            this.iksPruefungDataTextBox = new Telerik.Reporting.TextBox();
            this.einzelfallpruefungDataTextBox = new Telerik.Reporting.TextBox();
            this.zusatzHinweis2DataTextBox = new Telerik.Reporting.TextBox();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.subReport1 = new Telerik.Reporting.SubReport();
            this.subReportDocumentSignature1 = new GarlaLio.Reports.SubReportDocumentSignature();
            this.htbAttachments = new Telerik.Reporting.HtmlTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // labelsGroupHeader
            // 
            this.labelsGroupHeader.Height = new Telerik.Reporting.Drawing.Unit(1.3000003099441528D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.panel1,
            this.postentextCaptionTextBox,
            this.WesentlichesPrueffeldCaptionTextBox,
            this.SonstigeRisikenCaptionTextBox});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.panel1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EinzelfallpruefungCaptionTextBox,
            this.IKSPruefungCaptionTextBox,
            this.ZusatzHinweise1CaptionTextBox,
            this.Zusatzhinweise2CaptionTextBox});
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.000404357910156D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.299799919128418D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.panel1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // EinzelfallpruefungCaptionTextBox
            // 
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer4istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule1.Style.Visible = false;
            this.EinzelfallpruefungCaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.EinzelfallpruefungCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(20.599895477294922D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05000017583370209D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallpruefungCaptionTextBox.Name = "EinzelfallpruefungCaptionTextBox";
            this.EinzelfallpruefungCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6500001549720764D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallpruefungCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.EinzelfallpruefungCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.EinzelfallpruefungCaptionTextBox.StyleName = "Caption";
            this.EinzelfallpruefungCaptionTextBox.Value = "Einzelfallpruefung";
            // 
            // IKSPruefungCaptionTextBox
            // 
            formattingRule2.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer3istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule2.Style.Visible = false;
            this.IKSPruefungCaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule2});
            this.IKSPruefungCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(17.999893188476562D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.IKSPruefungCaptionTextBox.Name = "IKSPruefungCaptionTextBox";
            this.IKSPruefungCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6470837593078613D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.IKSPruefungCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.IKSPruefungCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.IKSPruefungCaptionTextBox.StyleName = "Caption";
            this.IKSPruefungCaptionTextBox.Value = "IKSPruefung";
            // 
            // ZusatzHinweise1CaptionTextBox
            // 
            formattingRule3.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer2istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule3.Style.Visible = false;
            this.ZusatzHinweise1CaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule3});
            this.ZusatzHinweise1CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(14.09999942779541D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.ZusatzHinweise1CaptionTextBox.Name = "ZusatzHinweise1CaptionTextBox";
            this.ZusatzHinweise1CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.799999952316284D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6499999761581421D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.ZusatzHinweise1CaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.ZusatzHinweise1CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ZusatzHinweise1CaptionTextBox.StyleName = "Caption";
            this.ZusatzHinweise1CaptionTextBox.Value = "ZusatzHinweise1";
            // 
            // Zusatzhinweise2CaptionTextBox
            // 
            formattingRule4.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer5istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule4.Style.Visible = false;
            this.Zusatzhinweise2CaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule4});
            this.Zusatzhinweise2CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(23.199893951416016D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05000017583370209D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.Zusatzhinweise2CaptionTextBox.Name = "Zusatzhinweise2CaptionTextBox";
            this.Zusatzhinweise2CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.800001382827759D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6500001549720764D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.Zusatzhinweise2CaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.Zusatzhinweise2CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.Zusatzhinweise2CaptionTextBox.StyleName = "Caption";
            this.Zusatzhinweise2CaptionTextBox.Value = "Zusatzhinweise2";
            // 
            // postentextCaptionTextBox
            // 
            this.postentextCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextCaptionTextBox.Name = "postentextCaptionTextBox";
            this.postentextCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.75D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6470837593078613D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextCaptionTextBox.StyleName = "Caption";
            this.postentextCaptionTextBox.Value = "Postentext";
            // 
            // WesentlichesPrueffeldCaptionTextBox
            // 
            this.WesentlichesPrueffeldCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.899999618530273D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05000000074505806D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.WesentlichesPrueffeldCaptionTextBox.Name = "WesentlichesPrueffeldCaptionTextBox";
            this.WesentlichesPrueffeldCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.650000274181366D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.WesentlichesPrueffeldCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.WesentlichesPrueffeldCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.WesentlichesPrueffeldCaptionTextBox.StyleName = "Caption";
            this.WesentlichesPrueffeldCaptionTextBox.Value = "WesentlichesPrueffeld";
            // 
            // SonstigeRisikenCaptionTextBox
            // 
            this.SonstigeRisikenCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(11.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.SonstigeRisikenCaptionTextBox.Name = "SonstigeRisikenCaptionTextBox";
            this.SonstigeRisikenCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6470837593078613D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.SonstigeRisikenCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.SonstigeRisikenCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SonstigeRisikenCaptionTextBox.StyleName = "Caption";
            this.SonstigeRisikenCaptionTextBox.Value = "SonstigeRisiken";
            // 
            // labelsGroupFooter
            // 
            this.labelsGroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupFooter.Name = "labelsGroupFooter";
            this.labelsGroupFooter.Style.Visible = false;
            // 
            // labelsGroup
            // 
            this.labelsGroup.GroupFooter = this.labelsGroupFooter;
            this.labelsGroup.GroupHeader = this.labelsGroupHeader;
            this.labelsGroup.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppe1GroupHeader
            // 
            formattingRule5.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppe1", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule5.Style.Visible = false;
            this.gruppe1GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.gruppe1GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe1GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe1DataTextBox});
            this.gruppe1GroupHeader.Name = "gruppe1GroupHeader";
            // 
            // gruppe1DataTextBox
            // 
            this.gruppe1DataTextBox.Name = "gruppe1DataTextBox";
            this.gruppe1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.0000057220459D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppe1DataTextBox.Style.Font.Bold = true;
            this.gruppe1DataTextBox.StyleName = "Data";
            this.gruppe1DataTextBox.Value = "=Fields.Gruppe1";
            // 
            // gruppe3DataTextBox
            // 
            this.gruppe3DataTextBox.Name = "gruppe3DataTextBox";
            this.gruppe3DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.75D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppe3DataTextBox.StyleName = "Data";
            this.gruppe3DataTextBox.Value = "=Fields.Gruppe3";
            // 
            // gruppe1GroupFooter
            // 
            this.gruppe1GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe1GroupFooter.Name = "gruppe1GroupFooter";
            this.gruppe1GroupFooter.Style.Visible = false;
            // 
            // gruppe3Group
            // 
            this.gruppe3Group.GroupFooter = this.gruppe3GroupFooter;
            this.gruppe3Group.GroupHeader = this.gruppe3GroupHeader;
            this.gruppe3Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Gruppe3")});
            this.gruppe3Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppe3GroupFooter
            // 
            this.gruppe3GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe3GroupFooter.Name = "gruppe3GroupFooter";
            this.gruppe3GroupFooter.Style.Visible = false;
            // 
            // gruppe3GroupHeader
            // 
            this.gruppe3GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe3GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe3DataTextBox});
            this.gruppe3GroupHeader.Name = "gruppe3GroupHeader";
            this.gruppe3GroupHeader.Style.Visible = false;
            // 
            // gruppe2GroupHeader
            // 
            formattingRule6.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppe2", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule6.Style.Visible = false;
            this.gruppe2GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule6});
            this.gruppe2GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe2GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe2DataTextBox});
            this.gruppe2GroupHeader.Name = "gruppe2GroupHeader";
            // 
            // gruppe2DataTextBox
            // 
            this.gruppe2DataTextBox.Name = "gruppe2DataTextBox";
            this.gruppe2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.0000057220459D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppe2DataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.gruppe2DataTextBox.Style.Font.Bold = true;
            this.gruppe2DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            this.gruppe2DataTextBox.StyleName = "Data";
            this.gruppe2DataTextBox.Value = "=Fields.Gruppe2";
            // 
            // gruppe2GroupFooter
            // 
            this.gruppe2GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe2GroupFooter.Name = "gruppe2GroupFooter";
            this.gruppe2GroupFooter.Style.Visible = false;
            // 
            // gruppe2Group
            // 
            this.gruppe2Group.GroupFooter = this.gruppe2GroupFooter;
            this.gruppe2Group.GroupHeader = this.gruppe2GroupHeader;
            this.gruppe2Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Gruppe2")});
            this.gruppe2Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppe1Group
            // 
            this.gruppe1Group.GroupFooter = this.gruppe1GroupFooter;
            this.gruppe1Group.GroupHeader = this.gruppe1GroupHeader;
            this.gruppe1Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Gruppe1")});
            this.gruppe1Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // pageHeader
            // 
            this.pageHeader.Height = new Telerik.Reporting.Drawing.Unit(0.8999999761581421D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderDocumentTitle});
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.PrintOnFirstPage = false;
            // 
            // pageHeaderDocumentTitle
            // 
            this.pageHeaderDocumentTitle.Name = "pageHeaderDocumentTitle";
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.99989891052246D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.800000011920929D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(12D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageHeaderDocumentTitle.StyleName = "PageInfo";
            this.pageHeaderDocumentTitle.Value = "reportNameTextBox";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = new Telerik.Reporting.Drawing.Unit(0.6400012969970703D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxStichtag,
            this.textBoxMandant,
            this.pageInfoTextBox,
            this.panel3});
            this.pageFooter.Name = "pageFooter";
            this.pageFooter.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.None;
            // 
            // textBoxStichtag
            // 
            this.textBoxStichtag.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxStichtag.CanGrow = false;
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(19.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Name = "textBoxStichtag";
            this.textBoxStichtag.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.500402927398682D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000005006790161D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxStichtag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxStichtag.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStichtag.Value = "textBoxStichtag";
            // 
            // textBoxMandant
            // 
            this.textBoxMandant.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            // 
            // pageInfoTextBox
            // 
            this.pageInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(12.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.0004026889801025D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            // 
            // panel3
            // 
            this.panel3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.999494552612305D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.24895766377449036D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            // 
            // reportHeader
            // 
            this.reportHeader.Height = new Telerik.Reporting.Drawing.Unit(1.600000023841858D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbGrundsatz,
            this.reportHeaderDocumentTitle});
            this.reportHeader.Name = "reportHeader";
            // 
            // htbGrundsatz
            // 
            this.htbGrundsatz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6002998352050781D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Name = "htbGrundsatz";
            this.htbGrundsatz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.0000057220459D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6494996547698975D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.None;
            this.htbGrundsatz.Style.BorderWidth.Bottom = new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Point);
            this.htbGrundsatz.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbGrundsatz.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbGrundsatz.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.htbGrundsatz.StyleName = "Titel";
            this.htbGrundsatz.Value = "htbGrundsatz";
            // 
            // reportHeaderDocumentTitle
            // 
            this.reportHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(9.992122068069875E-05D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Name = "reportHeaderDocumentTitle";
            this.reportHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.999492645263672D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.reportHeaderDocumentTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderDocumentTitle.StyleName = "Title";
            this.reportHeaderDocumentTitle.Value = "titleTextBox";
            // 
            // nichtauffindbar
            // 
            this.nichtauffindbar.Name = "nichtauffindbar";
            this.nichtauffindbar.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.nichtauffindbar.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.nichtauffindbar.Style.Font.Bold = false;
            this.nichtauffindbar.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.nichtauffindbar.StyleName = "Title";
            this.nichtauffindbar.Value = "htbGrundsatz";
            // 
            // detail
            // 
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.postentextDataTextBox,
            this.wesentlichesPrueffeldDataTextBox,
            this.sonstigeRisikenDataTextBox,
            this.zusatzHinweis1DataTextBox,
            this.iksPruefungDataTextBox,
            this.einzelfallpruefungDataTextBox,
            this.zusatzHinweis2DataTextBox});
            this.detail.Name = "detail";
            // 
            // postentextDataTextBox
            // 
            this.postentextDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.04250023141503334D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextDataTextBox.Name = "postentextDataTextBox";
            this.postentextDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.75D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextDataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.postentextDataTextBox.StyleName = "Data";
            this.postentextDataTextBox.Value = "=Fields.Postentext";
            // 
            // wesentlichesPrueffeldDataTextBox
            // 
            this.wesentlichesPrueffeldDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.899999618530273D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.0426003523170948D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.wesentlichesPrueffeldDataTextBox.Name = "wesentlichesPrueffeldDataTextBox";
            this.wesentlichesPrueffeldDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.wesentlichesPrueffeldDataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.wesentlichesPrueffeldDataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.wesentlichesPrueffeldDataTextBox.StyleName = "Data";
            this.wesentlichesPrueffeldDataTextBox.Value = "=Fields.WesentlichesPrueffeld";
            // 
            // sonstigeRisikenDataTextBox
            // 
            this.sonstigeRisikenDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(11.5D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.04250023141503334D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.sonstigeRisikenDataTextBox.Name = "sonstigeRisikenDataTextBox";
            this.sonstigeRisikenDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5000007152557373D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.sonstigeRisikenDataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.sonstigeRisikenDataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.sonstigeRisikenDataTextBox.StyleName = "Data";
            this.sonstigeRisikenDataTextBox.Value = "=Fields.SonstigeRisiken";
            // 
            // zusatzHinweis1DataTextBox
            // 
            formattingRule7.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer2istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule7.Style.Visible = false;
            this.zusatzHinweis1DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule7});
            this.zusatzHinweis1DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(14.09999942779541D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.zusatzHinweis1DataTextBox.Name = "zusatzHinweis1DataTextBox";
            this.zusatzHinweis1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.8000009059906006D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.zusatzHinweis1DataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.zusatzHinweis1DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.zusatzHinweis1DataTextBox.StyleName = "Data";
            this.zusatzHinweis1DataTextBox.Value = "=Fields.ZusatzHinweis1";
            // 
            // iksPruefungDataTextBox
            // 
            formattingRule8.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer3istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule8.Style.Visible = false;
            this.iksPruefungDataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule8});
            this.iksPruefungDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(17.99989128112793D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.iksPruefungDataTextBox.Name = "iksPruefungDataTextBox";
            this.iksPruefungDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5000011920928955D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.iksPruefungDataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.iksPruefungDataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.iksPruefungDataTextBox.StyleName = "Data";
            this.iksPruefungDataTextBox.Value = "=Fields.IKSPruefung";
            // 
            // einzelfallpruefungDataTextBox
            // 
            formattingRule9.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer4istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule9.Style.Visible = false;
            this.einzelfallpruefungDataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule9});
            this.einzelfallpruefungDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(20.599895477294922D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.einzelfallpruefungDataTextBox.Name = "einzelfallpruefungDataTextBox";
            this.einzelfallpruefungDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.499999523162842D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.einzelfallpruefungDataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.einzelfallpruefungDataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.einzelfallpruefungDataTextBox.StyleName = "Data";
            this.einzelfallpruefungDataTextBox.Value = "=Fields.Einzelfallpruefung";
            // 
            // zusatzHinweis2DataTextBox
            // 
            formattingRule10.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer5istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule10.Style.Visible = false;
            this.zusatzHinweis2DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule10});
            this.zusatzHinweis2DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(23.199893951416016D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.00010012308484874666D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.zusatzHinweis2DataTextBox.Name = "zusatzHinweis2DataTextBox";
            this.zusatzHinweis2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.8000009059906006D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.zusatzHinweis2DataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.zusatzHinweis2DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.zusatzHinweis2DataTextBox.StyleName = "Data";
            this.zusatzHinweis2DataTextBox.Value = "=Fields.ZusatzHinweis2";
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.Height = new Telerik.Reporting.Drawing.Unit(5.437816143035889D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.subReport1,
            this.htbAttachments});
            this.reportFooterSection1.Name = "reportFooterSection1";
            // 
            // subReport1
            // 
            this.subReport1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.4706253409385681D, Telerik.Reporting.Drawing.UnitType.Cm));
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
            this.subReport1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.99989891052246D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(4.967191219329834D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.subReport1.Style.Visible = true;
            // 
            // htbAttachments
            // 
            this.htbAttachments.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.07062552869319916D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Name = "htbAttachments";
            this.htbAttachments.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.999893188476562D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.20000030100345612D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbAttachments.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.htbAttachments.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbAttachments.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224D, Telerik.Reporting.Drawing.UnitType.Cm);
            // 
            // Report_G3_VorabEinschaetzung
            // 
            this.DataSource = typeof(Container_G3_Auftragsplanung);
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            this.labelsGroup,
            this.gruppe3Group,
            this.gruppe2Group,
            this.gruppe1Group});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.labelsGroupHeader,
            this.labelsGroupFooter,
            this.gruppe3GroupHeader,
            this.gruppe3GroupFooter,
            this.gruppe2GroupHeader,
            this.gruppe2GroupFooter,
            this.gruppe1GroupHeader,
            this.gruppe1GroupFooter,
            this.pageHeader,
            this.pageFooter,
            this.reportHeader,
            this.detail,
            this.reportFooterSection1});
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.5D, Telerik.Reporting.Drawing.UnitType.Cm));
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
            this.Width = new Telerik.Reporting.Drawing.Unit(27.000402450561523D, Telerik.Reporting.Drawing.UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        private GroupHeaderSection labelsGroupHeader;
        private TextBox postentextCaptionTextBox;
        private TextBox WesentlichesPrueffeldCaptionTextBox;
        private TextBox SonstigeRisikenCaptionTextBox;
        /// <summary>
        /// This box and the IKS, Einzelfall and Zusatzhinweise2 captions sit in panel1. Each one,
        /// and its data box, is hidden when Pruefer2, 3, 4 or 5istBelegt, in that order, equals
        /// "False".
        /// </summary>
        private TextBox ZusatzHinweise1CaptionTextBox;
        private TextBox IKSPruefungCaptionTextBox;
        private TextBox EinzelfallpruefungCaptionTextBox;
        private TextBox Zusatzhinweise2CaptionTextBox;
        private GroupFooterSection labelsGroupFooter;
        private Group labelsGroup;
        /// <summary>
        /// The Gruppe1 and Gruppe2 headers are hidden when their field is an empty string.
        /// </summary>
        private GroupHeaderSection gruppe1GroupHeader;
        private TextBox gruppe1DataTextBox;
        private GroupFooterSection gruppe1GroupFooter;
        /// <summary>
        /// Groups nest in the order they are listed: labelsGroup is outermost, then gruppe3 and
        /// gruppe2, and gruppe1 is innermost. gruppe3's header is always hidden, so it only splits
        /// rows.
        /// </summary>
        private Group gruppe3Group;
        private GroupHeaderSection gruppe2GroupHeader;
        private TextBox gruppe2DataTextBox;
        private GroupFooterSection gruppe2GroupFooter;
        private Group gruppe2Group;
        private GroupHeaderSection gruppe3GroupHeader;
        private TextBox gruppe3DataTextBox;
        private GroupFooterSection gruppe3GroupFooter;
        private Group gruppe1Group;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;
        private ReportHeaderSection reportHeader;
        private DetailSection detail;
        private TextBox postentextDataTextBox;
        private TextBox wesentlichesPrueffeldDataTextBox;
        private TextBox sonstigeRisikenDataTextBox;
        private TextBox zusatzHinweis1DataTextBox;
        private TextBox iksPruefungDataTextBox;
        private TextBox einzelfallpruefungDataTextBox;
        private TextBox zusatzHinweis2DataTextBox;
        private ReportFooterSection reportFooterSection1;
        private TextBox pageHeaderDocumentTitle;
        private HtmlTextBox nichtauffindbar;  
        private SubReport subReport1;
        /// <summary>
        /// subReport1 renders this instance, and setMyDataSource sets the width and parameters
        /// through subReport1.
        /// </summary>
        private SubReportDocumentSignature subReportDocumentSignature1;
        private TextBox textBoxStichtag;
        private TextBox textBoxMandant;
        private TextBox pageInfoTextBox;
        private Panel panel3;
        private HtmlTextBox htbAttachments;
        private Panel panel1;
        private HtmlTextBox htbGrundsatz;
        private TextBox reportHeaderDocumentTitle;
        #endregion
    }
}
