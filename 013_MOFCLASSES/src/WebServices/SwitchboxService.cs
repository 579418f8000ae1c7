// SOAP client proxy of the switchbox's SwitchboxService (the relay's computer list), in the wsdl-generated style of WebReference.cs:
// the synchronous methods that the stack calls, each going through the logging and retrying Invoke.
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using WOX_STRUCTS;

namespace ManageabilityStack {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SwitchboxSoapBinding", Namespace="http://schemas.intel.com/platform/client/Switchbox/2006/01")]
    public class SwitchboxService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        protected new object[] Invoke(string methodName, object[] parameters) {
            bool succeeded = false;
            object[] ret = null;
            AmtDebugForm.LogWebCall(this.Url, methodName, parameters, ret);
            try {
                ret = base.Invoke(methodName, parameters);
                succeeded = true;
            }
            catch (System.Net.WebException) {
                // Send a warning, will retry after this.
                AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallWarning, methodName);
            }
            if (succeeded == false) {
                try {
                    ret = base.Invoke(methodName, parameters);
                    succeeded = true;
                }
                catch (System.Net.WebException e) {
                    AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, methodName);
                    AmtDebugForm.LogException(this, e);
                }
            }
            // Not much we can do if is still fails.
            if (succeeded == false) {
                ret = base.Invoke(methodName, parameters);
            }
            AmtDebugForm.LogWebCall(this.Url, methodName, parameters, ret);
            return ret;
        }

        /// <remarks/>
        public SwitchboxService(string hostname) {
            this.Url = "http://" + hostname + "/SwitchboxService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Switchbox/2006/01/GetSwitchboxVersion", RequestNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetSwitchboxVersion(out string Version) {
            object[] results = this.Invoke("GetSwitchboxVersion", new object[0]);
            Version = ((string)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Switchbox/2006/01/EnumerateComputers", RequestNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateComputers([System.Xml.Serialization.XmlElementAttribute("Computers")] out SwitchboxComputerType[] Computers) {
            object[] results = this.Invoke("EnumerateComputers", new object[0]);
            Computers = ((SwitchboxComputerType[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Switchbox/2006/01/AddComputer", RequestNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddComputer(string Hostname, ushort Port, string Username, string Password, string Description, out string Key) {
            object[] results = this.Invoke("AddComputer", new object[] {
                        Hostname,
                        Port,
                        Username,
                        Password,
                        Description});
            Key = ((string)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Switchbox/2006/01/RemoveComputer", RequestNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveComputer(string Key) {
            object[] results = this.Invoke("RemoveComputer", new object[] {
                        Key});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Switchbox/2006/01/SetComputerCredentials", RequestNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetComputerCredentials(string Key, string Username, string Password) {
            object[] results = this.Invoke("SetComputerCredentials", new object[] {
                        Key,
                        Username,
                        Password});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Switchbox/2006/01/LaunchRemoteManagement", RequestNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/Switchbox/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint LaunchRemoteManagement(string Key, string Host, ushort Port, string Username, string Password, string HostIdentity) {
            object[] results = this.Invoke("LaunchRemoteManagement", new object[] {
                        Key,
                        Host,
                        Port,
                        Username,
                        Password,
                        HostIdentity});
            return ((uint)(results[0]));
        }
    }
}
