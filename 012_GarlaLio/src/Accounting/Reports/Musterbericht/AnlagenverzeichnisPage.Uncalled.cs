// Members of AnlagenverzeichnisPage that nothing calls on the live base page: nothing in the build creates this
// page (only the kept-out Accounting MusterberichtMainPage did), and nothing subscribes the MoveableItemInfoChanged
// handler. HasPageNumber overrides a member of the repeat Accounting/Reports/Musterbericht/MusterberichtSubBasicPage
// (kept out; the built base is Documents/MusterberichtSubBasicPage, which has none); the others need NumberAttachments,
// UpdateAttachmentsVisibility, AnlagenverzeichnisItem, SynMoveableGroupBox.Item, WpSetting.SettingId, DBCurrent,
// CurSubPage, MusterberichtSubService and EditTitle - names of that repeat base or existing nowhere.
// Moved verbatim; kept out of the build.
using GarlaLio.Models.Entities;
using MinoTia.Moveable;
using System;
using System.Linq;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class AnlagenverzeichnisPage
    {
        public override bool HasPageNumber
        {
            get
            {
                // The page only counts toward page numbering while it has at least one attachment.
                return NumberAttachments != 0;
            }
        }

        private void MoveableItemInfoService_MoveableItemInfoChanged(object sender, EventArgs e)
        {
            // Renumbers before updating visibility, so the boxes carry their new positions when
            // they are shown or hidden.
            ReNumberAttachments();
            UpdateAttachmentsVisibility(NumberAttachments != 0);
        }

        public void ReNumberAttachments()
        {
            foreach (var groupbox in AttachmentRegion.Children)
            {
                SynMoveableGroupBox sgb = groupbox as SynMoveableGroupBox;

                // Numbers are 1-based positions among all children, so a child that is not a group
                // box still takes up a number.
                int num = AttachmentRegion.Children.IndexOf(sgb) + 1;

                if (sgb != null)
                    sgb.SetValue(AnlagenverzeichnisItem.NumberPropertyMoveable, num);
            }
        }

        private void UpdateDataContext()
        {
            foreach (var groupbox in AttachmentRegion.Children)
            {
                SynMoveableGroupBox sgb = groupbox as SynMoveableGroupBox;
                WpSetting sg = (sgb == null ? null : sgb.Item) as WpSetting;

                if (sg != null)
                {
                    // Looks the setting up again in DBCurrent by SettingId, so the value is
                    // written to the stored row rather than to the box's item.
                    WpSetting wpSetting = DBCurrent.WpSettings.Where(x => x.SettingId == sg.SettingId).FirstOrDefault();

                    if (wpSetting != null)
                    {
                        WpSetting dbApNumber = wpSetting;
                        int panelIndex = AttachmentRegion.Children.IndexOf(sgb) + 1;

                        wpSetting.Value = panelIndex.ToString();
                    }
                }
            }
        }

        public override void LoadPage()
        {
            InitializeComponent();

            MusterberichtSubService.ChangeDefaultTitle(this, EditTitle, () => { return AttachmentRegion; });
        }

        public override void SavePage()
        {
            // Writes each box's 1-based position into its stored setting; this must run before
            // ReloadData so the reload picks up the new numbers.
            UpdateDataContext();
            DBCurrent.WpSettings.ReloadData();
            CurSubPage.PageList.PageViewer.ReLoadPage();
        }
    }
}
