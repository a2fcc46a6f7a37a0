namespace CyvaTec.Entities
{
    /// <summary>
    /// A module the license server lists for a serial key
    /// </summary>
    public class LicenseModule
    {
        public string Name { get; set; }
        public bool Active { get; set; }
        public bool Internal { get; set; }
    }
}
