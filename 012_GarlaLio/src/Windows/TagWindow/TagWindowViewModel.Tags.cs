using System.Linq;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows.TagWindow
{
    public partial class TagWindowViewModel
    {
        /// <summary>
        /// Lists the keywords of the current annual statement, checked where the attachment
        /// already carries them.
        /// </summary>
        private void LoadTags()
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Only tags of the current annual statement are listed.
                var jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
                // The attachment's tag ids are read once and then checked in memory for each tag.
                var tagIdsOfAttachment = db.Tag2Attachments.Where(c => c.AttachmentId == Attachment.Id).Select(c => c.TagId).ToList();
                // The query is materialised before the loop; entries come out sorted by title.
                foreach (var tag in db.Tags.Where(c => c.JahresabschlussId == jahresabschlussId).OrderBy(c => c.Title).ToList())
                {
                    // Entries are appended; CheckableEntities is not cleared here.
                    CheckableEntities.Add(new CheckableEntity(tag, nameof(Tag.Title)) { IsChecked = tagIdsOfAttachment.Contains(tag.Id) });
                }
            }
        }
    }
}
