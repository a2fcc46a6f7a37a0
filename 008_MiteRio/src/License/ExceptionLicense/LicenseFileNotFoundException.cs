/*
 * Internal exception that Load throws when the license path is empty or the file is missing.
 */
using System;

namespace MiteRio.License.ExceptionLicense
{
    class LicenseFileNotFoundException: Exception
    {
        public LicenseFileNotFoundException() : base() { }
    }
}
