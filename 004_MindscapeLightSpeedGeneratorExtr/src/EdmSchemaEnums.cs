using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.microsoft.com/ado/2006/04/edm/providermanifest")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public enum TParameterDirection
    {
        In = 0,
        Out = 1,
        InOut = 2,
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace = "http://schemas.microsoft.com/ado/2006/04/edm/ssdl")]
    public enum TParameterMode
    {
        In = 0,
        Out = 1,
        InOut = 2,
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(TypeName = "TParameterMode", Namespace = "http://schemas.microsoft.com/ado/2006/04/edm")]
    public enum TParameterMode1
    {
        In = 0,
        Out = 1,
        InOut = 2,
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.microsoft.com/ado/2006/04/edm/ssdl")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public enum TParameterTypeSemantics
    {
        ExactMatchOnly = 0,
        AllowImplicitPromotion = 1,
        AllowImplicitConversion = 2,
    }

    [Serializable]
    [XmlType(TypeName = "TParameterTypeSemantics", Namespace = "http://schemas.microsoft.com/ado/2006/04/edm/providermanifest")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public enum TParameterTypeSemantics1
    {
        ExactMatchOnly = 0,
        AllowImplicitPromotion = 1,
        AllowImplicitConversion = 2,
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace = "http://schemas.microsoft.com/ado/2006/04/edm/providermanifest")]
    public enum TPrimitiveTypeKind
    {
        Binary = 0,
        Boolean = 1,
        Byte = 2,
        Decimal = 3,
        DateTime = 4,
        Time = 5,
        DateTimeOffset = 6,
        Double = 7,
        Guid = 8,
        Single = 9,
        SByte = 10,
        Int16 = 11,
        Int32 = 12,
        Int64 = 13,
        String = 14,
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.microsoft.com/ado/2006/04/codegeneration")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public enum TPublicOrInternalAccess
    {
        Public = 0,
        Internal = 1,
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.microsoft.com/ado/2007/12/edm/EntityStoreSchemaGenerator")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public enum TSourceType
    {
        Tables = 0,
        Views = 1,
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace = "urn:schemas-microsoft-com:windows:storage:mapping:CS")]
    public enum TSpace
    {
        [XmlEnum("C-S")]
        CS = 0,
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace = "http://schemas.microsoft.com/ado/2006/04/edm/ssdl")]
    public enum TStoreGeneratedPattern
    {
        None = 0,
        Identity = 1,
        Computed = 2,
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace = "urn:schemas-microsoft-com:windows:storage:mapping:CS")]
    public enum TVersion
    {
        Original = 0,
        Current = 1,
    }
}
