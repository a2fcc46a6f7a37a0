/*
 * Lists entity tracking states, where Added, Unchanged and Removed reuse existing values.
 */
namespace GarlaLio.DataAccess.DataModels.Utils
{
    public enum EntityState
    {
        Default = 0,
        New = 1,
        Modified = 2,
        Deleted = 3,
        Detached = 4,
        Added = New,
        Unchanged = Default,
        Removed = Deleted
    }
}
