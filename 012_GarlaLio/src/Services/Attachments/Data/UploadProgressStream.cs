/*
 * Opens a file read-only and reports upload progress as callers read it through the overridden
 * Read and ReadAsync. Every tenth non-empty read sends a percentage, and the first zero-byte read
 * sends a single finished notice.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GarlaLio.DataAccess.DataModels.Attachments;

namespace GarlaLio.Services.Attachments.Data
{
    public sealed class UploadProgressStream : FileStream
    {
        private readonly IProgress<AttachmentLoadProgressInfo> _progressReporter;
        /// <summary>
        /// Makes sure repeated end-of-file reads send the finished notice only once.
        /// </summary>
        private bool _progressReporterResetDone;
        /// <summary>
        /// Counts non-empty reads from both overloads, so that only every tenth read produces a
        /// report.
        /// </summary>
        private int _progressReportCount;

        public UploadProgressStream(string path, IProgress<AttachmentLoadProgressInfo> progressReporter) : base(path, FileMode.Open, FileAccess.Read)
        {
            if (progressReporter == null)
            {
                throw new ArgumentNullException(nameof(progressReporter));
            }

            _progressReporter = progressReporter;
        }

        public override int Read(byte[] array, int offset, int count)
        {
            int bytesRead = base.Read(array, offset, count);
            return UpdateProgress(bytesRead);
        }

        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            int bytesRead = await base.ReadAsync(buffer, offset, count, cancellationToken);
            return UpdateProgress(bytesRead);
        }

        private int UpdateProgress(int bytesRead)
        {
            // A zero-byte read, whether from end of file or a zero count, sends the finished
            // notice instead of a percentage.
            if (bytesRead == 0)
            {
                if (!_progressReporterResetDone)
                {
                    _progressReporter.Report(AttachmentLoadProgressInfo.Finished());
                    _progressReporterResetDone = true;
                }

                return bytesRead;
            }

            // Position already includes the bytes just read, so 500 of 1000 bytes gives 0.5, which
            // is reported as 50.
            double progress = (double)Position / Length;
            _progressReportCount += 1;

            if (_progressReportCount % 10 == 0)
            {
                _progressReporter.Report(AttachmentLoadProgressInfo.FromProgress(progress * 100));
            }

            return bytesRead;
       }
    }
}
