/*
 * Exportable report contract: names, a settable appendix and attachment type, and Export to a file
 * with an optional worksheet list and watermark.
 */
using GarlaLio.Services.Attachments.Saving;

namespace GarlaLio.Reports
{
    public interface IReport
    {
        string ReportFilename { get; }
        string ReportName { get; }

        string Appendix { get; set; }

        JapAttachmentManager.JapAttachmentType japAttachmentType { get; set; }

        void Export(string filename, string[] worksheets = null, bool watermark = false);
    }

}
