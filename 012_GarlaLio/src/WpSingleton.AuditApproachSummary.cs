namespace GarlaLio
{
    sealed partial class WpSingleton
    {
        /// <summary>Show the extended audit-procedure columns in the summary of the audit approach; nothing sets it.</summary>
        public bool IsPruefungsvorgangHeader { get; set; }

        /// <summary>Show carried-forward sums in the summary of the audit approach; nothing sets it.</summary>
        public bool ShowSummenuebertrag { get; set; }
    }
}
