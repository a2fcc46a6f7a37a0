// Members of AnlagenverzeichnisPage that stay out of the build, each needing names that exist nowhere:
// HasPageNumber needs NumberAttachments (the base's HasPageNumber, true, stands in the meantime); the
// MoveableItemInfoChanged handler (nothing subscribes it) needs it and UpdateAttachmentsVisibility;
// ReNumberAttachments needs AnlagenverzeichnisItem; UpdateDataContext and SavePage need SynMoveableGroupBox.Item,
// WpSetting.SettingId, DBCurrent and CurSubPage (the live SavePage in AnlagenverzeichnisPage.xaml.cs keeps only
// its not handing the save back to the main page); LoadPage needs MusterberichtSubService (the base's LoadPage
// stands in the meantime, the constructor builds the XAML). Moved verbatim; kept out of the build.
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
