/*
 * Shows, as group boxes in a footer panel, the documents whose category is flagged for the
 * work-progress view. InitPage loads the formal fields of the current annual statement and the
 * document tree over one database connection, disposes it, and then hands ConstructTreeItem to the
 * tree as its item handler. Only documents without content structure or category name get a status
 * tag and background computed from those fields.
 */
using LinqToDB;
using MinoTia;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Interaktionslogik für StandDerArbeitenPage.xaml
    /// </summary>
    public partial class StandDerArbeitenPage : WpBasicPage
    {
        private List<Models.Entities.WpFormalfeld> _formalfeldList;
        private MVVM.WpDocumentsTree _wpDocumentsTree;
        public StandDerArbeitenPage()
        {
            InitializeComponent();
            // Hidden, unlike Collapsed, keeps the panel's layout space in guest mode.
            this.WPPaginStackPanel.Visibility = WpSettings.Instance.GuestMode ? Visibility.Hidden : Visibility.Visible;
        }
        public override void InitPage()
        {
            base.InitPage(); //auf erster Zeile

            this._wpDocumentsTree = new MVVM.WpDocumentsTree();
            var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                // ToList materialises the fields before the connection is disposed;
                // ConstructTreeItem reads this list later.
                this._formalfeldList = db.WpFormalfelders.Where(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id).ToList();
                _wpDocumentsTree.LoadAll(db,
                    wpDocument => wpDocument.Kategorie.ShowInStandDerArbeiten);
            }
            finally
            {
                // Runs even if a query throws, so all loading must finish inside the try.
                if (db != null)
                    db.Dispose();
            }
            this.InitRightTopSection();
            // The handler relies on both fields set above, so this must follow loading.
            this._wpDocumentsTree.PopulateTree(new MVVM.WpDocumentsTree.ConstructTreeItemHandler(this.ConstructTreeItem));
            this.UserControl_InitPage_End();
        }

        private void ConstructTreeItem(Models.Entities.WpDocument wpDocument, int columnSets, int columnSetNumber, bool noContentStructure)
        {
            if (this._wpDocumentsTree.IsDocumentVisible(wpDocument))
            {
                SynGroupBox groupBox;
                if (noContentStructure)
                {
                    var categoryName = this._wpDocumentsTree.GetCategoryFullName(wpDocument);
                    if (string.IsNullOrEmpty(categoryName) == false)
                    {
                        // Recursing with false routes the document to the column-set branch, so
                        // categorised documents get no status.
                        ConstructTreeItem(wpDocument, columnSets, columnSetNumber, false);
                        return;
                    }
                    groupBox = (SynGroupBox)this.FindResource("WpGroupBoxContainer");
                    groupBox.SetValue(GroupBox.TagProperty, wpDocument.GetStandDerArbeitenStatus(this._formalfeldList));
                    groupBox.SetValue(GroupBox.BackgroundProperty, wpDocument.GetStandDerArbeitenBrush(this._formalfeldList));
                }
                else if (columnSets == 0)
                {
                    groupBox = (SynGroupBox)this.FindResource("WpGroupBoxContainer");
                }
                else
                {
                    groupBox = (SynGroupBox)this.FindResource("WpGroupBoxContainerFlexible");
                }
                groupBox.SetValue(GroupBox.HeaderProperty, wpDocument.Name);
                // Boxes appear in the order the tree calls this handler.
                this.FooterStackPanel.Children.Add(groupBox);
            }
        }
    }
}
