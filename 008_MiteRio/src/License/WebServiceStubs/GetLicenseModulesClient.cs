namespace MiteRio.License.WebServiceStubs {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;

    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class GetLicenseModulesClient : ClientBase<GetLicenseModules>, GetLicenseModules {
        public GetLicenseModulesClient() {
        }

        public GetLicenseModulesClient(string endpointConfigurationName) : 
        base(endpointConfigurationName) {
        }

        public GetLicenseModulesClient(string endpointConfigurationName, string remoteAddress) : 
        base(endpointConfigurationName, remoteAddress) {
        }

        public GetLicenseModulesClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
        base(endpointConfigurationName, remoteAddress) {
        }

        public GetLicenseModulesClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
        base(binding, remoteAddress) {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        getLicenseModulesResponse GetLicenseModules.getLicenseModules(getLicenseModulesRequest request) {
            return base.Channel.getLicenseModules(request);
        }
        
        public executeResponse getLicenseModules(executeRequest parameter) {
            getLicenseModulesRequest inValue = new getLicenseModulesRequest();
            inValue.parameter = parameter;
            getLicenseModulesResponse retVal = ((GetLicenseModules)(this)).getLicenseModules(inValue);
            return retVal.@return;
        }
    }
}
