using System;

namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Basisklasse für Datentransfers mit Meldungs-Events
    /// </summary>
    public abstract class DataTransferBase
    {
		#region InterfaceEvents
		
		/// <summary>
        /// Event Handler
        /// </summary>
        public event EventHandler<TransferStatusEventArgs> TransferStatusChanged;

        /// <summary>
        /// Event auslösen.
        /// </summary>
        /// <param name="e"></param>
        public void RaiseTransferStatusChanged(TransferStatusEventArgs e)
        {
            // Without a subscriber, raising the event does nothing.
            if (this.TransferStatusChanged != null)
            {
                this.TransferStatusChanged(this, e);
            }
        }

        /// <summary>
        /// Event auslösen.
        /// </summary>
        /// <param name="msg"></param>
        public void RaiseTransferStatusChanged(string msg)
        {
            // Sends no percentage, which means no progress value.
            RaiseTransferStatusChanged(msg, null);
        }

        /// <summary>
        /// Event auslösen.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="percentage"></param>
        public void RaiseTransferStatusChanged(string msg, double? percentage)
        {
            // Null or empty messages are dropped, so subscribers never receive a status without
            // text.
            if (!String.IsNullOrEmpty(msg))
            {
                // Built with a null first argument and status Success, so this overload can only report
                // success, never an error.
                RaiseTransferStatusChanged(new TransferStatusEventArgs(null, msg, TransferStatus.Success, percentage));
            }
        }

        #endregion

        #region protected -------------------------------------------------------

        /// <summary>
        /// Both delays are zero, so any wait based on them takes no time.
        /// </summary>
        protected const int SavetyDelay = 0;
        protected const int SavetyDelay2 = 0;
        #endregion
    }
}
