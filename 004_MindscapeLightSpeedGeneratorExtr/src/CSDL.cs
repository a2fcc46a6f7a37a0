namespace Mindscape.LightSpeed.Generator.Extraction {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TMultiplicity", Namespace="http://schemas.microsoft.com/ado/2006/04/edm")]
    public enum TMultiplicity1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("0..1")]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("*")]
        Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TAction", Namespace="http://schemas.microsoft.com/ado/2006/04/edm")]
    public enum TAction1 {
        
        Cascade,
        
        None,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/ado/2006/04/edm")]
    public enum TConcurrencyMode {
        
        None,
        
        Fixed,
    }
}
