// Check-out/check-in (menu "Checkout/Checkin", J16): the handlers and their nested helper classes, moved verbatim
// from MainWindow.Handlers.Uncalled.cs (originally MainWindow.MandantAndJahresabschluss.xaml.cs, MainWindow.ConnectionCheck.xaml.cs and MainWindow.DelegateCache.cs).
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using MinoTia;
using GarlaLio.DataTransfer;
using GarlaLio.Windows;
using Holders;

namespace GarlaLio
{
    internal partial class MainWindow
    {
        // ---- from MainWindow.MandantAndJahresabschluss.xaml.cs ----

        private void CheckoutClick(object sender, RoutedEventArgs e)
        {
            ShowCheckoutCheckin(EmbeddedData.ReadInt32(11064) != 0, EmbeddedData.ReadInt32(11068) != 0);
        }

        private void CheckinClick(object sender, RoutedEventArgs e)
        {
            ShowCheckoutCheckin(EmbeddedData.ReadInt32(11072) != 0, EmbeddedData.ReadInt32(11076) != 0);
        }

        private void TemplateCheckoutClick(object sender, RoutedEventArgs e)
        {
            ShowCheckoutCheckin(EmbeddedData.ReadInt32(11080) != 0, EmbeddedData.ReadInt32(11084) != 0);
        }

        /// <summary>
        /// A new handler is built for each event so every queued update keeps its own arguments.
        /// BeginInvoke hands the update to the window's dispatcher without blocking the thread that
        /// raised the event.
        /// </summary>
        private void DtmTransferStatusChanged(object sender, TransferStatusEventArgs e)
        {
            var handler = new TransferProgressHandler();
            handler.Owner = this;
            handler.TransferArgs = e;
            this.Dispatcher.BeginInvoke((DispatcherPriority)EmbeddedData.ReadInt32(11088), new Action(handler.UpdateProgress));
        }

