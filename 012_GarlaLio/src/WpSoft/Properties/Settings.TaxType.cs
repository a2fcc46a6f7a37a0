namespace WpSoft.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>Tax type of the size-class page (GroessenKlassePage); no setting stores it, so it stays unset.</summary>
        public bool? TaxTypeID { get; set; }
    }
}
