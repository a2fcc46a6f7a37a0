/*
 * Bit flags for field settings: None is 0 and Identity is 1, so values combine with bitwise OR.
 */
using System;

namespace Mindscape.LightSpeed.Migrations
{
    [Flags]
    public enum FieldOptions
    {
        None = 0,
        Identity = 1
    }
}
