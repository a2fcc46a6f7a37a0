/*
 * Two shareholder kinds numbered 1 and 2; the default zero matches neither.
 */
namespace GarlaLio.Models.Entities
{
    public enum ShareHolderTypes
    {
        Komplementaer = 1,
        Kommanditist = 2
    }
}
