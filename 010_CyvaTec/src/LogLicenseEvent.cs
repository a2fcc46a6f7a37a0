using System;

namespace CyvaTec
{
    /// <summary>
    /// Kind of a message raised through <see cref="LicenseCheck.LogLicense"/>.
    /// </summary>
    public enum LogLicenseEventType
    {
        Error,
        Warning,
        Info,
        Trace
    }

    /// <summary>
    /// Handler for <see cref="LicenseCheck.LogLicense"/>; the exception is null unless one prompted the message.
    /// </summary>
    public delegate void LogLicenseEvent(string message, LogLicenseEventType type, Exception exception);
}
