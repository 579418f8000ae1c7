// SOAP client proxy of the device's CircuitBreakerService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="CircuitBreakerSoapBinding", Namespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker")]
    public class CircuitBreakerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public CircuitBreakerService(string hostname) {
            this.Url = "http://" + hostname + "/CircuitBreakerService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbFilterEnumerate", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbFilterEnumerate([System.Xml.Serialization.XmlElementAttribute("Filters")] out CircuitBreakerFilterInfoType[] Filters) {
            object[] results = this.Invoke("CbFilterEnumerate", new object[0]);
            Filters = ((CircuitBreakerFilterInfoType[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbFilterCreate", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbFilterCreate(CircuitBreakerFilterType Filter, out uint FilterCreationHandle) {
            object[] results = this.Invoke("CbFilterCreate", new object[] {
                        Filter});
            FilterCreationHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbFilterRemove", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbFilterRemove(uint FilterCreationHandle) {
            object[] results = this.Invoke("CbFilterRemove", new object[] {
                        FilterCreationHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbPolicyEnumerate", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbPolicyEnumerate([System.Xml.Serialization.XmlElementAttribute("Policies")] out CircuitBreakerPolicyInfoType[] Policies) {
            object[] results = this.Invoke("CbPolicyEnumerate", new object[0]);
            Policies = ((CircuitBreakerPolicyInfoType[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbPolicyCreate", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbPolicyCreate(CircuitBreakerPolicyType Policy, out uint PolicyCreationHandle) {
            object[] results = this.Invoke("CbPolicyCreate", new object[] {
                        Policy});
            PolicyCreationHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbPolicyRemove", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbPolicyRemove(uint PolicyCreationHandle) {
            object[] results = this.Invoke("CbPolicyRemove", new object[] {
                        PolicyCreationHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbPolicyEnable", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbPolicyEnable([System.Xml.Serialization.XmlElementAttribute("ActivePolicies")] CircuitBreakerHardwarePolicyType[] ActivePolicies) {
            object[] results = this.Invoke("CbPolicyEnable", new object[] {
                        ActivePolicies});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbPolicyDisable", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbPolicyDisable() {
            object[] results = this.Invoke("CbPolicyDisable", new object[0]);
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbPolicyGetEnabled", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbPolicyGetEnabled([System.Xml.Serialization.XmlElementAttribute("HwPolicies")] out CircuitBreakerHardwarePolicyType[] HwPolicies) {
            object[] results = this.Invoke("CbPolicyGetEnabled", new object[0]);
            HwPolicies = ((CircuitBreakerHardwarePolicyType[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/2004/12/management/PC/CircuitBreaker/CbQueryCapabilities", RequestNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", ResponseNamespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CbQueryCapabilities([System.Xml.Serialization.XmlElementAttribute("Capabilities")] out CircuitBreakerCapabilitiesType[] Capabilities, out uint MatchedPolicies, out uint ActivePolicies) {
            object[] results = this.Invoke("CbQueryCapabilities", new object[0]);
            Capabilities = ((CircuitBreakerCapabilitiesType[])(results[1]));
            MatchedPolicies = ((uint)(results[2]));
            ActivePolicies = ((uint)(results[3]));
            return ((uint)(results[0]));
        }
    }
}
