namespace GarlaLio.Reports {
    using System.Drawing;
    using Telerik.Reporting.Drawing;

    public class Report_ZusammenfassungPruefungsvorgehen : Report_Basic {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        Telerik.Reporting.TextBox postentextCaptionTextBox;
        Telerik.Reporting.TextBox SchwerpunktPositionCaptionTextBox;
        Telerik.Reporting.TextBox InhRisikoCaptionTextBox;
        Telerik.Reporting.TextBox IKSPruefungCaptionTextBox;
        Telerik.Reporting.TextBox MindestPruefungCaptionTextBox;
        Telerik.Reporting.TextBox EinzelfallPruefungPflichtCaptionTextBox;
        Telerik.Reporting.TextBox EinzelfallPruefungFreiwilligCaptionTextBox;
        Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        Telerik.Reporting.Group labelsGroup;
        Telerik.Reporting.GroupHeaderSection gruppe1GroupHeader;
        Telerik.Reporting.TextBox gruppe1DataTextBox;
        Telerik.Reporting.GroupFooterSection gruppe1GroupFooter;
        Telerik.Reporting.Group gruppe3Group;
        Telerik.Reporting.GroupHeaderSection gruppe2GroupHeader;
        Telerik.Reporting.TextBox gruppe2DataTextBox;
        Telerik.Reporting.GroupFooterSection gruppe2GroupFooter;
        Telerik.Reporting.Group gruppe2Group;
        Telerik.Reporting.GroupHeaderSection gruppe3GroupHeader;
        Telerik.Reporting.TextBox gruppe3DataTextBox;
        Telerik.Reporting.GroupFooterSection gruppe3GroupFooter;
        Telerik.Reporting.Group gruppe1Group;
        Telerik.Reporting.PageHeaderSection pageHeader;
        Telerik.Reporting.PageFooterSection pageFooter;
        Telerik.Reporting.ReportHeaderSection reportHeader;
        Telerik.Reporting.DetailSection detail;
        Telerik.Reporting.TextBox postentextDataTextBox;
        Telerik.Reporting.TextBox SchwerpunktPositionValueTextBox;
        Telerik.Reporting.TextBox InhRisikoValueTextBox;
        Telerik.Reporting.TextBox IKSPruefungValueTextBox;
        Telerik.Reporting.TextBox MindestPruefungValueTextBox;
        Telerik.Reporting.TextBox EinzelfallPruefungPflichtValueTextBox;
        Telerik.Reporting.TextBox EinzelfallPruefungFreiwilligValueTextBox;
        Telerik.Reporting.TextBox pageHeaderDocumentTitle;
        Telerik.Reporting.HtmlTextBox nichtauffindbar;
        Telerik.Reporting.TextBox textBoxStichtag;
        Telerik.Reporting.TextBox textBoxMandant;
        Telerik.Reporting.TextBox pageInfoTextBox;
        Telerik.Reporting.Panel panel3;
        Telerik.Reporting.Panel panel1;
        Telerik.Reporting.HtmlTextBox htbGrundsatz;
        Telerik.Reporting.TextBox reportHeaderDocumentTitle;
        Telerik.Reporting.TextBox textBox1;
        Telerik.Reporting.TextBox textBox2;
        Telerik.Reporting.TextBox textBox3;

        
        public Report_ZusammenfassungPruefungsvorgehen() {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();

            supportsLandscape = true;
            supportsPortrait = false;
            this.DefaultOrientationPortrait = false;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            var filterGruppe1 = new Telerik.Reporting.Data.Filter();
            var grouping1 = new Telerik.Reporting.Data.Grouping();
            var filterGruppe2 = new Telerik.Reporting.Data.Filter();
            var grouping2 = new Telerik.Reporting.Data.Grouping();
            var grouping3 = new Telerik.Reporting.Data.Grouping();
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.postentextCaptionTextBox = new Telerik.Reporting.TextBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this.EinzelfallPruefungPflichtCaptionTextBox = new Telerik.Reporting.TextBox();
            this.MindestPruefungCaptionTextBox = new Telerik.Reporting.TextBox();
            this.IKSPruefungCaptionTextBox = new Telerik.Reporting.TextBox();
            this.EinzelfallPruefungFreiwilligCaptionTextBox = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.SchwerpunktPositionCaptionTextBox = new Telerik.Reporting.TextBox();
            this.InhRisikoCaptionTextBox = new Telerik.Reporting.TextBox();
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
            this.SchwerpunktPositionValueTextBox = new Telerik.Reporting.TextBox();
            this.InhRisikoValueTextBox = new Telerik.Reporting.TextBox();
            this.IKSPruefungValueTextBox = new Telerik.Reporting.TextBox();
            this.MindestPruefungValueTextBox = new Telerik.Reporting.TextBox();
            this.EinzelfallPruefungPflichtValueTextBox = new Telerik.Reporting.TextBox();
            this.EinzelfallPruefungFreiwilligValueTextBox = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // labelsGroupHeader
            // 
            this.labelsGroupHeader.Height = new Telerik.Reporting.Drawing.Unit(1.4000000953674316, Telerik.Reporting.Drawing.UnitType.Cm);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.postentextCaptionTextBox,
            this.panel1,
            this.SchwerpunktPositionCaptionTextBox,
            this.InhRisikoCaptionTextBox});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            // 
            // postentextCaptionTextBox
            // 
            this.postentextCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextCaptionTextBox.Name = "postentextCaptionTextBox";
            this.postentextCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.75, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6470837593078613, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextCaptionTextBox.StyleName = "Caption";
            this.postentextCaptionTextBox.Value = "Postentext";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.panel1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.EinzelfallPruefungPflichtCaptionTextBox,
            this.MindestPruefungCaptionTextBox,
            this.IKSPruefungCaptionTextBox,
            this.EinzelfallPruefungFreiwilligCaptionTextBox,
            this.textBox1,
            this.textBox2,
            this.textBox3});
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.000404357910156, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(1.268833041191101, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.panel1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // EinzelfallPruefungPflichtCaptionTextBox
            // 
            this.EinzelfallPruefungPflichtCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(20.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05000017583370209, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungPflichtCaptionTextBox.Name = "EinzelfallPruefungPflichtCaptionTextBox";
            this.EinzelfallPruefungPflichtCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6500001549720764, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungPflichtCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.EinzelfallPruefungPflichtCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.EinzelfallPruefungPflichtCaptionTextBox.StyleName = "Caption";
            this.EinzelfallPruefungPflichtCaptionTextBox.Value = "Einzelfallprüfungen\r\n(Pflicht)";
            // 
            // MindestPruefungCaptionTextBox
            // 
            this.MindestPruefungCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(17.200000762939453, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.MindestPruefungCaptionTextBox.Name = "MindestPruefungCaptionTextBox";
            this.MindestPruefungCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6470837593078613, Telerik.Reporting.Drawing.UnitType.Cm));
            this.MindestPruefungCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.MindestPruefungCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.MindestPruefungCaptionTextBox.StyleName = "Caption";
            this.MindestPruefungCaptionTextBox.Value = "Mindestprüfungs-\r\nhandlungen";
            // 
            // IKSPruefungCaptionTextBox
            // 
            this.IKSPruefungCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.899999618530273, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.IKSPruefungCaptionTextBox.Name = "IKSPruefungCaptionTextBox";
            this.IKSPruefungCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6499999761581421, Telerik.Reporting.Drawing.UnitType.Cm));
            this.IKSPruefungCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.IKSPruefungCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.IKSPruefungCaptionTextBox.StyleName = "Caption";
            this.IKSPruefungCaptionTextBox.Value = "IKS-Prüfung";
            // 
            // EinzelfallPruefungFreiwilligCaptionTextBox
            // 
            this.EinzelfallPruefungFreiwilligCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(23.799894332885742, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05000017583370209, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungFreiwilligCaptionTextBox.Name = "EinzelfallPruefungFreiwilligCaptionTextBox";
            this.EinzelfallPruefungFreiwilligCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6500001549720764, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungFreiwilligCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.EinzelfallPruefungFreiwilligCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.EinzelfallPruefungFreiwilligCaptionTextBox.StyleName = "Caption";
            this.EinzelfallPruefungFreiwilligCaptionTextBox.Value = "Einzelfallprüfungen\r\n(freiwillig)";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.899999618530273, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.4000000059604645, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox1.Style.Font.Name = "Courier New";
            this.textBox1.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Bottom;
            this.textBox1.Value = "A  Bd  V  Bg";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(20.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.4000000059604645, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox2.Style.Font.Name = "Courier New";
            this.textBox2.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Bottom;
            this.textBox2.Value = "A  Bd  V  Bg";
            // 
            // textBox3
            // 
            this.textBox3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(23.799999237060547, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.4000000059604645, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBox3.Style.Font.Name = "Courier New";
            this.textBox3.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBox3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Bottom;
            this.textBox3.Value = "A  Bd  V  Bg";
            // 
            // SchwerpunktPositionCaptionTextBox
            // 
            this.SchwerpunktPositionCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.899999618530273, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05000000074505806, Telerik.Reporting.Drawing.UnitType.Cm));
            this.SchwerpunktPositionCaptionTextBox.Name = "SchwerpunktPositionCaptionTextBox";
            this.SchwerpunktPositionCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.299999952316284, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.650000274181366, Telerik.Reporting.Drawing.UnitType.Cm));
            this.SchwerpunktPositionCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.SchwerpunktPositionCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SchwerpunktPositionCaptionTextBox.StyleName = "Caption";
            this.SchwerpunktPositionCaptionTextBox.Value = "Schwerpunkt-\r\nposition";
            // 
            // InhRisikoCaptionTextBox
            // 
            this.InhRisikoCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(11.300000190734863, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.05291666463017464, Telerik.Reporting.Drawing.UnitType.Cm));
            this.InhRisikoCaptionTextBox.Name = "InhRisikoCaptionTextBox";
            this.InhRisikoCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6470837593078613, Telerik.Reporting.Drawing.UnitType.Cm));
            this.InhRisikoCaptionTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.InhRisikoCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.InhRisikoCaptionTextBox.StyleName = "Caption";
            this.InhRisikoCaptionTextBox.Value = "Inhärentes\r\nRisiko";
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
            filterGruppe1.Expression = "=Fields.Gruppe1";
            filterGruppe1.Operator = Telerik.Reporting.Data.FilterOperator.Equal;
            filterGruppe1.Value = "=\"\"";
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            filterGruppe1});
            formattingRule1.Style.Visible = false;
            this.gruppe1GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            // 
            // gruppe1GroupHeader
            // 
            this.gruppe1GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe1GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe1DataTextBox});
            this.gruppe1GroupHeader.Name = "gruppe1GroupHeader";
            // 
            // gruppe1DataTextBox
            // 
            this.gruppe1DataTextBox.Name = "gruppe1DataTextBox";
            this.gruppe1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.0000057220459, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppe1DataTextBox.Style.Font.Bold = true;
            this.gruppe1DataTextBox.StyleName = "Data";
            this.gruppe1DataTextBox.Value = "=Fields.Gruppe1";
            // 
            // gruppe3DataTextBox
            // 
            this.gruppe3DataTextBox.Name = "gruppe3DataTextBox";
            this.gruppe3DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.75, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppe3DataTextBox.StyleName = "Data";
            this.gruppe3DataTextBox.Value = "=Fields.Gruppe3";
            // 
            // gruppe1GroupFooter
            // 
            this.gruppe1GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe1GroupFooter.Name = "gruppe1GroupFooter";
            this.gruppe1GroupFooter.Style.Visible = false;
            // 
            // gruppe3Group
            // 
            this.gruppe3Group.GroupFooter = this.gruppe3GroupFooter;
            this.gruppe3Group.GroupHeader = this.gruppe3GroupHeader;
            grouping1.Expression = "=Fields.Gruppe3";
            this.gruppe3Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            grouping1});
            this.gruppe3Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppe3GroupFooter
            // 
            this.gruppe3GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe3GroupFooter.Name = "gruppe3GroupFooter";
            this.gruppe3GroupFooter.Style.Visible = false;
            // 
            // gruppe3GroupHeader
            // 
            this.gruppe3GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe3GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe3DataTextBox});
            this.gruppe3GroupHeader.Name = "gruppe3GroupHeader";
            this.gruppe3GroupHeader.Style.Visible = false;
            // 
            // gruppe2GroupHeader
            // 
            filterGruppe2.Expression = "=Fields.Gruppe2";
            filterGruppe2.Operator = Telerik.Reporting.Data.FilterOperator.Equal;
            filterGruppe2.Value = "=\"\"";
            formattingRule2.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            filterGruppe2});
            formattingRule2.Style.Visible = false;
            this.gruppe2GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule2});
            this.gruppe2GroupHeader.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe2GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe2DataTextBox});
            this.gruppe2GroupHeader.Name = "gruppe2GroupHeader";
            // 
            // gruppe2DataTextBox
            // 
            this.gruppe2DataTextBox.Name = "gruppe2DataTextBox";
            this.gruppe2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.0000057220459, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.gruppe2DataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.gruppe2DataTextBox.Style.Font.Bold = true;
            this.gruppe2DataTextBox.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(11D, Telerik.Reporting.Drawing.UnitType.Point);
            this.gruppe2DataTextBox.StyleName = "Data";
            this.gruppe2DataTextBox.Value = "=Fields.Gruppe2";
            // 
            // gruppe2GroupFooter
            // 
            this.gruppe2GroupFooter.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.gruppe2GroupFooter.Name = "gruppe2GroupFooter";
            this.gruppe2GroupFooter.Style.Visible = false;
            // 
            // gruppe2Group
            // 
            this.gruppe2Group.GroupFooter = this.gruppe2GroupFooter;
            this.gruppe2Group.GroupHeader = this.gruppe2GroupHeader;
            grouping2.Expression = "=Fields.Gruppe2";
            this.gruppe2Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            grouping2});
            this.gruppe2Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppe1Group
            // 
            this.gruppe1Group.GroupFooter = this.gruppe1GroupFooter;
            this.gruppe1Group.GroupHeader = this.gruppe1GroupHeader;
            grouping3.Expression = "=Fields.Gruppe1";
            this.gruppe1Group.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            grouping3});
            this.gruppe1Group.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // pageHeader
            // 
            this.pageHeader.Height = new Telerik.Reporting.Drawing.Unit(0.8999999761581421, Telerik.Reporting.Drawing.UnitType.Cm);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderDocumentTitle});
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.PrintOnFirstPage = false;
            // 
            // pageHeaderDocumentTitle
            // 
            this.pageHeaderDocumentTitle.Name = "pageHeaderDocumentTitle";
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.99989891052246, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.800000011920929, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(12D, Telerik.Reporting.Drawing.UnitType.Point);
            this.pageHeaderDocumentTitle.StyleName = "PageInfo";
            this.pageHeaderDocumentTitle.Value = "reportNameTextBox";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = new Telerik.Reporting.Drawing.Unit(0.6400012969970703, Telerik.Reporting.Drawing.UnitType.Cm);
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
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(19.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Name = "textBoxStichtag";
            this.textBoxStichtag.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(7.500402927398682, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000005006790161, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxStichtag.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxStichtag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxStichtag.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStichtag.Value = "textBoxStichtag";
            // 
            // textBoxMandant
            // 
            this.textBoxMandant.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(12.19959831237793, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.textBoxMandant.Style.Font.Size = new Telerik.Reporting.Drawing.Unit(10D, Telerik.Reporting.Drawing.UnitType.Point);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            // 
            // pageInfoTextBox
            // 
            this.pageInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(12.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.03999999910593033, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.0004026889801025, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            // 
            // panel3
            // 
            this.panel3.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.999494552612305, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.24895766377449036, Telerik.Reporting.Drawing.UnitType.Cm));
            this.panel3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            // 
            // reportHeader
            // 
            this.reportHeader.Height = new Telerik.Reporting.Drawing.Unit(1.600000023841858, Telerik.Reporting.Drawing.UnitType.Cm);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htbGrundsatz,
            this.reportHeaderDocumentTitle});
            this.reportHeader.Name = "reportHeader";
            // 
            // htbGrundsatz
            // 
            this.htbGrundsatz.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6002998352050781, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Name = "htbGrundsatz";
            this.htbGrundsatz.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(27.0000057220459, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6494996547698975, Telerik.Reporting.Drawing.UnitType.Cm));
            this.htbGrundsatz.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.None;
            this.htbGrundsatz.Style.BorderWidth.Bottom = new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Point);
            this.htbGrundsatz.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbGrundsatz.Style.Padding.Top = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.htbGrundsatz.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.htbGrundsatz.StyleName = "Titel";
            this.htbGrundsatz.Value = "htbGrundsatz";
            // 
            // reportHeaderDocumentTitle
            // 
            this.reportHeaderDocumentTitle.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0.00040129979606717825, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(9.992122068069875E-05, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Name = "reportHeaderDocumentTitle";
            this.reportHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(26.999492645263672, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.reportHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.reportHeaderDocumentTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderDocumentTitle.StyleName = "Title";
            this.reportHeaderDocumentTitle.Value = "titleTextBox";
            // 
            // nichtauffindbar
            // 
            this.nichtauffindbar.Name = "nichtauffindbar";
            this.nichtauffindbar.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(18D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.nichtauffindbar.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.nichtauffindbar.Style.Font.Bold = false;
            this.nichtauffindbar.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.nichtauffindbar.StyleName = "Title";
            this.nichtauffindbar.Value = "htbGrundsatz";
            // 
            // detail
            // 
            this.detail.Height = new Telerik.Reporting.Drawing.Unit(0.7143749594688416, Telerik.Reporting.Drawing.UnitType.Cm);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.postentextDataTextBox,
            this.SchwerpunktPositionValueTextBox,
            this.InhRisikoValueTextBox,
            this.IKSPruefungValueTextBox,
            this.MindestPruefungValueTextBox,
            this.EinzelfallPruefungPflichtValueTextBox,
            this.EinzelfallPruefungFreiwilligValueTextBox});
            this.detail.Name = "detail";
            // 
            // postentextDataTextBox
            // 
            this.postentextDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.04250023141503334, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextDataTextBox.Name = "postentextDataTextBox";
            this.postentextDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(8.75, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.postentextDataTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.postentextDataTextBox.StyleName = "Data";
            this.postentextDataTextBox.Value = "=Fields.Postentext";
            // 
            // SchwerpunktPositionValueTextBox
            // 
            this.SchwerpunktPositionValueTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(8.899999618530273, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.0426003523170948, Telerik.Reporting.Drawing.UnitType.Cm));
            this.SchwerpunktPositionValueTextBox.Name = "SchwerpunktPositionValueTextBox";
            this.SchwerpunktPositionValueTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.299999952316284, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.SchwerpunktPositionValueTextBox.Style.Font.Name = "Courier New";
            this.SchwerpunktPositionValueTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.SchwerpunktPositionValueTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SchwerpunktPositionValueTextBox.StyleName = "Data";
            this.SchwerpunktPositionValueTextBox.Value = "=Fields.SchwerpunktPositionValue";
            // 
            // InhRisikoValueTextBox
            // 
            this.InhRisikoValueTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(11.300000190734863, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.04250023141503334, Telerik.Reporting.Drawing.UnitType.Cm));
            this.InhRisikoValueTextBox.Name = "InhRisikoValueTextBox";
            this.InhRisikoValueTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(2.5000007152557373, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.InhRisikoValueTextBox.Style.Font.Name = "Courier New";
            this.InhRisikoValueTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.InhRisikoValueTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.InhRisikoValueTextBox.StyleName = "Data";
            this.InhRisikoValueTextBox.Value = "=Fields.InhRisikoValue";
            // 
            // IKSPruefungValueTextBox
            // 
            this.IKSPruefungValueTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(13.899999618530273, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.IKSPruefungValueTextBox.Name = "IKSPruefungValueTextBox";
            this.IKSPruefungValueTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.IKSPruefungValueTextBox.Style.Font.Name = "Courier New";
            this.IKSPruefungValueTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.IKSPruefungValueTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.IKSPruefungValueTextBox.StyleName = "Data";
            this.IKSPruefungValueTextBox.Value = "=Fields.IKSPruefungValue";
            // 
            // MindestPruefungValueTextBox
            // 
            this.MindestPruefungValueTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(17.200000762939453, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.MindestPruefungValueTextBox.Name = "MindestPruefungValueTextBox";
            this.MindestPruefungValueTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.MindestPruefungValueTextBox.Style.Font.Name = "Courier New";
            this.MindestPruefungValueTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.MindestPruefungValueTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.MindestPruefungValueTextBox.StyleName = "Data";
            this.MindestPruefungValueTextBox.Value = "=Fields.MindestPruefungValue";
            // 
            // EinzelfallPruefungPflichtValueTextBox
            // 
            this.EinzelfallPruefungPflichtValueTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(20.5, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0D, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungPflichtValueTextBox.Name = "EinzelfallPruefungPflichtValueTextBox";
            this.EinzelfallPruefungPflichtValueTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungPflichtValueTextBox.Style.Font.Name = "Courier New";
            this.EinzelfallPruefungPflichtValueTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.EinzelfallPruefungPflichtValueTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.EinzelfallPruefungPflichtValueTextBox.StyleName = "Data";
            this.EinzelfallPruefungPflichtValueTextBox.Value = "=Fields.EinzelfallPruefungPflichtValue";
            // 
            // EinzelfallPruefungFreiwilligValueTextBox
            // 
            this.EinzelfallPruefungFreiwilligValueTextBox.Location = new Telerik.Reporting.Drawing.PointU(new Telerik.Reporting.Drawing.Unit(23.799896240234375, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.00010012308484874666, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungFreiwilligValueTextBox.Name = "EinzelfallPruefungFreiwilligValueTextBox";
            this.EinzelfallPruefungFreiwilligValueTextBox.Size = new Telerik.Reporting.Drawing.SizeU(new Telerik.Reporting.Drawing.Unit(3.200000047683716, Telerik.Reporting.Drawing.UnitType.Cm), new Telerik.Reporting.Drawing.Unit(0.6000000238418579, Telerik.Reporting.Drawing.UnitType.Cm));
            this.EinzelfallPruefungFreiwilligValueTextBox.Style.Font.Name = "Courier New";
            this.EinzelfallPruefungFreiwilligValueTextBox.Style.Padding.Bottom = new Telerik.Reporting.Drawing.Unit(0.20000000298023224, Telerik.Reporting.Drawing.UnitType.Cm);
            this.EinzelfallPruefungFreiwilligValueTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.EinzelfallPruefungFreiwilligValueTextBox.StyleName = "Data";
            this.EinzelfallPruefungFreiwilligValueTextBox.Value = "=Fields.EinzelfallPruefungFreiwilligValue";
            // 
            // Report_ZusammenfassungPruefungsvorgehen
            // 
            this.DataSource = typeof(GarlaLio.Reports.Container_ZusammenfassungPruefungsvorgehen);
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
            this.detail});
            this.PageSettings.Landscape = true;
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
            this.Width = new Telerik.Reporting.Drawing.Unit(27.000402450561523, Telerik.Reporting.Drawing.UnitType.Cm);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        public void setMyDataSource(ref Container_ZusammenfassungPruefungsvorgehen AItemsList)
        {
            this.DataSource = AItemsList;
            this.SetzeGrundsatz(AItemsList.HeaderGrundsatz);
            this.postentextCaptionTextBox.Value = AItemsList.HeaderColumnPostenText;
            this.SetzeDocumentTitles(AItemsList.ReportDocumentTitle, AItemsList.ReportPageTitle);
            this.setzeAttachmentsListe(AItemsList.AttachmentsListe);
            this.SetzeMandantStichtag();
        }
        
    }
}
