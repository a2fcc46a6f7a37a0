namespace GarlaLio.Models
{
    public partial class WpSoftDatabase
    {
        /// <summary>
        /// The report value a page works on (set by the inherent risk page); nothing reads it.
        /// </summary>
        public string Status { get; set; }
    }
}
