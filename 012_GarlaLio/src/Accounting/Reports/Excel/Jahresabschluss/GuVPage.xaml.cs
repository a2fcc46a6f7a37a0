/*
 * Report page that opens only when the current Jahresabschluss passes the visibility check. It
 * builds itself from variable definitions, shows years instead of dates, and rebuilds its root
 * rows from the "GUVTemplates" key on each InitPage.
 */
using System.Windows.Controls;
using GarlaLio.Documents;

namespace GarlaLio.Accounting.Reports.Excel.Jahresabschluss
{
    public partial class GuVPage : CustomizableReport
    {
        public GuVPage()
        {
            InitializeComponent();
            InitComponent();

            UseYearInsteadOfDate = true;
            this.CreateByWpDocumentVariableDefinitions(true);
        }

        public override bool CanPageBeOpened()
        {
            return GarlaLio.Models.Entities.Jahresabschluss.IsJapVisible(WpSingleton.Instance.CurrentJahresabschluss);
        }

        public override void InitPage()
        {
            // The base initialization runs before the root rows are reset from the templates.
            base.InitPage();
            this.ResetRootRows(ItemsStackPanel, "GUVTemplates");
        }
    }
}
