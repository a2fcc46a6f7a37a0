using System;

namespace GarlaLio.Services.Attachments.Creating
{
    /// <summary>
    /// Texts, string helpers and the settings the creation service reads.
    /// </summary>
    public sealed partial class AttachmentCreationService
    {
        /// <summary>
        /// A read-only attachment belongs to an older reporting period and cannot be removed
        /// (AttachmentRemovalService), so it cannot be replaced either: the user is only told.
        /// </summary>
        private static bool AttachmentAlreadyAdded(Models.Entities.Attachment attachment)
        {
            return attachment.IsReadOnly;
        }

        private static class WpSoftConfig
        {
            /// <summary>Whether a document may hold more than MaxNumberOfAttachments attachments; nothing turns it on.</summary>
            internal static bool SubdocumentLimitsUnlimited { get; set; }
        }

        /// <summary>File paths and extensions compare as Windows compares them, ignoring case.</summary>
        private static class StringIs
        {
            internal static bool Equal(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static class StringsAre
        {
            internal static bool Equal(string a, string b) => StringIs.Equal(a, b);
        }

        private static class StringFormats
        {
            internal static class English
            {
                internal static string FileAttachmentTest(string heading, string fileName, string question) =>
                    heading + ": " + fileName + Environment.NewLine + Environment.NewLine + question;

                internal static string InternalProgramError(string error) =>
                    "Interner Programmfehler:" + Environment.NewLine + error;
            }
        }

        private static class Translations
        {
            internal static string MainWindowViewModel_AddAttachment_Pfad_unvollständig__Der_Anhang_konnte_nicht_hinzugefügt_werden_ =>
                "Pfad unvollständig. Der Anhang konnte nicht hinzugefügt werden.";

            internal static string MainWindowViewModel_AddAttachment_Bitte_prüfen_Sie_den_Dateipfad_ => "Bitte prüfen Sie den Dateipfad.";

            internal static string EditorViewModel_StartSnapshotCommand_Internal_Error => "Interner Fehler";

            internal static class CommonTranslations
            {
                internal static string AttachmentAlreadyPresent => "Anhang bereits vorhanden";

                internal static string WishToAddAlreadyExistingAttachment => "Möchten Sie den Anhang erneut hinzufügen?";

                internal static string TheLimitForSubdocuments => "Die Höchstzahl der Anhänge eines Dokuments ist";

                internal static string AttachmentLimitExceeded => "Höchstzahl der Anhänge erreicht";
            }
        }
    }
}
