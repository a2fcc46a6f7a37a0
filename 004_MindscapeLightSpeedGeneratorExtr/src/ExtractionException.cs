using System;
using Mindscape.LightSpeed.Generator.Model;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// Raised when reading from or updating a database gives an unexpected result.
    /// </summary>
    [Serializable]
    public class ExtractionException : GenerationException
    {
        public ExtractionException(string message)
            : base(message)
        {
        }
    }
}
