/*
 * Lists the five size classes, valued 0 to 4 in declaration order.
 */
namespace GarlaLio.Documents
{
    public enum GroessenKlasse
    {
        Untergrenze, Kleinst, Klein, Mittelgross, Gross
    }
}
