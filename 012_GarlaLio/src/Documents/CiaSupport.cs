namespace GarlaLio.Documents
{
    /// <summary>
    /// Whether only the normal checklist review is shown; a plain flag, off unless set.
    /// </summary>
    public class CiaSupport
    {
        public static CiaSupport Instance { get; } = new CiaSupport();

        public bool NurNormaleChecklistenPruefung { get; set; }

        public bool ShowNurNormaleChecklistenPruefung() => NurNormaleChecklistenPruefung;
    }
}
