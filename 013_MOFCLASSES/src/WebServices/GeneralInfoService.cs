// SOAP client proxy of the device's GeneralInfoService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="GeneralInfoSoapBinding", Namespace="http://schemas.intel.com/platform/client/GeneralInfo/2004/01")]
    public class GeneralInfoService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public GeneralInfoService(string hostname) {
            this.Url = "http://" + hostname + "/GeneralInfoService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/GeneralInfo/2004/01/GetCoreVersion", RequestNamespace="http://schemas.intel.com/platform/client/GeneralInfo/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/GeneralInfo/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetCoreVersion(out string Version) {
            object[] results = this.Invoke("GetCoreVersion", new object[0]);
            Version = ((string)(results[1]));
            return ((uint)(results[0]));
        }
    }
}
