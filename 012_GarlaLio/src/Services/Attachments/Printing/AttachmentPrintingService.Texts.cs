using System;

namespace GarlaLio.Services.Attachments.Printing
{
    public partial class AttachmentPrintingService
    {
        /// <summary>Whether this is a network installation; nothing sets it.</summary>
        private static bool IsNetwork { get; set; }

        /// <summary>Texts and shell verbs of the printing service.</summary>
        private static class Resource
        {
            internal static string DemoVersionTitle => "Demoversion";
            internal static string FunctionNoImplemented => "Diese Funktion steht in der Demoversion nicht zur Verfügung.";
            internal static string PrintAttachmentTitle => "Anhang drucken";
            internal static string AttachmentNotPrintableStart => "Der Anhang \"";
            internal static string AttachmentNotPrintableEnd => "\" kann nicht gedruckt werden.";
            /// <summary>Shell verb that prints a file on the default printer.</summary>
            internal static string Print => "print";
            /// <summary>Shell verb that prints a file on the printer named in the arguments.</summary>
            internal static string OpenInNewProcess => "printto";
            internal static string FileName => "Datei: ";
            internal static string Printer => Environment.NewLine + "Drucker: ";
            internal static string WarningChromeNotSupportPrintInSpecifyPrinter =>
                Environment.NewLine + "Das Programm, mit dem diese Datei geöffnet wird, kann nicht auf einem ausgewählten Drucker drucken.";
            internal static string OpenFileErrorTitle => "Datei öffnen";
            internal static string OpenFileErrorMessage => "Die Datei konnte nicht geöffnet werden.";
            internal static string AttachmentError => "Anhänge";
            internal static string AttachmentErrorCopyToClipboard => "Die folgenden Anhänge werden nicht gedruckt:";
        }
    }
}
