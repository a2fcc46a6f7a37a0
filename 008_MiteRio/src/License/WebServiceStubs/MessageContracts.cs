namespace MiteRio.License.WebServiceStubs {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.3081.0")]
    [Serializable]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/")]
    public class nameValuePair {

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string name { get; set; }

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getLicenseModules", WrapperNamespace = "http://webservice.licenseserver.cyterix.de/", IsWrapped = true)]
    public class getLicenseModulesRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/", Order = 0)]
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public executeRequest parameter;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getLicenseModulesResponse", WrapperNamespace = "http://webservice.licenseserver.cyterix.de/", IsWrapped = true)]
    public class getLicenseModulesResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/", Order = 0)]
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public executeResponse @return;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getActivationStates", WrapperNamespace = "http://webservice.licenseserver.cyterix.de/", IsWrapped = true)]
    public class getActivationStatesRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/", Order = 0)]
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public executeRequest parameter;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "getActivationStatesResponse", WrapperNamespace = "http://webservice.licenseserver.cyterix.de/", IsWrapped = true)]
    public class getActivationStatesResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/", Order = 0)]
        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public executeResponse @return;
    }
}
