namespace MiteRio.License.WebServiceStubs {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "executeLicenseAction", WrapperNamespace = "http://webservice.licenseserver.cyterix.de/", IsWrapped = true)]
    public class executeLicenseActionRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public executeRequest parameter;

        public executeLicenseActionRequest() {
        }

        public executeLicenseActionRequest(executeRequest parameter) {
            this.parameter = parameter;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "executeLicenseActionResponse", WrapperNamespace = "http://webservice.licenseserver.cyterix.de/", IsWrapped = true)]
    public class executeLicenseActionResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public executeResponse @return;

        public executeLicenseActionResponse() {
        }

        public executeLicenseActionResponse(executeResponse @return) {
            this.@return = @return;
        }
    }

    // Repeat of the ExecuteLicenseAction contract in Reference.cs, which is the one built (full
    // action URIs, XmlSerializerFormat like its sister contracts); this variant's fault type
    // executeLicenseException exists nowhere.
#if EXECUTE_LICENSE_ACTION_FAULT_VARIANT
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/", ConfigurationName = "ExecuteLicenseAction")]
    public interface ExecuteLicenseAction {

        [System.ServiceModel.OperationContractAttribute(Action = "executeLicenseAction", ReplyAction = "*")]
        [System.ServiceModel.FaultContractAttribute(typeof(executeLicenseException), Action = "http://webservice.licenseserver.cyterix.de/ExecuteLicenseAction/executeLicenseExcep" +
            "tion", Name = "executeLicenseException")]
        executeLicenseActionResponse executeLicenseAction(executeLicenseActionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "executeLicenseAction", ReplyAction = "*")]
        [System.ServiceModel.FaultContractAttribute(typeof(executeLicenseException), Action = "http://webservice.licenseserver.cyterix.de/ExecuteLicenseAction/executeLicenseExcep" +
            "tion", Name = "executeLicenseException")]
        System.Threading.Tasks.Task<executeLicenseActionResponse> executeLicenseActionAsync(executeLicenseActionRequest request);
    }
#endif

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ExecuteLicenseActionClient : System.ServiceModel.ClientBase<ExecuteLicenseAction>, ExecuteLicenseAction {
        
        public ExecuteLicenseActionClient() {
        }
        
        public ExecuteLicenseActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ExecuteLicenseActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExecuteLicenseActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExecuteLicenseActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::MiteRio.License.WebServiceStubs.executeLicenseActionResponse global::MiteRio.License.WebServiceStubs.ExecuteLicenseAction.executeLicenseAction(global::MiteRio.License.WebServiceStubs.executeLicenseActionRequest request) {
            return base.Channel.executeLicenseAction(request);
        }
        
        public executeResponse executeLicenseAction(executeRequest parameter) {
            global::MiteRio.License.WebServiceStubs.executeLicenseActionRequest inValue = new global::MiteRio.License.WebServiceStubs.executeLicenseActionRequest();
            inValue.parameter = parameter;
            executeLicenseActionResponse retVal = ((ExecuteLicenseAction)(this)).executeLicenseAction(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::MiteRio.License.WebServiceStubs.executeLicenseActionResponse> global::MiteRio.License.WebServiceStubs.ExecuteLicenseAction.executeLicenseActionAsync(global::MiteRio.License.WebServiceStubs.executeLicenseActionRequest request) {
            return base.Channel.executeLicenseActionAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::MiteRio.License.WebServiceStubs.executeLicenseActionResponse> executeLicenseActionAsync(executeRequest parameter) {
            global::MiteRio.License.WebServiceStubs.executeLicenseActionRequest inValue = new global::MiteRio.License.WebServiceStubs.executeLicenseActionRequest();
            inValue.parameter = parameter;
            return ((ExecuteLicenseAction)(this)).executeLicenseActionAsync(inValue);
        }
    }
}
