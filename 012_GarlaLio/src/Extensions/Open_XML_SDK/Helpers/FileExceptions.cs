using System;

namespace GarlaLio.Extensions.Open_XML_SDK.Helpers
{
    /// <summary>
    /// A document file could not be written; the cause is the inner exception.
    /// </summary>
    public class WriteFileException : Exception
    {
        public WriteFileException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A document file could not be read; the cause is the inner exception.
    /// </summary>
    public class ReadFileException : Exception
    {
        public ReadFileException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
