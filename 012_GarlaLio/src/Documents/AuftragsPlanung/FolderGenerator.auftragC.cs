namespace GarlaLio.Documents.Ordnerinhalte
{
    /// <summary>The folder kinds the order planning names when it saves, and the tabs of the folder contents page.</summary>
    public enum FolderType
    {
        Arbeitspapiere01,
        Monatsrueckblick,
        Arbeitsordner,
        Personalunterlagen
    }

    /// <summary>
    /// The members the order planning calls after saving (AuftragsPlanungTab1ViewModel.OnSave).
    /// </summary>
    public partial class FolderGenerator
    {
        /// <summary>The generator of the folder contents.</summary>
        public static FolderGenerator ContentFiles { get; } = new FolderGenerator();

        /// <summary>
        /// Called with no item for the working papers folder; the result is not used. Nothing in the
        /// build shows what file name it should make, so this does nothing.
        /// </summary>
        public void CreateFilenameFor(object item, FolderType folderType)
        {
        }
    }
}
