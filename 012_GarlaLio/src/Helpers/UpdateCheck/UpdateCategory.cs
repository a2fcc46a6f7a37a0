/*
 * Two update categories, regular or important, used when checking for updates.
 */
namespace GarlaLio.Helpers.UpdateCheck
{
    internal enum UpdateCategory
    {
        Regular,
        Important
    }
}
