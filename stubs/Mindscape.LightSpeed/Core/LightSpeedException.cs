// Stand-in for Mindscape.LightSpeed.LightSpeedException (LightSpeed core, not served by any registry).
using System;

namespace Mindscape.LightSpeed
{
    /// <summary>
    /// Raised when an entity or its metadata is used in a way the ORM does not allow.
    /// </summary>
    [Serializable]
    public class LightSpeedException : Exception
    {
        public LightSpeedException(string message)
            : base(message)
        {
        }
    }
}
