// SOAP client proxy of the device's AgentWatchdogRemoteService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="AgentWatchdogRemoteSoapBinding", Namespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01")]
    public class AgentWatchdogRemoteService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public AgentWatchdogRemoteService(string hostname) {
            this.Url = "http://" + hostname + "/AgentWatchdogRemoteService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01/AgentWatchdogEnumerate", RequestNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AgentWatchdogEnumerate([System.Xml.Serialization.XmlElementAttribute("Agents")] out AmtWatchdogAgent[] Agents) {
            object[] results = this.Invoke("AgentWatchdogEnumerate", new object[0]);
            Agents = ((AmtWatchdogAgent[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01/AgentWatchdogAdd", RequestNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AgentWatchdogAdd(AmtWatchdogAgent Agent) {
            object[] results = this.Invoke("AgentWatchdogAdd", new object[] {
                        Agent});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01/AgentWatchdogDelete", RequestNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AgentWatchdogDelete([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] AgentID) {
            object[] results = this.Invoke("AgentWatchdogDelete", new object[] {
                        AgentID});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01/AgentWatchdogGetActions", RequestNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AgentWatchdogGetActions([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] AgentID, [System.Xml.Serialization.XmlElementAttribute("Actions")] out AmtWatchdogAction[] Actions) {
            object[] results = this.Invoke("AgentWatchdogGetActions", new object[] {
                        AgentID});
            Actions = ((AmtWatchdogAction[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01/AgentWatchdogSetActions", RequestNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/AgentWatchdogRemote/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AgentWatchdogSetActions([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] AgentID, [System.Xml.Serialization.XmlElementAttribute("Actions")] AmtWatchdogAction[] Actions) {
            object[] results = this.Invoke("AgentWatchdogSetActions", new object[] {
                        AgentID,
                        Actions});
            return ((uint)(results[0]));
        }
    }
}
