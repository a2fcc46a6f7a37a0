namespace GarlaLio
{
    public partial class App
    {
        /// <summary>
        /// Result state the size-class page (GroessenKlassePage) reads: whether the result was changed and
        /// the address-list choices for doctors. Nothing in this build sets them, so they stay unset.
        /// </summary>
        public static DummyErgebnisState DummyErgebnis { get; } = new DummyErgebnisState();

        public sealed class DummyErgebnisState
        {
            public bool IsChanged { get; set; }

            public AdressenListState AdressenList { get; } = new AdressenListState();
        }

        public sealed class AdressenListState
        {
            public bool? Arzt_Checked { get; set; }

            public bool? CB_ARZT_Eigen_Checked { get; set; }
        }
    }
}
