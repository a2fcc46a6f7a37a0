namespace MinoTia
{
    public partial class BrimeZoCellStyles
    {
        /// <summary>
        /// The given style with another border.
        /// </summary>
        public static BrimeZoCellStyle GetStyle(BrimeZoCellStyle style, BrimeZoCellBorderType border)
        {
            return new BrimeZoCellStyle(style, border);
        }
    }

    public static class BrimeZoCellStyleExtensions
    {
        /// <summary>
        /// The style with another border.
        /// </summary>
        public static BrimeZoCellStyle WithBorder(this BrimeZoCellStyle style, BrimeZoCellBorderType border)
        {
            return BrimeZoCellStyles.GetStyle(style, border);
        }
    }
}
