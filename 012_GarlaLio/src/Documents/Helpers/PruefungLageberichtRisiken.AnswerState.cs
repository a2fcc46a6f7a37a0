namespace GarlaLio.Documents.Helpers
{
    public partial class PruefungLageberichtRisiken
    {
        /// <summary>
        /// The value of the answer last ticked for this risk (empty when unticked); set by the basic
        /// audit page of the management report, nothing reads it.
        /// </summary>
        public string LastStatus { get; set; }

        /// <summary>
        /// Whether the risk's answer matches the template; nothing sets it.
        /// </summary>
        public bool IsResultCorrespondingToTemplate { get; set; }
    }
}
