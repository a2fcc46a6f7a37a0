/*
 * Enum of three values; since none are set explicitly, CheckOut is 0 and the default.
 */
namespace GarlaLio
{
    public enum TransferDirection { CheckOut, CheckIn, Undefined }
}
