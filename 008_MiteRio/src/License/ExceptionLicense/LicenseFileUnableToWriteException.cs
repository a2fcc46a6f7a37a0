/*
 * Internal exception that Write throws when writing the license file fails.
 */
using System;

namespace MiteRio.License.ExceptionLicense
{
    class LicenseFileUnableToWriteException: Exception
    {
        public LicenseFileUnableToWriteException() : base() { }
    }
}
