namespace GarlaLio.Reports
{
    using System.ComponentModel;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    partial class Report_G3_Auftragsplanung
    {
        private void InitializeComponent()
        {
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule3 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule4 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule5 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule6 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule7 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule8 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule9 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule10 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule11 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule12 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            this.labelsGroupHeader = new Telerik.Reporting.GroupHeaderSection();
            this.postentextCaptionTextBox = new Telerik.Reporting.TextBox();
            this.postenVorhandenNotwendigCaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer1CaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer2CaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer3CaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer4CaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer5CaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer6CaptionTextBox = new Telerik.Reporting.TextBox();
            this.panel1 = new Telerik.Reporting.Panel();
            this.table1 = new Telerik.Reporting.Table();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.textBox5 = new Telerik.Reporting.TextBox();
            this.pruefer1SubCaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer2SubCaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer3SubCaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer4SubCaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer5SubCaptionTextBox = new Telerik.Reporting.TextBox();
            this.pruefer6SubCaptionTextBox = new Telerik.Reporting.TextBox();
            this.labelsGroupFooter = new Telerik.Reporting.GroupFooterSection();
            this.htmlTextBox1 = new Telerik.Reporting.HtmlTextBox();
            this.vorabeinschaetzung1 = new Telerik.Reporting.HtmlTextBox();
            this.vorabeinschaetzungJaNein = new Telerik.Reporting.HtmlTextBox();
            this.vorabeinschaetzung2 = new Telerik.Reporting.HtmlTextBox();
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
            this.reportHeaderDocumentTitle = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.postentextDataTextBox = new Telerik.Reporting.TextBox();
            this.postenVorhandenNotwendigDataTextBox = new Telerik.Reporting.TextBox();
            this.pruefer1DataTextBox = new Telerik.Reporting.TextBox();
            this.pruefer2DataTextBox = new Telerik.Reporting.TextBox();
            this.pruefer3DataTextBox = new Telerik.Reporting.TextBox();
            this.pruefer4DataTextBox = new Telerik.Reporting.TextBox();
            this.pruefer5DataTextBox = new Telerik.Reporting.TextBox();
            this.pruefer6DataTextBox = new Telerik.Reporting.TextBox();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.subReport1 = new Telerik.Reporting.SubReport();
            this.subReportDocumentSignature1 = new SubReportDocumentSignature();
            this.htbAttachments = new Telerik.Reporting.HtmlTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // labelsGroupHeader
            // 
            this.labelsGroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(1.5D);
            this.labelsGroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.panel1});
            this.labelsGroupHeader.Name = "labelsGroupHeader";
            this.labelsGroupHeader.PrintOnEveryPage = true;
            // 
            // postentextCaptionTextBox
            // 
            this.postentextCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.05291666463017464D));
            this.postentextCaptionTextBox.Name = "postentextCaptionTextBox";
            this.postentextCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.839999198913574D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.postentextCaptionTextBox.Value = "Postentext";
            // 
            // postenVorhandenNotwendigCaptionTextBox
            // 
            this.postenVorhandenNotwendigCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(8.899999618530273D), Telerik.Reporting.Drawing.Unit.Cm(2.10010027885437D));
            this.postenVorhandenNotwendigCaptionTextBox.Name = "postenVorhandenNotwendigCaptionTextBox";
            this.postenVorhandenNotwendigCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.648754835128784D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.postenVorhandenNotwendigCaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.postenVorhandenNotwendigCaptionTextBox.Value = "PostenVorhandenNotwendig";
            // 
            // pruefer1CaptionTextBox
            // 
            this.pruefer1CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(11.5D), Telerik.Reporting.Drawing.Unit.Cm(2.100099802017212D));
            this.pruefer1CaptionTextBox.Name = "pruefer1CaptionTextBox";
            this.pruefer1CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5556282997131348D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer1CaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer1CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer1CaptionTextBox.Value = "Pruefer1";
            // 
            // pruefer2CaptionTextBox
            // 
            formattingRule1.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer2istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule1.Style.Visible = false;
            this.pruefer2CaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.pruefer2CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14.09999942779541D), Telerik.Reporting.Drawing.Unit.Cm(0.05291666463017464D));
            this.pruefer2CaptionTextBox.Name = "pruefer2CaptionTextBox";
            this.pruefer2CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6350018978118896D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer2CaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer2CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer2CaptionTextBox.Value = "Pruefer2";
            // 
            // pruefer3CaptionTextBox
            // 
            formattingRule2.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer3istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule2.Style.Visible = false;
            this.pruefer3CaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule2});
            this.pruefer3CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(16.69999885559082D), Telerik.Reporting.Drawing.Unit.Cm(0.05291666463017464D));
            this.pruefer3CaptionTextBox.Name = "pruefer3CaptionTextBox";
            this.pruefer3CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5556282997131348D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer3CaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer3CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer3CaptionTextBox.Value = "Pruefer3";
            // 
            // pruefer4CaptionTextBox
            // 
            formattingRule3.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer4istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule3.Style.Visible = false;
            this.pruefer4CaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule3});
            this.pruefer4CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(19.30000114440918D), Telerik.Reporting.Drawing.Unit.Cm(0.05000017583370209D));
            this.pruefer4CaptionTextBox.Name = "pruefer4CaptionTextBox";
            this.pruefer4CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5820884704589844D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer4CaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer4CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer4CaptionTextBox.Value = "Pruefer4";
            // 
            // pruefer5CaptionTextBox
            // 
            formattingRule4.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer5istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule4.Style.Visible = false;
            this.pruefer5CaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule4});
            this.pruefer5CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(21.899999618530273D), Telerik.Reporting.Drawing.Unit.Cm(0.05000017583370209D));
            this.pruefer5CaptionTextBox.Name = "pruefer5CaptionTextBox";
            this.pruefer5CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6350014209747314D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer5CaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer5CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer5CaptionTextBox.Value = "Pruefer5";
            // 
            // pruefer6CaptionTextBox
            // 
            formattingRule5.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer6istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule5.Style.Visible = false;
            this.pruefer6CaptionTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.pruefer6CaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(24.499897003173828D), Telerik.Reporting.Drawing.Unit.Cm(0.05000017583370209D));
            this.pruefer6CaptionTextBox.Name = "pruefer6CaptionTextBox";
            this.pruefer6CaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.542917013168335D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer6CaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer6CaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer6CaptionTextBox.Value = "Pruefer6";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.panel1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.table1});
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(27D), Telerik.Reporting.Drawing.Unit.Cm(1.3000001907348633D));
            this.panel1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.panel1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // table1
            // 
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(8.84000015258789D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.648754835128784D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5556297302246094D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.6350014209747314D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5556297302246094D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5820887088775635D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.6350011825561523D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.542917490005493D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D)));
            this.table1.Body.SetCellContent(1, 0, this.textBox4);
            this.table1.Body.SetCellContent(1, 1, this.textBox5);
            this.table1.Body.SetCellContent(1, 2, this.pruefer1SubCaptionTextBox);
            this.table1.Body.SetCellContent(1, 3, this.pruefer2SubCaptionTextBox);
            this.table1.Body.SetCellContent(1, 4, this.pruefer3SubCaptionTextBox);
            this.table1.Body.SetCellContent(1, 5, this.pruefer4SubCaptionTextBox);
            this.table1.Body.SetCellContent(1, 6, this.pruefer5SubCaptionTextBox);
            this.table1.Body.SetCellContent(1, 7, this.pruefer6SubCaptionTextBox);
            this.table1.Body.SetCellContent(0, 3, this.pruefer2CaptionTextBox);
            this.table1.Body.SetCellContent(0, 4, this.pruefer3CaptionTextBox);
            this.table1.Body.SetCellContent(0, 5, this.pruefer4CaptionTextBox);
            this.table1.Body.SetCellContent(0, 6, this.pruefer5CaptionTextBox);
            this.table1.Body.SetCellContent(0, 0, this.postentextCaptionTextBox);
            this.table1.Body.SetCellContent(0, 7, this.pruefer6CaptionTextBox);
            this.table1.Body.SetCellContent(0, 2, this.pruefer1CaptionTextBox);
            this.table1.Body.SetCellContent(0, 1, this.postenVorhandenNotwendigCaptionTextBox);
            tableGroup3.Name = "Group1";
            tableGroup4.Name = "Group2";
            tableGroup5.Name = "Group3";
            tableGroup6.Name = "Group4";
            tableGroup7.Name = "Group5";
            this.table1.ColumnGroups.Add(tableGroup1);
            this.table1.ColumnGroups.Add(tableGroup2);
            this.table1.ColumnGroups.Add(tableGroup3);
            this.table1.ColumnGroups.Add(tableGroup4);
            this.table1.ColumnGroups.Add(tableGroup5);
            this.table1.ColumnGroups.Add(tableGroup6);
            this.table1.ColumnGroups.Add(tableGroup7);
            this.table1.ColumnGroups.Add(tableGroup8);
            this.table1.DataMember = "";
            this.table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox4,
            this.textBox5,
            this.pruefer1SubCaptionTextBox,
            this.pruefer2SubCaptionTextBox,
            this.pruefer3SubCaptionTextBox,
            this.pruefer4SubCaptionTextBox,
            this.pruefer5SubCaptionTextBox,
            this.pruefer6SubCaptionTextBox,
            this.pruefer2CaptionTextBox,
            this.pruefer3CaptionTextBox,
            this.pruefer4CaptionTextBox,
            this.pruefer5CaptionTextBox,
            this.postentextCaptionTextBox,
            this.pruefer6CaptionTextBox,
            this.pruefer1CaptionTextBox,
            this.postenVorhandenNotwendigCaptionTextBox});
            this.table1.Name = "table1";
            tableGroup10.Grouping.AddRange(new Telerik.Reporting.Data.Grouping[] {
            new Telerik.Reporting.Data.Grouping("")});
            tableGroup10.Name = "detailGroup";
            this.table1.RowGroups.Add(tableGroup9);
            this.table1.RowGroups.Add(tableGroup10);
            this.table1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(26.99502182006836D), Telerik.Reporting.Drawing.Unit.Cm(1.1999998092651367D));
            // 
            // textBox4
            // 
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.839999198913574D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            // 
            // textBox5
            // 
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.648754835128784D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            // 
            // pruefer1SubCaptionTextBox
            // 
            this.pruefer1SubCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(11.499493598937988D), Telerik.Reporting.Drawing.Unit.Cm(0.299999862909317D));
            this.pruefer1SubCaptionTextBox.Name = "pruefer1SubCaptionTextBox";
            this.pruefer1SubCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5556282997131348D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer1SubCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.pruefer1SubCaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer1SubCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer1SubCaptionTextBox.Value = "IM";
            // 
            // pruefer2SubCaptionTextBox
            // 
            this.pruefer2SubCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14.099493980407715D), Telerik.Reporting.Drawing.Unit.Cm(0.299999862909317D));
            this.pruefer2SubCaptionTextBox.Name = "pruefer2SubCaptionTextBox";
            this.pruefer2SubCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6350018978118896D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer2SubCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.pruefer2SubCaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer2SubCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer2SubCaptionTextBox.Value = "IM";
            // 
            // pruefer3SubCaptionTextBox
            // 
            this.pruefer3SubCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(16.699493408203125D), Telerik.Reporting.Drawing.Unit.Cm(0.299999862909317D));
            this.pruefer3SubCaptionTextBox.Name = "pruefer3SubCaptionTextBox";
            this.pruefer3SubCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5556282997131348D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer3SubCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.pruefer3SubCaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer3SubCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer3SubCaptionTextBox.Value = "IM";
            // 
            // pruefer4SubCaptionTextBox
            // 
            this.pruefer4SubCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(19.29949378967285D), Telerik.Reporting.Drawing.Unit.Cm(0.299999862909317D));
            this.pruefer4SubCaptionTextBox.Name = "pruefer4SubCaptionTextBox";
            this.pruefer4SubCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5820884704589844D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer4SubCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.pruefer4SubCaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer4SubCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer4SubCaptionTextBox.Value = "IM";
            // 
            // pruefer5SubCaptionTextBox
            // 
            this.pruefer5SubCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(21.899492263793945D), Telerik.Reporting.Drawing.Unit.Cm(0.299999862909317D));
            this.pruefer5SubCaptionTextBox.Name = "pruefer5SubCaptionTextBox";
            this.pruefer5SubCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6350014209747314D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer5SubCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.pruefer5SubCaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer5SubCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer5SubCaptionTextBox.Value = "IM";
            // 
            // pruefer6SubCaptionTextBox
            // 
            this.pruefer6SubCaptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(24.499895095825195D), Telerik.Reporting.Drawing.Unit.Cm(0.299999862909317D));
            this.pruefer6SubCaptionTextBox.Name = "pruefer6SubCaptionTextBox";
            this.pruefer6SubCaptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.542917013168335D), Telerik.Reporting.Drawing.Unit.Cm(0.5999999046325684D));
            this.pruefer6SubCaptionTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.pruefer6SubCaptionTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer6SubCaptionTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer6SubCaptionTextBox.Value = "IM";
            // 
            // labelsGroupFooter
            // 
            this.labelsGroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(2.385000467300415D);
            this.labelsGroupFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htmlTextBox1,
            this.vorabeinschaetzung1,
            this.vorabeinschaetzungJaNein,
            this.vorabeinschaetzung2});
            this.labelsGroupFooter.Name = "labelsGroupFooter";
            this.labelsGroupFooter.Style.Visible = true;
            // 
            // htmlTextBox1
            // 
            this.htmlTextBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0005070749903097749D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            this.htmlTextBox1.Name = "htmlTextBox1";
            this.htmlTextBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(26.999893188476562D), Telerik.Reporting.Drawing.Unit.Cm(0.20000030100345612D));
            this.htmlTextBox1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            this.htmlTextBox1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.htmlTextBox1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            // 
            // vorabeinschaetzung1
            // 
            this.vorabeinschaetzung1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.20030026137828827D));
            this.vorabeinschaetzung1.Name = "vorabeinschaetzung1";
            this.vorabeinschaetzung1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(27.000402450561523D), Telerik.Reporting.Drawing.Unit.Cm(0.6000005006790161D));
            this.vorabeinschaetzung1.Value = "vorabeinschaetzung1";
            // 
            // vorabeinschaetzungJaNein
            // 
            this.vorabeinschaetzungJaNein.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0005070749903097749D), Telerik.Reporting.Drawing.Unit.Cm(0.9850004315376282D));
            this.vorabeinschaetzungJaNein.Name = "vorabeinschaetzungJaNein";
            this.vorabeinschaetzungJaNein.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(26.999895095825195D), Telerik.Reporting.Drawing.Unit.Cm(0.599999725818634D));
            this.vorabeinschaetzungJaNein.Value = "vorabeinschaetzungJaNein";
            // 
            // vorabeinschaetzung2
            // 
            this.vorabeinschaetzung2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.7848998308181763D));
            this.vorabeinschaetzung2.Name = "vorabeinschaetzung2";
            this.vorabeinschaetzung2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(27.00040054321289D), Telerik.Reporting.Drawing.Unit.Cm(0.6000005006790161D));
            this.vorabeinschaetzung2.Value = "vorabeinschaetzung2";
            // 
            // labelsGroup
            // 
            this.labelsGroup.GroupFooter = this.labelsGroupFooter;
            this.labelsGroup.GroupHeader = this.labelsGroupHeader;
            this.labelsGroup.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            // 
            // gruppe1GroupHeader
            // 
            formattingRule6.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppe1", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule6.Style.Visible = false;
            this.gruppe1GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule6});
            this.gruppe1GroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7143749594688416D);
            this.gruppe1GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe1DataTextBox});
            this.gruppe1GroupHeader.Name = "gruppe1GroupHeader";
            // 
            // gruppe1DataTextBox
            // 
            this.gruppe1DataTextBox.Name = "gruppe1DataTextBox";
            this.gruppe1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(27.0000057220459D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.gruppe1DataTextBox.Style.Font.Bold = true;
            this.gruppe1DataTextBox.StyleName = "Data";
            this.gruppe1DataTextBox.Value = "=Fields.Gruppe1";
            // 
            // gruppe3DataTextBox
            // 
            this.gruppe3DataTextBox.Name = "gruppe3DataTextBox";
            this.gruppe3DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.75D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.gruppe3DataTextBox.StyleName = "Data";
            this.gruppe3DataTextBox.Value = "=Fields.Gruppe3";
            // 
            // gruppe1GroupFooter
            // 
            this.gruppe1GroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7143749594688416D);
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
            this.gruppe3GroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7143749594688416D);
            this.gruppe3GroupFooter.Name = "gruppe3GroupFooter";
            this.gruppe3GroupFooter.Style.Visible = false;
            // 
            // gruppe3GroupHeader
            // 
            this.gruppe3GroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7143749594688416D);
            this.gruppe3GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe3DataTextBox});
            this.gruppe3GroupHeader.Name = "gruppe3GroupHeader";
            this.gruppe3GroupHeader.Style.Visible = false;
            // 
            // gruppe2GroupHeader
            // 
            formattingRule7.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Gruppe2", Telerik.Reporting.Data.FilterOperator.Equal, "")});
            formattingRule7.Style.Visible = false;
            this.gruppe2GroupHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule7});
            this.gruppe2GroupHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7143749594688416D);
            this.gruppe2GroupHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.gruppe2DataTextBox});
            this.gruppe2GroupHeader.Name = "gruppe2GroupHeader";
            // 
            // gruppe2DataTextBox
            // 
            this.gruppe2DataTextBox.Name = "gruppe2DataTextBox";
            this.gruppe2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(27.0000057220459D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.gruppe2DataTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.gruppe2DataTextBox.Style.Font.Bold = true;
            this.gruppe2DataTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.gruppe2DataTextBox.StyleName = "Data";
            this.gruppe2DataTextBox.Value = "=Fields.Gruppe2";
            // 
            // gruppe2GroupFooter
            // 
            this.gruppe2GroupFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7143749594688416D);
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
            this.pageHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.8999999761581421D);
            this.pageHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderDocumentTitle});
            this.pageHeader.Name = "pageHeader";
            this.pageHeader.PrintOnFirstPage = false;
            // 
            // pageHeaderDocumentTitle
            // 
            this.pageHeaderDocumentTitle.Name = "pageHeaderDocumentTitle";
            this.pageHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(26.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(0.800000011920929D));
            this.pageHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.pageHeaderDocumentTitle.Style.Font.Bold = true;
            this.pageHeaderDocumentTitle.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.pageHeaderDocumentTitle.StyleName = "PageInfo";
            this.pageHeaderDocumentTitle.Value = "reportNameTextBox";
            // 
            // pageFooter
            // 
            this.pageFooter.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6400012969970703D);
            this.pageFooter.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxStichtag,
            this.textBoxMandant,
            this.pageInfoTextBox,
            this.panel3});
            this.pageFooter.Name = "pageFooter";
            this.pageFooter.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // textBoxStichtag
            // 
            this.textBoxStichtag.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxStichtag.CanGrow = false;
            this.textBoxStichtag.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(19.5D), Telerik.Reporting.Drawing.Unit.Cm(0.03999999910593033D));
            this.textBoxStichtag.Name = "textBoxStichtag";
            this.textBoxStichtag.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.500402927398682D), Telerik.Reporting.Drawing.Unit.Cm(0.6000005006790161D));
            this.textBoxStichtag.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.textBoxStichtag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxStichtag.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStichtag.Value = "textBoxStichtag";
            // 
            // textBoxMandant
            // 
            this.textBoxMandant.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.textBoxMandant.CanGrow = false;
            this.textBoxMandant.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00040129979606717825D), Telerik.Reporting.Drawing.Unit.Cm(0.03999999910593033D));
            this.textBoxMandant.Name = "textBoxMandant";
            this.textBoxMandant.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.5D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.textBoxMandant.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.textBoxMandant.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxMandant.Value = "textBoxMandant";
            // 
            // pageInfoTextBox
            // 
            this.pageInfoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pageInfoTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.5D), Telerik.Reporting.Drawing.Unit.Cm(0.03999999910593033D));
            this.pageInfoTextBox.Name = "pageInfoTextBox";
            this.pageInfoTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0004026889801025D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.pageInfoTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.pageInfoTextBox.StyleName = "PageInfo";
            this.pageInfoTextBox.Value = "=PageNumber + \"/\" + PageCount";
            // 
            // panel3
            // 
            this.panel3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00040129979606717825D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.panel3.Name = "panel3";
            this.panel3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(26.999494552612305D), Telerik.Reporting.Drawing.Unit.Cm(0.24895766377449036D));
            this.panel3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Groove;
            // 
            // reportHeader
            // 
            this.reportHeader.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6999998688697815D);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.reportHeaderDocumentTitle});
            this.reportHeader.Name = "reportHeader";
            // 
            // reportHeaderDocumentTitle
            // 
            this.reportHeaderDocumentTitle.Name = "reportHeaderDocumentTitle";
            this.reportHeaderDocumentTitle.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(27D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.reportHeaderDocumentTitle.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.reportHeaderDocumentTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.reportHeaderDocumentTitle.StyleName = "Title";
            this.reportHeaderDocumentTitle.Value = "titleTextBox";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7143749594688416D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.postentextDataTextBox,
            this.postenVorhandenNotwendigDataTextBox,
            this.pruefer1DataTextBox,
            this.pruefer2DataTextBox,
            this.pruefer3DataTextBox,
            this.pruefer4DataTextBox,
            this.pruefer5DataTextBox,
            this.pruefer6DataTextBox});
            this.detail.Name = "detail";
            // 
            // postentextDataTextBox
            // 
            this.postentextDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.04250023141503334D));
            this.postentextDataTextBox.Name = "postentextDataTextBox";
            this.postentextDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.75D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.postentextDataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.postentextDataTextBox.StyleName = "Data";
            this.postentextDataTextBox.Value = "=Fields.Postentext";
            // 
            // postenVorhandenNotwendigDataTextBox
            // 
            this.postenVorhandenNotwendigDataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(8.899999618530273D), Telerik.Reporting.Drawing.Unit.Cm(0.0426003523170948D));
            this.postenVorhandenNotwendigDataTextBox.Name = "postenVorhandenNotwendigDataTextBox";
            this.postenVorhandenNotwendigDataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.postenVorhandenNotwendigDataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.postenVorhandenNotwendigDataTextBox.StyleName = "Data";
            this.postenVorhandenNotwendigDataTextBox.Value = "=Fields.PostenVorhandenNotwendig";
            // 
            // pruefer1DataTextBox
            // 
            this.pruefer1DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(11.5D), Telerik.Reporting.Drawing.Unit.Cm(0.04250023141503334D));
            this.pruefer1DataTextBox.Name = "pruefer1DataTextBox";
            this.pruefer1DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5000007152557373D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.pruefer1DataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer1DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer1DataTextBox.StyleName = "Data";
            this.pruefer1DataTextBox.Value = "=Fields.Pruefer1";
            // 
            // pruefer2DataTextBox
            // 
            formattingRule8.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer2istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule8.Style.Visible = false;
            this.pruefer2DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule8});
            this.pruefer2DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(14.09999942779541D), Telerik.Reporting.Drawing.Unit.Cm(0.04250023141503334D));
            this.pruefer2DataTextBox.Name = "pruefer2DataTextBox";
            this.pruefer2DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5000011920928955D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.pruefer2DataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer2DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer2DataTextBox.StyleName = "Data";
            this.pruefer2DataTextBox.Value = "=Fields.Pruefer2";
            // 
            // pruefer3DataTextBox
            // 
            formattingRule9.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer3istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule9.Style.Visible = false;
            this.pruefer3DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule9});
            this.pruefer3DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(16.69999885559082D), Telerik.Reporting.Drawing.Unit.Cm(0.04250023141503334D));
            this.pruefer3DataTextBox.Name = "pruefer3DataTextBox";
            this.pruefer3DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5000011920928955D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.pruefer3DataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer3DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer3DataTextBox.StyleName = "Data";
            this.pruefer3DataTextBox.Value = "=Fields.Pruefer3";
            // 
            // pruefer4DataTextBox
            // 
            formattingRule10.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer4istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule10.Style.Visible = false;
            this.pruefer4DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule10});
            this.pruefer4DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(19.30000114440918D), Telerik.Reporting.Drawing.Unit.Cm(0.04250023141503334D));
            this.pruefer4DataTextBox.Name = "pruefer4DataTextBox";
            this.pruefer4DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.499999523162842D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.pruefer4DataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer4DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer4DataTextBox.StyleName = "Data";
            this.pruefer4DataTextBox.Value = "=Fields.Pruefer4";
            // 
            // pruefer5DataTextBox
            // 
            formattingRule11.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer5istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            formattingRule11.Style.Visible = false;
            this.pruefer5DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule11});
            this.pruefer5DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(21.899999618530273D), Telerik.Reporting.Drawing.Unit.Cm(0.04250023141503334D));
            this.pruefer5DataTextBox.Name = "pruefer5DataTextBox";
            this.pruefer5DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.499999523162842D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.pruefer5DataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer5DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer5DataTextBox.StyleName = "Data";
            this.pruefer5DataTextBox.Value = "=Fields.Pruefer5";
            // 
            // pruefer6DataTextBox
            // 
            formattingRule12.Filters.AddRange(new Telerik.Reporting.Data.Filter[] {
            new Telerik.Reporting.Data.Filter("=Fields.Pruefer6istBelegt", Telerik.Reporting.Data.FilterOperator.Equal, "False")});
            this.pruefer6DataTextBox.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule12});
            this.pruefer6DataTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(24.499897003173828D), Telerik.Reporting.Drawing.Unit.Cm(0.04250023141503334D));
            this.pruefer6DataTextBox.Name = "pruefer6DataTextBox";
            this.pruefer6DataTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.500103712081909D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.pruefer6DataTextBox.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pruefer6DataTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.pruefer6DataTextBox.StyleName = "Data";
            this.pruefer6DataTextBox.Value = "=Fields.Pruefer6";
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(5.437816143035889D);
            this.reportFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.subReport1,
            this.htbAttachments});
            this.reportFooterSection1.Name = "reportFooterSection1";
            // 
            // subReport1
            // 
            this.subReport1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.4706253409385681D));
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
            this.subReport1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(26.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(4.967191219329834D));
            this.subReport1.Style.Visible = true;
            // 
            // htbAttachments
            // 
            this.htbAttachments.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.07062552869319916D));
            this.htbAttachments.Name = "htbAttachments";
            this.htbAttachments.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(26.999893188476562D), Telerik.Reporting.Drawing.Unit.Cm(0.20000030100345612D));
            this.htbAttachments.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            this.htbAttachments.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.htbAttachments.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            // 
            // Report_G3_Auftragsplanung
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
            this.PageSettings.Margins.Bottom = Telerik.Reporting.Drawing.Unit.Cm(1.5D);
            this.PageSettings.Margins.Left = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.PageSettings.Margins.Right = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.PageSettings.Margins.Top = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Title")});
            styleRule1.Style.Color = System.Drawing.Color.Black;
            styleRule1.Style.Font.Bold = true;
            styleRule1.Style.Font.Italic = false;
            styleRule1.Style.Font.Name = "Arial";
            styleRule1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(13D);
            styleRule1.Style.Font.Strikeout = false;
            styleRule1.Style.Font.Underline = false;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Caption")});
            styleRule2.Style.Color = System.Drawing.Color.Black;
            styleRule2.Style.Font.Name = "Arial";
            styleRule2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("Data")});
            styleRule3.Style.Font.Name = "Arial";
            styleRule3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector("PageInfo")});
            styleRule4.Style.Font.Name = "Arial";
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            styleRule4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(27.000402450561523D);
            ((System.ComponentModel.ISupportInitialize)(this.subReportDocumentSignature1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private Telerik.Reporting.GroupHeaderSection labelsGroupHeader;
        private Telerik.Reporting.TextBox postentextCaptionTextBox;
        private Telerik.Reporting.TextBox postenVorhandenNotwendigCaptionTextBox;
        private Telerik.Reporting.TextBox pruefer1CaptionTextBox;
        private Telerik.Reporting.TextBox pruefer2CaptionTextBox;
        private Telerik.Reporting.TextBox pruefer3CaptionTextBox;
        private Telerik.Reporting.TextBox pruefer4CaptionTextBox;
        private Telerik.Reporting.TextBox pruefer5CaptionTextBox;
        private Telerik.Reporting.TextBox pruefer6CaptionTextBox;
        private Telerik.Reporting.GroupFooterSection labelsGroupFooter;
        private Telerik.Reporting.Group labelsGroup;
        private Telerik.Reporting.GroupHeaderSection gruppe1GroupHeader;
        private Telerik.Reporting.TextBox gruppe1DataTextBox;
        private Telerik.Reporting.GroupFooterSection gruppe1GroupFooter;
        private Telerik.Reporting.Group gruppe3Group;
        private Telerik.Reporting.GroupHeaderSection gruppe2GroupHeader;
        private Telerik.Reporting.TextBox gruppe2DataTextBox;
        private Telerik.Reporting.GroupFooterSection gruppe2GroupFooter;
        private Telerik.Reporting.Group gruppe2Group;
        private Telerik.Reporting.GroupHeaderSection gruppe3GroupHeader;
        private Telerik.Reporting.TextBox gruppe3DataTextBox;
        private Telerik.Reporting.GroupFooterSection gruppe3GroupFooter;
        private Telerik.Reporting.Group gruppe1Group;
        private Telerik.Reporting.PageHeaderSection pageHeader;
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.ReportHeaderSection reportHeader;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox postentextDataTextBox;
        private Telerik.Reporting.TextBox postenVorhandenNotwendigDataTextBox;
        private Telerik.Reporting.TextBox pruefer1DataTextBox;
        private Telerik.Reporting.TextBox pruefer2DataTextBox;
        private Telerik.Reporting.TextBox pruefer3DataTextBox;
        private Telerik.Reporting.TextBox pruefer4DataTextBox;
        private Telerik.Reporting.TextBox pruefer5DataTextBox;
        private Telerik.Reporting.TextBox pruefer6DataTextBox;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        private Telerik.Reporting.TextBox pageHeaderDocumentTitle;
        private Telerik.Reporting.TextBox reportHeaderDocumentTitle;
        private Telerik.Reporting.SubReport subReport1;
        private SubReportDocumentSignature subReportDocumentSignature1;
        private Telerik.Reporting.TextBox textBoxStichtag;
        private Telerik.Reporting.TextBox textBoxMandant;
        private Telerik.Reporting.TextBox pageInfoTextBox;
        private Telerik.Reporting.Panel panel1;
        private Telerik.Reporting.Panel panel3;
        private Telerik.Reporting.HtmlTextBox htbAttachments;
        private Telerik.Reporting.HtmlTextBox htmlTextBox1;
        private Telerik.Reporting.HtmlTextBox vorabeinschaetzung1;
        private Telerik.Reporting.HtmlTextBox vorabeinschaetzungJaNein;
        private Telerik.Reporting.HtmlTextBox vorabeinschaetzung2;
        private Telerik.Reporting.TextBox pruefer1SubCaptionTextBox;
        private Telerik.Reporting.TextBox pruefer4SubCaptionTextBox;
        private Telerik.Reporting.TextBox pruefer2SubCaptionTextBox;
        private Telerik.Reporting.TextBox pruefer3SubCaptionTextBox;
        private Telerik.Reporting.TextBox pruefer6SubCaptionTextBox;
        private Telerik.Reporting.TextBox pruefer5SubCaptionTextBox;
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox5;
    }
}
