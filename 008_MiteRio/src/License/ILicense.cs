/*
 * Contract for storing license data: lock, load, write, unlock; LicenseSource lists only File.
 */
using MiteRio.License.Constant;

namespace MiteRio.License
{
    public interface ILicense
    {
        bool IsLocked();
        LicenseStatus Lock();
        void UnLock();
        LicenseData Load();
        bool Write(LicenseData licenseData);
    }

    public enum LicenseSource
    {
        File = 0
    }
}
