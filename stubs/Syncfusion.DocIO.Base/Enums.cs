// Stands in for the enumerations of Syncfusion.DocIO (FieldType, ProtectionType, BuiltinStyle, EntityType, HorizontalAlignment, BorderStyle, XHTMLValidationType).
namespace Syncfusion.DocIO
{
    public enum FieldType
    {
        FieldDocVariable,
        FieldPage,
        FieldPageNumber
    }

    public enum ProtectionType
    {
        NoProtection,
        AllowOnlyReading,
        AllowOnlyComments,
        AllowOnlyRevisions,
        AllowOnlyFormFields
    }
}

namespace Syncfusion.DocIO.DLS
{
    public enum BuiltinStyle
    {
        Normal,
        Heading1,
        /// <summary>
        /// DocIO's BuiltinStyle also has Heading2 and Heading4, left out here.
        /// </summary>
        Heading3,
        Heading5,
        Emphasis
    }

    public enum EntityType
    {
        Paragraph,
        TextRange,
        Field,
        TOC
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    public enum BorderStyle
    {
        None,
        Single,
        Double
    }

    public enum XHTMLValidationType
    {
        None,
        Transitional,
        Strict
    }
}
