/*
 * Event data pairing a document with a message, a transfer status and an optional progress
 * percentage, all set only through the constructors.
 */
namespace GarlaLio
{
    public class TransferStatusEventArgs : System.EventArgs
    {
        public TransferStatusEventArgs(
          Models.WpDocument document, string msg, TransferStatus status)
        {
            this.Document = document;
            this.Msg = msg;
            this.Status = status;
            // Null here means the three-argument form carries no progress value.
            this.Percentage = new double?();
        }

        /// <summary>
        /// Runs the first constructor, then replaces its null percentage.
        /// </summary>
        public TransferStatusEventArgs(
          Models.WpDocument document,
          string msg,
          TransferStatus status,
          double? percentage)
          : this(document, msg, status) =>
          this.Percentage = percentage;

        public Models.WpDocument Document { get; private set; }

        public string Msg { get; private set; }

        public TransferStatus Status { get; private set; }

        public double? Percentage { get; private set; }
    }
}
