namespace Mindscape.LightSpeed.Generator.Extraction {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/ado/2006/04/edm/ssdl")]
    public enum TMultiplicity {
        
        [System.Xml.Serialization.XmlEnumAttribute("0..1")]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("*")]
        Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/ado/2006/04/edm/ssdl")]
    public enum TAction {
        
        Cascade,
        
        Restrict,
        
        None,
    }
}
