/*
 * Carries a snapshot of one transfer's progress for event handlers: the document, a message, a
 * status and an optional percentage, all fixed at construction because the setters are private.
 */
using System;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer
{
    public class TransferStatusEventArgs : EventArgs
    {
        public TransferStatusEventArgs(WpDocument document, string msg, TransferStatus status, double? percentage)
        {

            this.Document = document;
            this.Msg = msg;
            this.Status = status;
            this.Percentage = percentage;
        }

        public WpDocument Document { get; private set; }
        public string Msg { get; private set; }
        public TransferStatus Status { get; private set; }
        /// <summary>
        /// Nullable, so a raised event may carry no percentage at all.
        /// </summary>
        public double? Percentage { get; private set; }
    }
}
