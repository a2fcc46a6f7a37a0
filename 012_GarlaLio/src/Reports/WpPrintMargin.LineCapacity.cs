namespace GarlaLio.Reports
{
    public partial class WpPrintMargin
    {
        /// <summary>A margin of 0 on every side.</summary>
        public WpPrintMargin()
        {
        }

        /// <summary>Lines a page with this margin holds; no code computes it, so it reads 0 unless set.</summary>
        public int NumberOfLines { get; set; }

        /// <summary>Characters a line with this margin holds; no code computes it, so it reads 0 unless set.</summary>
        public int FillCharactersPerLine { get; set; }
    }
}
