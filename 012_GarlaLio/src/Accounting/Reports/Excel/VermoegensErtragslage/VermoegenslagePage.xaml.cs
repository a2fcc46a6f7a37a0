/*
 * Builds a report page that, on construction, ensures its template is in the document, creates
 * document files, sets up template fields and picks a landscape or portrait default template.
 * InitPage then reads three layout flags from the stored template fields and collects rich text
 * attachments, including those from the page's two stack panels.
 */
using System.Windows.Controls;
using GarlaLio.Accounting.Reports.Excel.Jahresabschluss;
using GarlaLio.Reports.ReportViewModels;
using GarlaLio.Interface.Constants;
using GarlaLio.Documents;
using System.Collections.Generic;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    /// <summary>
    /// Interaktionslogik für VermoegenslagePage.xaml
    /// </summary>
    public partial class VermoegenslagePage : CustomizableReport
    {
        public VermoegenslagePage()
        {
            InitializeComponent();
            AddTemplateInDocumentIfMissing(this);
            CreateDocumentFiles(this);
            InitTemplateFields(this, WpDefaultDocumentGuid.ZahlenmodulHauptteil);

            // The default template follows the landscape setting at construction time only, since
            // the shown code sets it nowhere else.
            if (StructureChangesTools.QuerformatSelected())
                DefaultTemplate = Documents.Strings.Bilanz_Querformat;
            else
                DefaultTemplate = Documents.Strings.Bilanz_Normal;
        }

        public override bool CanPageBeOpened()
        {
            // The page opens only when the current-year check for its view model passes.
            return DetailViewModelManagement.CanCurrentJahr<VermoegenslageViewModel>(this);
        }

        public override void InitPage()
        {
            DetailViewModelManagement.InitViewmodel(this);

            // Any nonzero stored value turns a flag on, so 1 or 2 both enable borders and only 0
            // disables them.
            HasBorders = GetInt(TemplateFieldLists.Fields_xxxxBilanz, TemplateFieldLists.TemplateField_Bilanz_Mit_Rahmen) != 0;
            HasDiffColumn = GetInt(TemplateFieldLists.Fields_xxxxBilanz, TemplateFieldLists.TemplateField_Bilanz_Mit_Diff) != 0;
            HideFirstColumn = GetInt(TemplateFieldLists.Fields_xxxxBilanz, TemplateFieldLists.TemplateField_Bilanz_Ohne_Kontonummer) != 0;

            VermoegenslagePage vermoegenslagePage = this;
            List<Panel> richTextBoxPanels = RichtextboxAttachmentManagement.GetRichTextBoxPanels();
            // Both stack panels go into the returned list before GetPagesAttachments runs, so
            // their attachments are gathered with the other panels.
            richTextBoxPanels.Add(this.FirstStackPanel);
            richTextBoxPanels.Add(this.SecondStackPanel);
            RichtextboxAttachmentManagement.GetPagesAttachments(vermoegenslagePage, richTextBoxPanels, TemplateFieldLists.Fields_xxxxBilanz);
            RichtextboxAttachmentManagement.GetDocumentAttachments();
        }


    }
}
