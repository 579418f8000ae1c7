// SOAP client proxy of the device's WoxService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="WoxSoapBinding", Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class WoxService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public WoxService(string hostname) {
            this.Url = "http://" + hostname + "/WoxService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/AddDocument", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddDocument(uint AppHandle, DocumentBufferType Document, out uint DocumentId) {
            object[] results = this.Invoke("AddDocument", new object[] {
                        AppHandle,
                        Document});
            DocumentId = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/AddNetAgent", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddNetAgent(uint AppHandle, ushort LocalPort, uint AgentType, uint StopMode, out uint AgentHandle) {
            object[] results = this.Invoke("AddNetAgent", new object[] {
                        AppHandle,
                        LocalPort,
                        AgentType,
                        StopMode});
            AgentHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/AgentAddStunGenerator", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AgentAddStunGenerator(uint AppHandle, NetAddressType DestAddress, StunInfoType StunInfo, uint Action, out uint GeneratorId) {
            object[] results = this.Invoke("AgentAddStunGenerator", new object[] {
                        AppHandle,
                        DestAddress,
                        StunInfo,
                        Action});
            GeneratorId = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/AgentGetStatus", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AgentGetStatus(uint AppHandle, out AgentStatusType AgentStatus) {
            object[] results = this.Invoke("AgentGetStatus", new object[] {
                        AppHandle});
            AgentStatus = ((AgentStatusType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/Connect", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Connect(uint HostPartitionID, ushort DefaultPort, [System.Xml.Serialization.XmlIgnoreAttribute()] bool DefaultPortSpecified, out uint AppHandle) {
            object[] results = this.Invoke("Connect", new object[] {
                        HostPartitionID,
                        DefaultPort,
                        DefaultPortSpecified});
            AppHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/Disconnect", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Disconnect(uint AppHandle) {
            object[] results = this.Invoke("Disconnect", new object[] {
                        AppHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/GetCapability", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetCapability(uint AppHandle, out CapabilityType Capability) {
            object[] results = this.Invoke("GetCapability", new object[] {
                        AppHandle});
            Capability = ((CapabilityType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/GetNetAgentCapability", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetNetAgentCapability(uint AppHandle, uint AgentType, out AgentCapabilityType CapabilityBuffer) {
            object[] results = this.Invoke("GetNetAgentCapability", new object[] {
                        AppHandle,
                        AgentType});
            CapabilityBuffer = ((AgentCapabilityType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/GetVersion", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetVersion(out VersionType Version) {
            object[] results = this.Invoke("GetVersion", new object[0]);
            Version = ((VersionType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/NetAgentGetFilterStatus", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint NetAgentGetFilterStatus(uint AppHandle, uint FilterId, out FilterStatusType FilterStatus) {
            object[] results = this.Invoke("NetAgentGetFilterStatus", new object[] {
                        AppHandle,
                        FilterId});
            FilterStatus = ((FilterStatusType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/NetAgentGetGeneratorStatus", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint NetAgentGetGeneratorStatus(uint AppHandle, uint GeneratorId, out GeneratorStatusType GeneratorStatus) {
            object[] results = this.Invoke("NetAgentGetGeneratorStatus", new object[] {
                        AppHandle,
                        GeneratorId});
            GeneratorStatus = ((GeneratorStatusType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/NetAgentGetLastGeneratedPacket", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint NetAgentGetLastGeneratedPacket(uint AppHandle, uint GeneratorId, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] Buffer, out PacketInfoType TxPacketInfo, out uint TimePassed) {
            object[] results = this.Invoke("NetAgentGetLastGeneratedPacket", new object[] {
                        AppHandle,
                        GeneratorId});
            Buffer = ((byte[])(results[1]));
            TxPacketInfo = ((PacketInfoType)(results[2]));
            TimePassed = ((uint)(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/NetAgentGetNextBufferedPacket", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint NetAgentGetNextBufferedPacket(uint AppHandle, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] Buffer, out PacketInfoType RxPacketInfo, out uint FilterId, out uint TimePassed, out uint NumUnReadPacket) {
            object[] results = this.Invoke("NetAgentGetNextBufferedPacket", new object[] {
                        AppHandle});
            Buffer = ((byte[])(results[1]));
            RxPacketInfo = ((PacketInfoType)(results[2]));
            FilterId = ((uint)(results[3]));
            TimePassed = ((uint)(results[4]));
            NumUnReadPacket = ((uint)(results[5]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/NetAgentRemoveFilter", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint NetAgentRemoveFilter(uint AppHandle, uint FilterId) {
            object[] results = this.Invoke("NetAgentRemoveFilter", new object[] {
                        AppHandle,
                        FilterId});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/NetAgentRemoveGenerator", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint NetAgentRemoveGenerator(uint AppHandle, uint GeneratorId) {
            object[] results = this.Invoke("NetAgentRemoveGenerator", new object[] {
                        AppHandle,
                        GeneratorId});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/RemoveAgent", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveAgent(uint AppHandle, uint AgentHandle) {
            object[] results = this.Invoke("RemoveAgent", new object[] {
                        AppHandle,
                        AgentHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/RemoveDocument", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveDocument(uint AppHandle, uint DocumentId) {
            object[] results = this.Invoke("RemoveDocument", new object[] {
                        AppHandle,
                        DocumentId});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/SipAgentAddCredential", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SipAgentAddCredential(uint AppHandle, CredentialDataType Credential, out uint CredentialId) {
            object[] results = this.Invoke("SipAgentAddCredential", new object[] {
                        AppHandle,
                        Credential});
            CredentialId = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/SipAgentAddFilter", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SipAgentAddFilter(uint AppHandle, uint Type, uint Action, SipResponseInfoType RespInfo, SipResponseInfoType StatefulProvisionalRespInfo, string StringtoMatch, out uint FilterId) {
            object[] results = this.Invoke("SipAgentAddFilter", new object[] {
                        AppHandle,
                        Type,
                        Action,
                        RespInfo,
                        StatefulProvisionalRespInfo,
                        StringtoMatch});
            FilterId = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/SipAgentAddRegisterGenerator", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SipAgentAddRegisterGenerator(uint AppHandle, NetAddressType DestAddress, SipRegisterInfoType RegisterInfo, bool PersistentConnection, StunInfoType StunInfo, uint NATKeepAliveInterval, uint Action, out uint GeneratorId) {
            object[] results = this.Invoke("SipAgentAddRegisterGenerator", new object[] {
                        AppHandle,
                        DestAddress,
                        RegisterInfo,
                        PersistentConnection,
                        StunInfo,
                        NATKeepAliveInterval,
                        Action});
            GeneratorId = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/SipAgentRemoveCredential", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SipAgentRemoveCredential(uint AppHandle, uint CredentialId) {
            object[] results = this.Invoke("SipAgentRemoveCredential", new object[] {
                        AppHandle,
                        CredentialId});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/SipAgentSetUnsupportedMethodResponse", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SipAgentSetUnsupportedMethodResponse(uint AppHandle, SipResponseInfoType RespInfo) {
            object[] results = this.Invoke("SipAgentSetUnsupportedMethodResponse", new object[] {
                        AppHandle,
                        RespInfo});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/SipStatefulFilterGetStatus", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SipStatefulFilterGetStatus(uint AppHandle, uint FilterId, out uint TransactionStatus) {
            object[] results = this.Invoke("SipStatefulFilterGetStatus", new object[] {
                        AppHandle,
                        FilterId});
            TransactionStatus = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/SipStatefulFilterTerminateTransaction", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SipStatefulFilterTerminateTransaction(uint AppHandle, uint FilterId, SipResponseDocumentType FinalRespDoc, uint SipRespOpt) {
            object[] results = this.Invoke("SipStatefulFilterTerminateTransaction", new object[] {
                        AppHandle,
                        FilterId,
                        FinalRespDoc,
                        SipRespOpt});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/StartAgent", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint StartAgent(uint AgentHandle, uint StartMode) {
            object[] results = this.Invoke("StartAgent", new object[] {
                        AgentHandle,
                        StartMode});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/StopAgent", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint StopAgent(uint AgentHandle) {
            object[] results = this.Invoke("StopAgent", new object[] {
                        AgentHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/UpnpAddRootDevice", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UpnpAddRootDevice(uint AppHandle, UpnpRootDeviceType RootDevice, ushort AdditionalPort, out uint DeviceId) {
            object[] results = this.Invoke("UpnpAddRootDevice", new object[] {
                        AppHandle,
                        RootDevice,
                        AdditionalPort});
            DeviceId = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WakeOnEvent/2008/01/UpnpRemoveRootDevice", RequestNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UpnpRemoveRootDevice(uint AppHandle, uint DeviceId) {
            object[] results = this.Invoke("UpnpRemoveRootDevice", new object[] {
                        AppHandle,
                        DeviceId});
            return ((uint)(results[0]));
        }
    }
}
