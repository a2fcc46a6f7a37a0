/*
 * Prints a list of attachments on a WpPrinter asynchronously, and shows a print demo warning
 * synchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;

namespace GarlaLio.Services.Attachments.Printing
{
    public interface IAttachmentPrintingService
    {
        Task PrintAttachments(List<Attachment> attachments, WpPrinter printer);

        void ShowPrintDemoWarning();
    }
}
