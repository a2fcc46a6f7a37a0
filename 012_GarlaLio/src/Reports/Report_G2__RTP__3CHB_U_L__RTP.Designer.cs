namespace GarlaLio.Reports
{
    using Telerik.Reporting.Drawing;

    partial class Report_G2__RTP__3CHB_U_L__RTP
    {
        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        private Telerik.Reporting.TextBox chbCaptionTextBox;
        private Telerik.Reporting.TextBox stellungnahmeCaptionTextBox;
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.GroupHeaderSection gruppierung2GroupHeader;
        private Telerik.Reporting.TextBox gruppierung2DataTextBox;
        private Telerik.Reporting.GroupFooterSection gruppierung2GroupFooter;
        private Telerik.Reporting.Group gruppierung2Group;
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
        private Telerik.Reporting.CheckBox checkBox1;
        private Telerik.Reporting.CheckBox checkBox2;
        private Telerik.Reporting.CheckBox checkBox3;
        private Telerik.Reporting.TextBox frageTextCaptionTextBox;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        private Telerik.Reporting.HtmlTextBox htbGrundsatz;
        private Telerik.Reporting.HtmlTextBox htbErgebnis;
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule5 = new Telerik.Reporting.Drawing.FormattingRule();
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
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.htbErgebnis = new Telerik.Reporting.HtmlTextBox();
            this.subReport1 = new Telerik.Reporting.SubReport();
            this.subReportDocumentSignature1 = new SubReportDocumentSignature();
            this.htbErgebnis2 = new Telerik.Reporting.HtmlTextBox();
            this.htbErgebnis3 = new Telerik.Reporting.HtmlTextBox();
            this.htbAttachments = new Telerik.Reporting.HtmlTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // labelsGroupHeader
            // 
            this.labelsGroupHeader.Height = Unit.Cm(0.7860413193702698D);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.frageTextCaptionTextBox,
            this.chbCaptionTextBox,
            this.stellungnahmeCaptionTextBox,
            this.panel1});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            this.labelsGroupHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // frageTextCaptionTextBox
            // 
            this.frageTextCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.05291666463017464D));
            this.frageTextCaptionTextBox.Name = "frageTextCaptionTextBox";
            this.frageTextCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6D), Unit.Cm(0.6000000238418579D));
            this.frageTextCaptionTextBox.Style.Font.Bold = true;
            this.frageTextCaptionTextBox.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.frageTextCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.frageTextCaptionTextBox.StyleName = "Caption";
            this.frageTextCaptionTextBox.Value = "FrageText";
            // 
            // chbCaptionTextBox
            // 
            this.chbCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(6.299999713897705D), Unit.Cm(0.05291666463017464D));
            this.chbCaptionTextBox.Name = "chbCaptionTextBox";
            this.chbCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(4.79979944229126D), Unit.Cm(0.6000000238418579D));
            this.chbCaptionTextBox.Style.Font.Bold = true;
            this.chbCaptionTextBox.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.chbCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.chbCaptionTextBox.StyleName = "Caption";
            this.chbCaptionTextBox.Value = "chbText";
            // 
            // stellungnahmeCaptionTextBox
            // 
            this.stellungnahmeCaptionTextBox.Culture = new System.Globalization.CultureInfo("");
            this.stellungnahmeCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(11.09999942779541D), Unit.Cm(0.05291666463017464D));
            this.stellungnahmeCaptionTextBox.Name = "stellungnahmeCaptionTextBox";
            this.stellungnahmeCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.899899959564209D), Unit.Cm(0.6000000238418579D));
            this.stellungnahmeCaptionTextBox.Style.Font.Bold = true;
            this.stellungnahmeCaptionTextBox.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.stellungnahmeCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.stellungnahmeCaptionTextBox.StyleName = "Caption";
            this.stellungnahmeCaptionTextBox.Value = "Stellungnahme";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel1.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.00010012308484874666D), Unit.Cm(0.6716662645339966D));
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(17.999797821044922D), Unit.Cm(0.13229165971279144D));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            // 
            // labelsGroupFooter
            // 
            this.labelsGroupFooter.Height = Unit.Cm(0.7143749594688416D);
            this.labelsGroupFooter.Name = "labelsGroupFooter";
            this.labelsGroupFooter.Style.Visible = false;
            // 
            // labelsGroup
            // 
            this.labelsGroup.GroupFooter = this.labelsGroupFooter;
            this.labelsGroup.GroupHeader = this.labelsGroupHeader;
            this.labelsGroup.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppierung2GroupHeader
            // 
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppierung2", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule1.Style.Visible = false;
            this.gruppierung2GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.gruppierung2GroupHeader.Height = Unit.Cm(0.7143749594688416D);
            this.gruppierung2GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppierung2DataTextBox});
            this.gruppierung2GroupHeader.Name = "gruppierung2GroupHeader";
            // 
            // gruppierung2DataTextBox
            // 
            this.gruppierung2DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.05291666463017464D), Unit.Cm(0.05291666463017464D));
            this.gruppierung2DataTextBox.Name = "gruppierung2DataTextBox";
            this.gruppierung2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(17.94698143005371D), Unit.Cm(0.6000000238418579D));
            this.gruppierung2DataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.gruppierung2DataTextBox.Style.Font.Bold = true;
            this.gruppierung2DataTextBox.Style.Font.Size = Unit.Point(10D);
            this.gruppierung2DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.gruppierung2DataTextBox.StyleName = "Data";
            this.gruppierung2DataTextBox.Value = "=Fields.Gruppierung2";
            // 
            // gruppierung2GroupFooter
            // 
            formattingRule2.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.[Gruppierung2_Ergebnis]", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule2.Style.Visible = false;
            this.gruppierung2GroupFooter.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule2});
            this.gruppierung2GroupFooter.Height = Unit.Cm(0.38562485575675964D);
            this.gruppierung2GroupFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbGruppierung2Ergebnis});
            this.gruppierung2GroupFooter.Name = "gruppierung2GroupFooter";
            this.gruppierung2GroupFooter.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.gruppierung2GroupFooter.Style.Visible = true;
            // 
            // htbGruppierung2Ergebnis
            // 
            this.htbGruppierung2Ergebnis.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.11427515745162964D));
            this.htbGruppierung2Ergebnis.Name = "htbGruppierung2Ergebnis";
            this.htbGruppierung2Ergebnis.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.00291633605957D), Unit.Cm(0.20000000298023224D));
            this.htbGruppierung2Ergebnis.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.htbGruppierung2Ergebnis.Style.Padding.Bottom = Unit.Cm(0.30000001192092896D);
            this.htbGruppierung2Ergebnis.Style.Visible = true;
            this.htbGruppierung2Ergebnis.Value = "{Fields.[Gruppierung2_Ergebnis]}";
            // 
            // gruppierung2Group
            // 
            this.gruppierung2Group.GroupFooter = this.gruppierung2GroupFooter;
            this.gruppierung2Group.GroupHeader = this.gruppierung2GroupHeader;
            this.gruppierung2Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Gruppierung2")});
            this.gruppierung2Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppierung1GroupHeader
            // 
            formattingRule3.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppierung1", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule3.Style.Visible = false;
            this.gruppierung1GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule3});
            this.gruppierung1GroupHeader.Height = Unit.Cm(0.7143749594688416D);
            this.gruppierung1GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppierung1DataTextBox});
            this.gruppierung1GroupHeader.Name = "gruppierung1GroupHeader";
            // 
            // gruppierung1DataTextBox
            // 
            this.gruppierung1DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.05291656404733658D), Unit.Cm(0.05291666463017464D));
            this.gruppierung1DataTextBox.Name = "gruppierung1DataTextBox";
            this.gruppierung1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(17.94698143005371D), Unit.Cm(0.6000000238418579D));
            this.gruppierung1DataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.gruppierung1DataTextBox.Style.Font.Bold = true;
            this.gruppierung1DataTextBox.StyleName = "Data";
            this.gruppierung1DataTextBox.Value = "=Fields.Gruppierung1";
            // 
            // gruppierung1GroupFooter
            // 
            this.gruppierung1GroupFooter.Height = Unit.Cm(0.7143749594688416D);
            this.gruppierung1GroupFooter.Name = "gruppierung1GroupFooter";
            this.gruppierung1GroupFooter.Style.Visible = false;
            // 
            // gruppierung1Group
            // 
            this.gruppierung1Group.GroupFooter = this.gruppierung1GroupFooter;
            this.gruppierung1Group.GroupHeader = this.gruppierung1GroupHeader;
            this.gruppierung1Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("=Fields.Gruppierung1")});
            this.gruppierung1Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // pageHeader
            // 
            this.pageHeader.Height = Unit.Cm(1.2999999523162842D);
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
            this.pageHeaderPageTitle.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.6000000238418579D));
            this.pageHeaderPageTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageHeaderPageTitle.Style.Font.Bold = true;
            this.pageHeaderPageTitle.Style.Font.Size = Unit.Point(12D);
            this.pageHeaderPageTitle.Style.Padding.Bottom = Unit.Cm(0.20000000298023224D);
            this.pageHeaderPageTitle.Value = "pageHeaderPageTitle";
            // 
            // pageHeaderDocumentTitle
            // 
            this.pageHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.6001999378204346D));
            this.pageHeaderDocumentTitle.Name = "pageHeaderDocumentTitle";
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.6000000238418579D));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Size = Unit.Point(11D);
            this.pageHeaderDocumentTitle.Style.Padding.Bottom = Unit.Cm(0.20000000298023224D);
            this.pageHeaderDocumentTitle.StyleName = "PageInfo";
            this.pageHeaderDocumentTitle.Value = "pageHeaderDocumentTitle";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = Unit.Cm(0.6400012969970703D);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxStichtag,
            this.textBoxMandant,
            this.pageInfoTextBox,
            this.panel3});
            this.pageFooter.Name = "pageFooter";
            this.pageFooter.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageFooter.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // textBoxStichtag
            // 
            this.textBoxStichtag.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxStichtag.CanGrow = false;
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.5D), Unit.Cm(0.03999999910593033D));
            this.textBoxStichtag.Name = "textBoxStichtag";
            this.textBoxStichtag.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.500402927398682D), Unit.Cm(0.6000005006790161D));
            this.textBoxStichtag.Style.Font.Size = Unit.Point(10D);
            this.textBoxStichtag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxStichtag.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStichtag.Value = "textBoxStichtag";
            // 
            // textBoxMandant
            // 
            this.textBoxMandant.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.03999999910593033D));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.5D), Unit.Cm(0.6000000238418579D));
            this.textBoxMandant.Style.Font.Size = Unit.Point(10D);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            // 
            // pageInfoTextBox
            // 
            this.pageInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(8D), Unit.Cm(0.03999999910593033D));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(1.9004031419754028D), Unit.Cm(0.6000000238418579D));
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            // 
            // panel3
            // 
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(17.99989891052246D), Unit.Cm(0.20000070333480835D));
            this.panel3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Groove;
            // 
            // reportHeader
            // 
            this.reportHeader.Height = Unit.Cm(1.5D);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbGrundsatz,
            this.reportHeaderPageTitle,
            this.reportHeaderDocumentTitle});
            this.reportHeader.Name = "reportHeader";
            // 
            // htbGrundsatz
            // 
            this.htbGrundsatz.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(1.3000001907348633D));
            this.htbGrundsatz.Name = "htbGrundsatz";
            this.htbGrundsatz.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.12999999523162842D));
            this.htbGrundsatz.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.htbGrundsatz.Style.Padding.Bottom = Unit.Cm(0.30000001192092896D);
            this.htbGrundsatz.Value = "htbGrundsatz";
            // 
            // reportHeaderPageTitle
            // 
            this.reportHeaderPageTitle.Name = "reportHeaderPageTitle";
            this.reportHeaderPageTitle.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.6000000238418579D));
            this.reportHeaderPageTitle.Style.Font.Bold = true;
            this.reportHeaderPageTitle.Style.Font.Size = Unit.Point(13D);
            this.reportHeaderPageTitle.Style.Padding.Bottom = Unit.Cm(0.20000000298023224D);
            this.reportHeaderPageTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderPageTitle.Value = "reportHeaderPageTitle";
            // 
            // reportHeaderDocumentTitle
            // 
            this.reportHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.6000000834465027D));
            this.reportHeaderDocumentTitle.Name = "reportHeaderDocumentTitle";
            this.reportHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.5998000502586365D));
            this.reportHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.reportHeaderDocumentTitle.Style.Font.Size = Unit.Point(12D);
            this.reportHeaderDocumentTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderDocumentTitle.StyleName = "Title";
            this.reportHeaderDocumentTitle.Value = "reportHeaderDocumentTitle";
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(2.203125D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.chbText1DataTextBox,
            this.chbText2DataTextBox,
            this.chbText3DataTextBox,
            this.htbFrageText,
            this.htbStellungnahme,
            this.checkBox1,
            this.checkBox2,
            this.checkBox3,
            this.panel2});
            this.detail.Name = "detail";
            this.detail.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // chbText1DataTextBox
            // 
            this.chbText1DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(6.299999713897705D), Unit.Cm(0.15687502920627594D));
            this.chbText1DataTextBox.Name = "chbText1DataTextBox";
            this.chbText1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.999800205230713D), Unit.Cm(0.6000000238418579D));
            this.chbText1DataTextBox.StyleName = "Data";
            this.chbText1DataTextBox.Value = "=Fields.chbText1";
            // 
            // chbText2DataTextBox
            // 
            this.chbText2DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(6.299999713897705D), Unit.Cm(0.7568750381469727D));
            this.chbText2DataTextBox.Name = "chbText2DataTextBox";
            this.chbText2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.999800205230713D), Unit.Cm(0.6000000238418579D));
            this.chbText2DataTextBox.StyleName = "Data";
            this.chbText2DataTextBox.Value = "=Fields.chbText2";
            // 
            // chbText3DataTextBox
            // 
            formattingRule4.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.chbText3", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule4.Style.Visible = false;
            this.chbText3DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule4});
            this.chbText3DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(6.299999713897705D), Unit.Cm(1.3568750619888306D));
            this.chbText3DataTextBox.Name = "chbText3DataTextBox";
            this.chbText3DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.999800205230713D), Unit.Cm(0.6000000238418579D));
            this.chbText3DataTextBox.StyleName = "Data";
            this.chbText3DataTextBox.Value = "=Fields.chbText3";
            // 
            // htbFrageText
            // 
            this.htbFrageText.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.05291666463017464D), Unit.Cm(0.1568751037120819D));
            this.htbFrageText.Name = "htbFrageText";
            this.htbFrageText.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(5.947083473205566D), Unit.Cm(1.8000003099441528D));
            this.htbFrageText.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.htbFrageText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.htbFrageText.StyleName = "Data";
            this.htbFrageText.Value = "{Fields.FrageText}";
            // 
            // htbStellungnahme
            // 
            this.htbStellungnahme.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(11.09999942779541D), Unit.Cm(0.15687502920627594D));
            this.htbStellungnahme.Name = "htbStellungnahme";
            this.htbStellungnahme.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.900000095367432D), Unit.Cm(1.8000003099441528D));
            this.htbStellungnahme.Style.Padding.Bottom = Unit.Cm(0.10000000149011612D);
            this.htbStellungnahme.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.htbStellungnahme.StyleName = "Data";
            this.htbStellungnahme.Value = "{Fields.Stellungnahme}";
            // 
            // checkBox1
            // 
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            formattingRule5.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.chbText3", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule5.Style.Visible = false;
            this.checkBox1.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.checkBox1.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.300000190734863D), Unit.Cm(1.3568753004074097D));
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(0.8000004291534424D), Unit.Cm(0.599999725818634D));
            this.checkBox1.Value = "= Fields.chbValue3";
            // 
            // checkBox2
            // 
            this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.300000190734863D), Unit.Cm(0.1568751037120819D));
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(0.8000004291534424D), Unit.Cm(0.599999725818634D));
            this.checkBox2.Value = "= Fields.chbValue1";
            // 
            // checkBox3
            // 
            this.checkBox3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox3.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.300000190734863D), Unit.Cm(0.7566753625869751D));
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(0.8000004291534424D), Unit.Cm(0.599999725818634D));
            this.checkBox3.Value = "= Fields.chbValue2";
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel2.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(2.003124713897705D));
            this.panel2.Name = "panel2";
            this.panel2.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.000402450561523D), Unit.Cm(0.19999989867210388D));
            this.panel2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.Height = Unit.Cm(6.067708492279053D);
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
            this.htbErgebnis.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.05999999865889549D));
            this.htbErgebnis.Name = "htbErgebnis";
            this.htbErgebnis.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.15000000596046448D));
            this.htbErgebnis.Style.Padding.Bottom = Unit.Cm(0.20000000298023224D);
            this.htbErgebnis.Style.Padding.Top = Unit.Cm(0.20000000298023224D);
            this.htbErgebnis.Value = "htbErgebnis";
            // 
            // subReport1
            // 
            this.subReport1.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(1.0677084922790527D));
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
            this.subReport1.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.000402450561523D), Unit.Cm(4.967191219329834D));
            this.subReport1.Style.Visible = true;
            // 
            // htbErgebnis2
            // 
            this.htbErgebnis2.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.2800000011920929D));
            this.htbErgebnis2.Name = "htbErgebnis2";
            this.htbErgebnis2.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.15000000596046448D));
            this.htbErgebnis2.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.htbErgebnis2.Style.Padding.Bottom = Unit.Cm(0.20000000298023224D);
            this.htbErgebnis2.Style.Padding.Top = Unit.Cm(0.20000000298023224D);
            this.htbErgebnis2.Value = "htbErgebnis";
            // 
            // htbErgebnis3
            // 
            this.htbErgebnis3.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.47999998927116394D));
            this.htbErgebnis3.Name = "htbErgebnis3";
            this.htbErgebnis3.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18D), Unit.Cm(0.15000000596046448D));
            this.htbErgebnis3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.htbErgebnis3.Style.Padding.Bottom = Unit.Cm(0.20000000298023224D);
            this.htbErgebnis3.Style.Padding.Top = Unit.Cm(0.20000000298023224D);
            this.htbErgebnis3.Value = "htbErgebnis";
            // 
            // htbAttachments
            // 
            this.htbAttachments.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0.7677083015441895D));
            this.htbAttachments.Name = "htbAttachments";
            this.htbAttachments.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(17.999900817871094D), Unit.Cm(0.20000030100345612D));
            this.htbAttachments.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            this.htbAttachments.Style.Padding.Bottom = Unit.Cm(0.20000000298023224D);
            this.htbAttachments.Style.Padding.Top = Unit.Cm(0.20000000298023224D);
            // 
            // Report_G2__RTP__3CHB_U_L__RTP
            // 
            this.DataSource = typeof(Container_G2__RTP__3CHB_U_L__RTP);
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
            this.PageSettings.Margins.Bottom = Unit.Cm(1.5D);
            this.PageSettings.Margins.Left = Unit.Cm(1D);
            this.PageSettings.Margins.Right = Unit.Cm(1D);
            this.PageSettings.Margins.Top = Unit.Cm(1D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Title")});
            styleRule1.Style.Color = System.Drawing.Color.Black;
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Italic = false;
            styleRule1.Style.Font.Name = "Arial";
            styleRule1.Style.Font.Size = Unit.Point(13D);
            styleRule1.Style.Font.Strikeout = false;
            styleRule1.Style.Font.Underline = false;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption")});
            styleRule2.Style.Color = System.Drawing.Color.Black;
            styleRule2.Style.Font.Name = "Arial";
            styleRule2.Style.Font.Size = Unit.Point(10D);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Data")});
            styleRule3.Style.Font.Name = "Arial";
            styleRule3.Style.Font.Size = Unit.Point(10D);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("PageInfo")});
            styleRule4.Style.Font.Name = "Arial";
            styleRule4.Style.Font.Size = Unit.Point(10D);
            styleRule4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4});
            this.Width = Unit.Cm(18.000402450561523D);
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
