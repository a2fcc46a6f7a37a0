
namespace GarlaLio.Documents
{
    /// <summary>
    /// Enumeration für die Seitenausrichtung
    /// </summary>
    public enum Seitenausrichtung {saHochformat, saQuerformat, saStandard};
}
