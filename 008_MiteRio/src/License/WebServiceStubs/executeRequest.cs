using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema; 
using System.ServiceModel;
using System.ServiceModel.Description;

namespace MiteRio.License.WebServiceStubs {
    [GeneratedCodeAttribute("svcutil", "4.7.3081.0")]
    [Serializable]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/")]
    public class executeRequest {

        private string b64LiceseDataField;

        private nameValuePair[] keyValuePairsField;

        private int licenseVersionField;

        private string serialKeyField;

        private string projectKeyField;

        private int statusField;

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string b64LiceseData {
            get {
                return this.b64LiceseDataField;
            }
            set {
                this.b64LiceseDataField = value;
            }
        }

        [XmlElementAttribute("keyValuePairs", Form=XmlSchemaForm.Unqualified, IsNullable=true, Order=1)]
        public nameValuePair[] keyValuePairs {
            get {
                return this.keyValuePairsField;
            }
            set {
                this.keyValuePairsField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, Order=2)]
        public int licenseVersion {
            get {
                return this.licenseVersionField;
            }
            set {
                this.licenseVersionField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, Order=3)]
        public string serialKey {
            get {
                return this.serialKeyField;
            }
            set {
                this.serialKeyField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, Order=4)]
        public string projectKey {
            get {
                return this.projectKeyField;
            }
            set {
                this.projectKeyField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, Order=5)]
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }

    [GeneratedCodeAttribute("svcutil", "4.7.3081.0")]
    [Serializable]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://webservice.licenseserver.cyterix.de/")]
    public class executeResponse {

        private string b64LicenseDataField;

        private nameValuePair[] keyValuePairsField;

        private int statusCodeField;

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, Order=0)]
        public string b64LicenseData {
            get {
                return this.b64LicenseDataField;
            }
            set {
                this.b64LicenseDataField = value;
            }
        }

        [XmlElementAttribute("keyValuePairs", Form=XmlSchemaForm.Unqualified, IsNullable=true, Order=1)]
        public nameValuePair[] keyValuePairs {
            get {
                return this.keyValuePairsField;
            }
            set {
                this.keyValuePairsField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified, Order=2)]
        public int statusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
    }
}
