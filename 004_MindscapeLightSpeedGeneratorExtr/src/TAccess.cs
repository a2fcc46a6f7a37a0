namespace Mindscape.LightSpeed.Generator.Extraction {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/ado/2006/04/codegeneration")]
    public enum TAccess {
        
        Public,
        
        Internal,
        
        Protected,
        
        Private,
    }
}
