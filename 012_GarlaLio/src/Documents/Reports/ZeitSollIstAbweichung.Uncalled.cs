using MinoTia;
using System;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

// Members of ZeitSollIstAbweichung that nothing calls (nothing opens this page: no WpDefaultDocument row, menu item,
// OpenWpPage parameter or typeof names it, so InitPage never runs) and that need names existing nowhere:
// CommonFunctions (SetLanguageDictionary, CreateTmpTreeAndAddData, DefaultDbEffectedLoggedAccessFrom, FinalizePageInit),
// Config.CreateDatabaseInstance, WpDocumentsTree.addItemFrom/ConstructDataItem/IsContent/GetGroupName,
// GressSteckBlauGroupBoxCreateDynamic, WpDocument.DistValue/DocValue/DailyCount/DocDate (target and actual hours, which
// the live model does not hold) and WpCommonFunctions.TranslateText/zero; moved verbatim from ZeitSollIstAbweichung.xaml.cs.
namespace GarlaLio.Documents.Reports
{
	public partial class ZeitSollIstAbweichung
	{
        public override void InitPage()
        {
            CommonFunctions.SetLanguageDictionary(this);

			DocumentTypeTree = CommonFunctions.CreateTmpTreeAndAddData();

            // The database instance is disposed right after loading, so the tree must copy what it
            // needs during addItemFrom.
            using (WpSoftDatabase db = Config.CreateDatabaseInstance(Config.Provider.SqlServer))
            {
                // Only visible documents of the target-values document type are loaded into the
                // tree.
                DocumentTypeTree.addItemFrom(db, false, t => t.IsVisible() && t.WpDocumentGuid == Interface.Constants.WpDefaultDocumentGuid.Sollvorgaben);
            }
            CommonFunctions.DefaultDbEffectedLoggedAccessFrom(this);

			// Set after loading, so the callback decides how each entry is shown when the tree
			// builds its data items.
			DocumentTypeTree.ConstructDataItem = DisplayInnerGroupBox;

            CommonFunctions.FinalizePageInit(this);
        }

        /// <summary>
        /// Adds one group box per content entry to summaryPanel; entries the tree does not report
        /// as content add nothing.
        /// </summary>
        private void DisplayInnerGroupBox(WpDocument treeItem, int listKzIndex, int entireListIndex, bool isGrouped)
        {
            if (DocumentTypeTree.IsContent(treeItem))
            {
                SynGroupBox GroupBoxInner = null;
                if (isGrouped)
                {
                    var NewName = DocumentTypeTree.GetGroupName(treeItem);
                    if (!string.IsNullOrEmpty(NewName))
                    {
                        // When the entry has a group name, an empty box is added first, so the
                        // summary box follows it in the panel.
                        DisplayInnerGroupBox(treeItem, listKzIndex, entireListIndex, false);
                    }

                    GroupBoxInner = GressSteckBlauGroupBoxCreateDynamic(this);

                    double diffZeitSollIst = Convert.ToDouble(treeItem.DistValue);
                    // Positive when target exceeds actual, e.g. target 40 and actual 37.5 give
                    // 2.5.
                    double gressSteckBlau = (diffZeitSollIst - treeItem.DocValue);

                    GroupBoxInner.Content = WpCommonFunctions.TranslateText(DyLangRecDef.lb_sollstunden, diffZeitSollIst);
                    GroupBoxInner.Content = GroupBoxInner.Content + " - " + WpCommonFunctions.TranslateText(DyLangRecDef.lb_iststunden, treeItem.DocValue);
                    // Treated as balanced when the difference lies within WpCommonFunctions.zero
                    // of that same value.
                    if (Math.Abs(gressSteckBlau - WpCommonFunctions.zero) < WpCommonFunctions.zero)
                    {
                        GroupBoxInner.Content = GroupBoxInner.Content + " = " + DyLangRecDef.lb_anwesenheit_ok;
                    }
                    else
                    {
                        GroupBoxInner.Content = GroupBoxInner.Content + " = " + WpCommonFunctions.TranslateText(DyLangRecDef.lb_differenzprojekt, gressSteckBlau);
                    }
                    // The missing-absence part appears only for a non-zero count.
                    if (treeItem.DailyCount != 0)
                    {
                        GroupBoxInner.Content = GroupBoxInner.Content + " - " + WpCommonFunctions.TranslateText(DyLangRecDef.lb_abwesenheit_zutragen, treeItem.DailyCount);
                    }
                      

                    GroupBoxInner.Content =  GroupBoxInner.Content + " (Stand " + treeItem.DocDate + ")";
                }
                else
                {
                    GroupBoxInner = GressSteckBlauGroupBoxCreateDynamic(this);
                }

                // Both branches share this header, so ungrouped entries show the name alone.
                GroupBoxInner.Header = treeItem.Name;
                summaryPanel.Children.Add(GroupBoxInner);
            }
        }
	}
}
