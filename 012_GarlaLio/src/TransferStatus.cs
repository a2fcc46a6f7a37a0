/*
 * Enum of five values; Undefined comes first, so it is 0 and the default.
 */
namespace GarlaLio
{
    public enum TransferStatus { Undefined, Success, Failed, Warning, Information}
}
