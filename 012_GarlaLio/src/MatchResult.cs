/*
 * Enum of four values; since none are set explicitly, Older is 0 and the default.
 */
namespace GarlaLio
{
    public enum MatchResult { Older, Equal, Newer, Undefined }
}
