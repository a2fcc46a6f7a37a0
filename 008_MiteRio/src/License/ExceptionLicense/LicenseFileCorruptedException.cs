/*
 * Internal exception that Load throws when decrypting or parsing the license fails.
 */
using System;

namespace MiteRio.License.ExceptionLicense
{
    class LicenseFileCorruptedException : Exception
    {
        public LicenseFileCorruptedException() : base() { }
    }
}