        private bool CheckFileMatch()
        {
            var context = ProgramContext.GetCurrentContext();
            MatchResult match = FileMatcher.Match(context.LocalFilePath, context.ServerFilePath);
            if (match == (MatchResult)EmbeddedData.ReadInt32(11120))
            {
                SynMessageBox.Show(StringPool.ReadPackedString(35936), StringPool.ReadPackedString(36558), Application.Current.MainWindow, (SynMessageBoxIcons)EmbeddedData.ReadInt32(11124));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The guards run in order: pending client switch, connections, then the local and server
        /// file match. Any failure returns before a dialog opens.
        /// </summary>
        private void ShowCheckoutCheckin(bool isCheckout, bool isTemplate = false)
        {
            var context = new CheckoutCheckinContext();
            context.Owner = this;
            context.UseExistingTransfer = isCheckout;
            context.SkipValidation = isTemplate;

            if (this.ConfirmMandantSwitch())
                return;

            if (!this.CheckConnection())
                return;

            if (!this.CheckFileMatch())
                return;

            // The progress window is created before the selection dialog. It is only shown when
            // the user confirms that dialog.
            this._progressWindow = new ProgressInfoWindow();
            var window = new CheckoutCheckinWindow(isCheckout, isTemplate);
            var result = window.ShowDialog();
            if (result == true)
            {
                var workContext = new TransferWorkContext();
                workContext.Context = context;
                workContext.AnnualStatement = window.SelectedJahresabschluss;
                workContext.Transfer = new CheckInOut();
                var worker = new BackgroundWorker();
                workContext.ConnectionName = window.LockComment;
                worker.DoWork += workContext.RunTransfer;
                worker.RunWorkerCompleted += workContext.Context.HandleWorkCompleted;
                // The worker is started before the modal progress window opens, because ShowDialog
                // blocks this method until the window closes. The completion handler on the
                // context is hooked up before the start so it cannot miss the end of the work.
                worker.RunWorkerAsync();
                _progressWindow.Reset(EmbeddedData.ReadDouble(11136), EmbeddedData.ReadDouble(11144));
                _progressWindow.CanClose = EmbeddedData.ReadInt32(11152) != 0;

                _progressWindow.ShowDialog();
            }

            // Menus are refreshed for every check-in, even when the dialog was cancelled. A
            // checkout leaves them unchanged.
            if (!isCheckout)
            {
                this.InitializeMenus();
            }
        }
        // ---- from MainWindow.ConnectionCheck.xaml.cs ----
        /// <summary>
        /// Holds the state shared by one checkout/checkin run: the owning window and the two flags
        /// that choose how the transfer runs.
        /// </summary>
        private sealed class CheckoutCheckinContext
        {
            public MainWindow Owner;
            public bool UseExistingTransfer;
            public bool SkipValidation;

            public CheckoutCheckinContext()
            {
            }

            /// <summary>
            /// Runs when the background work finishes, whether or not the transfer threw. It only
            /// resets the progress window's state and does not look at e.Error or e.Result.
            /// </summary>
            internal void HandleWorkCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                ProgressCloseSetter.SetCanClose(Owner._progressWindow, EmbeddedData.GetInt(120332) != 0);
            }
        }

        /// <summary>
        /// Carries the inputs for one transfer run on a BackgroundWorker thread. All fields must be
        /// set before the worker starts, because RunTransfer reads them without checks.
        /// </summary>
        private sealed class TransferWorkContext
        {
            public GarlaLio.DataTransfer.CheckInOut Transfer;
            public GarlaLio.Models.Entities.Jahresabschluss AnnualStatement;
            public string ConnectionName;
            public MainWindow.CheckoutCheckinContext Context;

            public TransferWorkContext()
            {
            }

            /// <summary>
            /// Runs on the worker thread. Status events from the transfer therefore reach
            /// DtmTransferStatusChanged on that thread, not on the UI thread.
            /// </summary>
            internal void RunTransfer(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                // The status handler is attached before either transfer path starts. Attaching it
                // later would miss the first progress reports.
                TransferStatusSubscriber.AddTransferStatusChanged(Transfer, new System.EventHandler<GarlaLio.DataTransfer.TransferStatusEventArgs>(Context.Owner.DtmTransferStatusChanged));
                // UseExistingTransfer selects the path that takes the connection name and the
                // validation flag. The other path only takes the transfer object and the
                // statement.
                if (Context.UseExistingTransfer)
                {
                    CheckOutRunner.CheckOut(Transfer, AnnualStatement, ConnectionName, Context.SkipValidation);
                }
                else
                {
                    bool transferred = CheckInRunner.CheckIn(Transfer, AnnualStatement);
                }
            }
        }
        // ---- from MainWindow.DelegateCache.cs ----
        /// <summary>
        /// Captures the owning window and the event arguments so that a later progress update can
        /// use them. Both fields must be set before UpdateProgress runs.
        /// </summary>
        private sealed class TransferProgressHandler
        {
            public MainWindow Owner;
            public GarlaLio.DataTransfer.TransferStatusEventArgs TransferArgs;
            public TransferProgressHandler()
            {
            }

            internal void UpdateProgress()
            {
                // The progress window may be absent when transfer events arrive. In that case the
                // update is skipped entirely, including the status text set at the end.
                if (Owner._progressWindow != null)
                {
                    ProgressMessageClearer.ClearMessage(Owner._progressWindow);
                    // The value is read again after the check because it was passed by ref, and
                    // the check could have changed the local. Reading it again makes sure the
                    // value converted by NullableFallback comes from TransferArgs.
                    double? progress = TransferPercentageReader.GetPercentage(TransferArgs);
                    // The progress value is only applied when this check passes. The status text
                    // below is set either way.
                    if (NullableHasValue.HasValue(ref progress))
                    {
                        GarlaLio.Windows.ProgressInfoWindow window = Owner._progressWindow;
                        progress = TransferPercentageReader.GetPercentage(TransferArgs);
                        ProgressValueSetter.SetProgressValue(window, NullableFallback.GetValueOrDefault(ref progress));
                    }
                    ProgressStatusWriter.AddStatusText(Owner._progressWindow, TransferMessageReader.GetMessage(TransferArgs));
                }
            }
        }
    }
}
