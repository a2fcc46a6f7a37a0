namespace MiteRio.License.WebServiceStubs {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetActivationStatesClient : System.ServiceModel.ClientBase<global::MiteRio.License.WebServiceStubs.GetActivationStates>, global::MiteRio.License.WebServiceStubs.GetActivationStates {
        public GetActivationStatesClient() {
        }

        public GetActivationStatesClient(string endpointConfigurationName) : base(endpointConfigurationName) {
        }

        public GetActivationStatesClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }

        public GetActivationStatesClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }

        public GetActivationStatesClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::MiteRio.License.WebServiceStubs.getActivationStatesResponse global::MiteRio.License.WebServiceStubs.GetActivationStates.getActivationStates(global::MiteRio.License.WebServiceStubs.getActivationStatesRequest request) {
            return base.Channel.getActivationStates(request);
        }
        
        public global::MiteRio.License.WebServiceStubs.executeResponse getActivationStates(global::MiteRio.License.WebServiceStubs.executeRequest parameter) {
            global::MiteRio.License.WebServiceStubs.getActivationStatesRequest inValue = new global::MiteRio.License.WebServiceStubs.getActivationStatesRequest();
            inValue.parameter = parameter;
            global::MiteRio.License.WebServiceStubs.getActivationStatesResponse retVal = ((global::MiteRio.License.WebServiceStubs.GetActivationStates)(this)).getActivationStates(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::MiteRio.License.WebServiceStubs.getActivationStatesResponse> global::MiteRio.License.WebServiceStubs.GetActivationStates.getActivationStatesAsync(global::MiteRio.License.WebServiceStubs.getActivationStatesRequest request) {
            return base.Channel.getActivationStatesAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::MiteRio.License.WebServiceStubs.getActivationStatesResponse> getActivationStatesAsync(global::MiteRio.License.WebServiceStubs.executeRequest parameter) {
            global::MiteRio.License.WebServiceStubs.getActivationStatesRequest inValue = new global::MiteRio.License.WebServiceStubs.getActivationStatesRequest();
            inValue.parameter = parameter;
            return ((global::MiteRio.License.WebServiceStubs.GetActivationStates)(this)).getActivationStatesAsync(inValue);
        }
    }
}
