/*
 * Built-in model data types: integer and floating numbers, text, Guid, Boolean, date and time
 * values, Blob, two array kinds and Object.
 */
using System;

namespace Mindscape.LightSpeed.Generator.Model
{
    public enum StandardModelDataType
    {
        Byte,
        Int16,
        Int32,
        Int64,
        SByte,
        UInt16,
        UInt32,
        UInt64,
        Single,
        Double,
        Decimal,
        String,
        Guid,
        Boolean,
        Char,
        DateTime,
        Blob,
        StringArray,
        Int32Array,
        Object,
        TimeSpan,
        Time
    }
}
