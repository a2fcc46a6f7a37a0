/*
 * Bit flags, so Identity and ImportAsLoadOnly combine; None is zero.
 */
using System;
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Generator.Model
{
    [Flags]
    public enum FieldOptions
    {
        None = 0x0,
        Identity = 0x01,
        ImportAsLoadOnly = 0x02
    }
}
