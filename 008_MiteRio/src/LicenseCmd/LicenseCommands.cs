/*
 * Names five license commands, valued 0 to 4 in declared order.
 */
namespace MiteRio.LicenseCmd
{
    public enum LicenseCommands
    {
        Activate = 0,
        Deactivate,
        Check,
        GetModules,
        GetActivationStates
    }
}
