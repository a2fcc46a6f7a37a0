using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace GarlaLio.Accounting.Reports.Excel.VermoegensErtragslage
{
    /// <summary>
    /// Names the page's constructor, CanPageBeOpened and InitPage call that no file holds. No file shows what the
    /// template set-up steps lay out or where the template fields and the page's attachments are stored, so the
    /// steps change nothing, a template field reads 0 (off) and no attachment panel is added.
    /// </summary>
    public partial class VermoegenslagePage
    {
        private static void AddTemplateInDocumentIfMissing(VermoegenslagePage page)
        {
        }

        private static void CreateDocumentFiles(VermoegenslagePage page)
        {
        }

        private static void InitTemplateFields(VermoegenslagePage page, Guid templateDocumentId)
        {
        }

        /// <summary>A stored template field; nothing in this build stores one.</summary>
        private int GetInt(string fieldList, string field)
        {
            return 0;
        }

        private static class StructureChangesTools
        {
            /// <summary>Nothing selects the landscape layout.</summary>
            public static bool QuerformatSelected()
            {
                return false;
            }
        }

        private static class DetailViewModelManagement
        {
            /// <summary>
            /// The page opens for the current annual statement when that is shown, the rule the GuV page of the
            /// same reports uses for CanPageBeOpened.
            /// </summary>
            public static bool CanCurrentJahr<TViewModel>(VermoegenslagePage page)
            {
                return GarlaLio.Models.Entities.Jahresabschluss.IsJapVisible(WpSingleton.Instance.CurrentJahresabschluss);
            }

            public static void InitViewmodel(VermoegenslagePage page)
            {
            }
        }

        /// <summary>The names of the balance sheet's template fields.</summary>
        private static class TemplateFieldLists
        {
            public const string Fields_xxxxBilanz = "Fields_xxxxBilanz";

            public const string TemplateField_Bilanz_Mit_Rahmen = "TemplateField_Bilanz_Mit_Rahmen";

            public const string TemplateField_Bilanz_Mit_Diff = "TemplateField_Bilanz_Mit_Diff";

            public const string TemplateField_Bilanz_Ohne_Kontonummer = "TemplateField_Bilanz_Ohne_Kontonummer";
        }

        /// <summary>The names of the balance sheet templates the page starts with.</summary>
        private static class Documents
        {
            public static class Strings
            {
                public const string Bilanz_Querformat = "Bilanz_Querformat";

                public const string Bilanz_Normal = "Bilanz_Normal";
            }
        }

        private static class RichtextboxAttachmentManagement
        {
            public static List<Panel> GetRichTextBoxPanels()
            {
                return new List<Panel>();
            }

            public static void GetPagesAttachments(VermoegenslagePage page, List<Panel> panels, string fieldList)
            {
            }

            public static void GetDocumentAttachments()
            {
            }
        }
    }
}
