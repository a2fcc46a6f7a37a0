namespace GarlaLio.Services.Attachments.Saving
{
    public partial class AttachmentSavingService
    {
        private static class ApplicationConfig
        {
            /// <summary>Directory for temporary files; nothing sets it, so it stays null and scan documents can be saved.</summary>
            internal static string PATH_TO_TEMPORARY_FILES_DIRECTORY { get; set; }
        }
    }
}
