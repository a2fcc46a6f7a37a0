namespace GarlaLio
{
    sealed partial class WpSingleton
    {
        /// <summary>Whether a print run is going on (the audit opinion page then shows no warning); nothing sets it.</summary>
        public bool IsPrinting { get; set; }
    }
}
