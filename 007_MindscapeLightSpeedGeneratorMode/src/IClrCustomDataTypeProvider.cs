/*
 * Resolves a model data type to a CLR custom type per database provider, under a fixed COM Guid.
 */
using System;
using System.Runtime.InteropServices;
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Generator.Model
{
    [Guid("DD48054B-2902-4d1c-B85F-D287C5443114")]
    public interface IClrCustomDataTypeProvider
    {
        ClrCustomDataType GetClrCustomDataType(ProviderType provider, ModelDataType dataType);
    }
}
