/*
 * Gives the attachment-listing page title as a text from the GarlaLio.Pages.Documents dictionary,
 * picking one of two keys by a configuration flag.
 */
namespace GarlaLio.Documents.Reports.AuflistungDerDateianhangsDokumente
{
    // Nothing calls these members; they need CfgBusiness and Loc.Tr, which exist nowhere.
    public partial class AuflistungDerDateianhangsDokumente
    {
        public static string DocumentTitle
        {
            get
            {
                // With the statistic-label flag set, the plain title key is read; otherwise the
                // key for a missing attachment.
                if (CfgBusiness.GetInstance().Config.StatisticLabelIsMandatory())
                    return Loc.Tr("GarlaLio.Pages.Documents", "AuflistungDerDateianhangsDokumente_Title");
                else
                    return Loc.Tr("GarlaLio.Pages.Documents", "AuflistungDerDateianhangsDokumente_TitleAttachmentMissing");
            }
        }
    }
}
