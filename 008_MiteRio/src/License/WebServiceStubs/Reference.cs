namespace MiteRio.License.WebServiceStubs {
    using System.ServiceModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://webservice.licenseserver.cyterix.de/", ConfigurationName="GetLicenseModules")]
    public interface GetLicenseModules {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservice.licenseserver.cyterix.de/GetLicenseModules/getLicenseModulesRe" +
            "quest", ReplyAction="http://webservice.licenseserver.cyterix.de/GetLicenseModules/getLicenseModulesRe" +
            "sponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getLicenseModulesResponse getLicenseModules(getLicenseModulesRequest request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://webservice.licenseserver.cyterix.de/", ConfigurationName="GetActivationStates")]
    public interface GetActivationStates {
        [System.ServiceModel.OperationContractAttribute(Action="http://webservice.licenseserver.cyterix.de/GetActivationStates/getActivationSta" +
            "tesRequest", ReplyAction="http://webservice.licenseserver.cyterix.de/GetActivationStates/getActivationSta" +
            "tesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getActivationStatesResponse getActivationStates(getActivationStatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservice.licenseserver.cyterix.de/GetActivationStates/getActivationSta" +
            "tesRequest", ReplyAction="http://webservice.licenseserver.cyterix.de/GetActivationStates/getActivationSta" +
            "tesResponse")]
        System.Threading.Tasks.Task<getActivationStatesResponse> getActivationStatesAsync(getActivationStatesRequest request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://webservice.licenseserver.cyterix.de/", ConfigurationName="ExecuteLicenseAction")]
    public interface ExecuteLicenseAction {
        [System.ServiceModel.OperationContractAttribute(Action="http://webservice.licenseserver.cyterix.de/ExecuteLicenseAction/executeLicense" +
            "ActionRequest", ReplyAction="http://webservice.licenseserver.cyterix.de/ExecuteLicenseAction/executeLicense" +
            "ActionResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        executeLicenseActionResponse executeLicenseAction(executeLicenseActionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservice.licenseserver.cyterix.de/ExecuteLicenseAction/executeLicense" +
            "ActionRequest", ReplyAction="http://webservice.licenseserver.cyterix.de/ExecuteLicenseAction/executeLicense" +
            "ActionResponse")]
        System.Threading.Tasks.Task<executeLicenseActionResponse> executeLicenseActionAsync(executeLicenseActionRequest request);
    }
}
