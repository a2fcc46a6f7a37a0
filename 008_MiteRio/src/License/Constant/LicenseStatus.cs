namespace MiteRio.License.Constant
{
    /// <remarks>
    /// Do not change status number because they are API contract for web-service.
    /// </remarks>
    public enum LicenseStatus
    {
        /// <summary>
        /// Pending shares value 0, so ToString on 0 may give either name; compare values, not
        /// names.
        /// </summary>
        LicenseStatus_NotChecked = 0,

        /// <summary>
        /// Not checked yet: the default a status holds before the first check (the same value as
        /// LicenseStatus_NotChecked).
        /// </summary>
        Pending = LicenseStatus_NotChecked,

        LicenseStatus_Ok = 1,

        LicenseStatus_Expired = 2,

        /// <summary>
        /// Codes are grouped by hundreds; keep new codes inside their block, since these numbers
        /// travel to the web service.
        /// </summary>
        LicenseStatus_NeedSerial = 100,

        LicenseStatus_NeedOnlineCheck = 101,

        LicenseStatus_NeedActivationItems = 102,

        LicenseStatus_LicenseFileDoesntExist = 300,

        LicenseStatus_LicenseFileCorrupted = 301,

        LicenseStatus_LicenseFileCannotLock = 302,

        LicenseStatus_LicenseFileCannotWrite = 303,
               
        LicenseStatus_ErrorConnection = 400,

        LicenseStatus_ErrorServer = 401,

        LicenseStatus_ErrorInternal = 402,

        LicenseStatus_VirtualMachine = 500,

        LicenseStatus_DateInvalid = 501,

        LicenseStatus_InvalidToken = 600,

        LicenseStatus_Invalidated_RepeatedActivations = 601,

        LicenseStatus_InvalidHardware = 602,

        LicenseStatus_InvalidSerial = 603,

        LicenseStatus_InvalidLicenseSignature = 604,

        LicenseStatus_InvalidFileLocation = 605,

        LicenseStatus_InvalidProject = 606
    }
}
