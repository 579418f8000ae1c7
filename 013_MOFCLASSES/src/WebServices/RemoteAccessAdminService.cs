// SOAP client proxy of the device's RemoteAccessAdminService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="RemoteAccessAdminSoapBinding", Namespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01")]
    public class RemoteAccessAdminService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public RemoteAccessAdminService(string hostname) {
            this.Url = "http://" + hostname + "/RemoteAccessAdminService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/AddMpServer", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddMpServer(MpsAddressType MpsAddress, ushort MpsPort, AuthType MpsAuthentication, out uint MpsHandle) {
            object[] results = this.Invoke("AddMpServer", new object[] {
                        MpsAddress,
                        MpsPort,
                        MpsAuthentication});
            MpsHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/AddRemoteAccessPolicy", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddRemoteAccessPolicy(uint Trigger, uint TunnelLifeTime, [System.Xml.Serialization.XmlElementAttribute("MpsHandles")] uint[] MpsHandles, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ExtendedData, out uint PolicyHandle) {
            object[] results = this.Invoke("AddRemoteAccessPolicy", new object[] {
                        Trigger,
                        TunnelLifeTime,
                        MpsHandles,
                        ExtendedData});
            PolicyHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/CloseRemoteAccessConnection", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CloseRemoteAccessConnection() {
            object[] results = this.Invoke("CloseRemoteAccessConnection", new object[0]);
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/EnableUserInitiatedInterface", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnableUserInitiatedInterface(uint InterfaceType, bool Enabled) {
            object[] results = this.Invoke("EnableUserInitiatedInterface", new object[] {
                        InterfaceType,
                        Enabled});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/EnumerateMpServers", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateMpServers([System.Xml.Serialization.XmlElementAttribute("MpsHandles")] out uint[] MpsHandles) {
            object[] results = this.Invoke("EnumerateMpServers", new object[0]);
            MpsHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/EnumerateRemoteAccessPolicies", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateRemoteAccessPolicies([System.Xml.Serialization.XmlElementAttribute("PolicyHandles")] out uint[] PolicyHandles) {
            object[] results = this.Invoke("EnumerateRemoteAccessPolicies", new object[0]);
            PolicyHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/GetMpServer", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetMpServer(uint MpsHandle, out MpsAddressType MpsAddress, out ushort MpsPort, out AuthType MpsAuthentication) {
            object[] results = this.Invoke("GetMpServer", new object[] {
                        MpsHandle});
            MpsAddress = ((MpsAddressType)(results[1]));
            MpsPort = ((ushort)(results[2]));
            MpsAuthentication = ((AuthType)(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/GetRemoteAccessPolicy", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetRemoteAccessPolicy(uint PolicyHandle, out uint Trigger, out uint TunnelLifeTime, [System.Xml.Serialization.XmlElementAttribute("MpsHandles")] out uint[] MpsHandles, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] ExtendedData) {
            object[] results = this.Invoke("GetRemoteAccessPolicy", new object[] {
                        PolicyHandle});
            Trigger = ((uint)(results[1]));
            TunnelLifeTime = ((uint)(results[2]));
            MpsHandles = ((uint[])(results[3]));
            ExtendedData = ((byte[])(results[4]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/GetUserInitiatedInterfaceConfiguration", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetUserInitiatedInterfaceConfiguration(uint InterfaceType, out bool Enabled) {
            object[] results = this.Invoke("GetUserInitiatedInterfaceConfiguration", new object[] {
                        InterfaceType});
            Enabled = ((bool)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/RemoveMpServer", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveMpServer(uint MpsHandle) {
            object[] results = this.Invoke("RemoveMpServer", new object[] {
                        MpsHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/RemoveRemoteAccessPolicy", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveRemoteAccessPolicy(uint PolicyHandle) {
            object[] results = this.Invoke("RemoveRemoteAccessPolicy", new object[] {
                        PolicyHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/UpdateMpServer", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UpdateMpServer(uint MpsHandle, MpsAddressType MpsAddress, ushort MpsPort, AuthType MpsAuthentication) {
            object[] results = this.Invoke("UpdateMpServer", new object[] {
                        MpsHandle,
                        MpsAddress,
                        MpsPort,
                        MpsAuthentication});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01/UpdateRemoteAccessPolicy", RequestNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UpdateRemoteAccessPolicy(uint PolicyHandle, uint Trigger, [System.Xml.Serialization.XmlElementAttribute("MpsHandles")] uint[] MpsHandles, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] ExtendedData) {
            object[] results = this.Invoke("UpdateRemoteAccessPolicy", new object[] {
                        PolicyHandle,
                        Trigger,
                        MpsHandles,
                        ExtendedData});
            return ((uint)(results[0]));
        }
    }
}
