// SOAP client proxy of the device's EndpointAccessControlAdminService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="EndpointAccessControlAdminSoapBinding", Namespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01")]
    public class EndpointAccessControlAdminService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public EndpointAccessControlAdminService(string hostname) {
            this.Url = "http://" + hostname + "/EndpointAccessControlAdminService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01/EnableEAC", RequestNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnableEAC(bool EacEnabled) {
            object[] results = this.Invoke("EnableEAC", new object[] {
                        EacEnabled});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01/GetEACStatus", RequestNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetEACStatus(out bool EacEnabled) {
            object[] results = this.Invoke("GetEACStatus", new object[0]);
            EacEnabled = ((bool)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01/GetPostureSigner", RequestNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetPostureSigner(out uint CertHandle, out bool CertHandleSpecified) {
            object[] results = this.Invoke("GetPostureSigner", new object[0]);
            CertHandle = ((uint)(results[1]));
            CertHandleSpecified = ((bool)(results[2]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01/SetPostureSigner", RequestNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetPostureSigner(uint CertHandle, [System.Xml.Serialization.XmlIgnoreAttribute()] bool CertHandleSpecified) {
            object[] results = this.Invoke("SetPostureSigner", new object[] {
                        CertHandle,
                        CertHandleSpecified});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01/UpdatePostureState", RequestNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UpdatePostureState(PostureUpdateType UpdateType) {
            object[] results = this.Invoke("UpdatePostureState", new object[] {
                        UpdateType});
            return ((uint)(results[0]));
        }
    }
}
