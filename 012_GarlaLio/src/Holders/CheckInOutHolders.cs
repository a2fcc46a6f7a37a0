using System;
using GarlaLio.DataTransfer;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

namespace Holders
{
    /// <summary>
    /// Subscribes a handler to the transfer's status reports.
    /// </summary>
    internal sealed class TransferStatusSubscriber
    {
        internal static void AddTransferStatusChanged(DataTransferBase transfer, EventHandler<TransferStatusEventArgs> handler) { transfer.TransferStatusChanged += handler; }
    }

    /// <summary>
    /// Check-out of a year-end from the server into the local database, with lock comment and template flag.
    /// </summary>
    internal sealed class CheckOutRunner
    {
        internal static bool CheckOut(CheckInOut transfer, Jahresabschluss statement, string lockComment, bool checkoutAsTemplate) { return transfer.CheckOut(statement, lockComment, checkoutAsTemplate); }
    }

    /// <summary>
    /// Check-in of a year-end from the local database back to the server.
    /// </summary>
    internal sealed class CheckInRunner
    {
        internal static bool CheckIn(CheckInOut transfer, Jahresabschluss statement) { return transfer.CheckIn(statement); }
    }

    /// <summary>
    /// Enables or disables the progress window's close button.
    /// </summary>
    internal sealed class ProgressCloseSetter
    {
        internal static void SetCanClose(ProgressInfoWindow window, bool canClose) { window.CanClose = canClose; }
    }

    /// <summary>
    /// Clears the progress window's messages, so the status text that follows replaces the previous one.
    /// </summary>
    internal sealed class ProgressMessageClearer
    {
        internal static void ClearMessage(ProgressInfoWindow window) { window.ClearMessage(); }
    }

    /// <summary>
    /// The percentage of a status report; null when it carries none.
    /// </summary>
    internal sealed class TransferPercentageReader
    {
        internal static double? GetPercentage(TransferStatusEventArgs args) { return args.Percentage; }
    }

    internal sealed class ProgressValueSetter
    {
        internal static void SetProgressValue(ProgressInfoWindow window, double value) { window.ProgressValue = value; }
    }

    /// <summary>
    /// Writes a status text into the progress window without advancing its bar.
    /// </summary>
    internal sealed class ProgressStatusWriter
    {
        internal static void AddStatusText(ProgressInfoWindow window, string text) { window.AddMessage(text, false); }
    }

    /// <summary>
    /// The message of a status report.
    /// </summary>
    internal sealed class TransferMessageReader
    {
        internal static string GetMessage(TransferStatusEventArgs args) { return args.Msg; }
    }
}
