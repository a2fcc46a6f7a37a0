/*
 * Flags enum whose only member, Word, is zero, the type's default value.
 */
using System;

namespace GarlaLio.Extensions.Open_XML_SDK.Helpers
{
    [Flags]
    public enum OpenXmlSdkType
    {
        Word = 0
    }
}
