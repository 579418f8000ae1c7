// SOAP client proxy of the device's StorageService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="StorageSoapBinding", Namespace="http://schemas.intel.com/platform/client/Storage/2004/01")]
    public class StorageService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public StorageService(string hostname) {
            this.Url = "http://" + hostname + "/StorageService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Storage/2004/01/RegisterApplication", RequestNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RegisterApplication(string EnterpriseName, string VendorName, string ApplicationName, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] UUID, out uint SessionHandle) {
            object[] results = this.Invoke("RegisterApplication", new object[] {
                        EnterpriseName,
                        VendorName,
                        ApplicationName,
                        UUID});
            SessionHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Storage/2004/01/UnregisterApplication", RequestNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UnregisterApplication(uint SessionHandle) {
            object[] results = this.Invoke("UnregisterApplication", new object[] {
                        SessionHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Storage/2004/01/GetRegisteredApplications", RequestNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetRegisteredApplications(uint SessionHandle, [System.Xml.Serialization.XmlElementAttribute("ApplicationHandles")] out uint[] ApplicationHandles, [System.Xml.Serialization.XmlElementAttribute("ApplicationNames")] out string[] ApplicationNames, [System.Xml.Serialization.XmlElementAttribute("VendorNames")] out string[] VendorNames, [System.Xml.Serialization.XmlElementAttribute("EnterpriseNames")] out string[] EnterpriseNames) {
            object[] results = this.Invoke("GetRegisteredApplications", new object[] {
                        SessionHandle});
            ApplicationHandles = ((uint[])(results[1]));
            ApplicationNames = ((string[])(results[2]));
            VendorNames = ((string[])(results[3]));
            EnterpriseNames = ((string[])(results[4]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Storage/2004/01/EnumerateAllocatedBlocks", RequestNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateAllocatedBlocks(uint SessionHandle, uint ApplicationHandle, [System.Xml.Serialization.XmlElementAttribute("BlockHandles")] out uint[] BlockHandles, [System.Xml.Serialization.XmlElementAttribute("BlockNames")] out string[] BlockNames, [System.Xml.Serialization.XmlElementAttribute("BlockSizes")] out uint[] BlockSizes) {
            object[] results = this.Invoke("EnumerateAllocatedBlocks", new object[] {
                        SessionHandle,
                        ApplicationHandle});
            BlockHandles = ((uint[])(results[1]));
            BlockNames = ((string[])(results[2]));
            BlockSizes = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Storage/2004/01/AllocateBlock", RequestNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/Storage/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AllocateBlock(uint SessionHandle, string BlockName, uint BlockSize, out uint BlockHandle) {
            object[] results = this.Invoke("AllocateBlock", new object[] {
                        SessionHandle,
                        BlockName,
                        BlockSize});
            BlockHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }
    }
}
