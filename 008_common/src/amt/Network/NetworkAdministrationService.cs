/*
 * Wraps a set of SOAP network-administration operations as typed client calls, and declares the
 * XML data types some of them carry. Each synchronous method passes its arguments, by position, to
 * the base class's Invoke. Invoke serializes them into a literal, wrapped SOAP request, posts it
 * to Url, and returns an object array: slot 0 holds StatusCode, and the later slots hold the out
 * values in declaration order. Each Begin/End pair does the same work through BeginInvoke and
 * EndInvoke, and End must receive the IAsyncResult from its matching Begin. Url is the only state
 * the calls share, so it must be set before any call.
 */
namespace common.amt.Network {
    
    
    /// <summary>
    /// The binding namespace here, and the RequestNamespace and ResponseNamespace on every
    /// operation below, are one shared string. Changing it in one place and not the others would
    /// produce requests whose elements the service does not recognize.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="NetworkAdministrationSoapBinding", Namespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class NetworkAdministrationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The host part of this Url is the literal word hostname. A caller using this constructor
        /// has to assign Url before the first call.
        /// </summary>
        public NetworkAdministrationService() {
            this.Url = "http://hostname:16992/NetworkAdministrationService";
        }

        /// <summary>
        /// Builds Url by plain concatenation and adds no port, so hostname must carry one if
        /// needed, as in name:port. The scheme is always http. A null hostname concatenates as
        /// empty and leaves Url with no host.
        /// </summary>
        public NetworkAdministrationService(string hostname) {
            this.Url = "http://" + hostname + "/NetworkAdministrationService";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/SetHos" +
            "tName", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetHostName(string HostName) {
            // Invoke finds this method's SOAP attributes by the name string, so the string must
            // stay equal to the C# method name. The one array entry becomes the HostName child of
            // the wrapped request element.
            object[] results = this.Invoke("SetHostName", new object[] {
                        HostName});
            // Slot 0 is the StatusCode element. The unboxing cast throws if that slot is not a
            // boxed uint, so the caller gets an exception rather than a default 0.
            return ((uint)(results[0]));
        }
        
        /// <summary>
        /// Starts the same exchange without blocking. The callback, if given, runs when the reply
        /// arrives, and asyncState comes back through the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginSetHostName(string HostName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetHostName", new object[] {
                        HostName}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the exchange begun by BeginSetHostName finishes. Any transport or SOAP
        /// fault raised meanwhile surfaces here rather than in Begin.
        /// </summary>
        public uint EndSetHostName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/GetHos" +
            "tName", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetHostName(out string HostName) {
            // An empty argument array sends the bare wrapper element. The reply is read by
            // position, so results[1] is the HostName element that follows StatusCode.
            object[] results = this.Invoke("GetHostName", new object[0]);
            // A reference cast passes null through unchanged, unlike the uint unboxing of slot 0
            // on the next line.
            HostName = ((string)(results[1]));
            return ((uint)(results[0]));
        }
        
        /// <summary>
        /// Uses the same operation name as GetHostName, so the async path shares that method's SOAP
        /// attributes.
        /// </summary>
        public System.IAsyncResult BeginGetHostName(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetHostName", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// The out string is filled from slot 1 of the finished reply, the same layout the
        /// synchronous call reads.
        /// </summary>
        public uint EndGetHostName(System.IAsyncResult asyncResult, out string HostName) {
            object[] results = this.EndInvoke(asyncResult);
            HostName = ((string)(results[1]));
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/SetDom" +
            "ainName", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetDomainName(string DomainName) {
            // Sends DomainName as the only child element. The reply carries no data beyond the
            // status.
            object[] results = this.Invoke("SetDomainName", new object[] {
                        DomainName});
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginSetDomainName(string DomainName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetDomainName", new object[] {
                        DomainName}, callback, asyncState);
        }
        
        public uint EndSetDomainName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/GetDom" +
            "ainName", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetDomainName(out string DomainName) {
            // Mirrors GetHostName: slot 1 holds DomainName and slot 0 holds the status.
            object[] results = this.Invoke("GetDomainName", new object[0]);
            DomainName = ((string)(results[1]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGetDomainName(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDomainName", new object[0], callback, asyncState);
        }
        
        public uint EndGetDomainName(System.IAsyncResult asyncResult, out string DomainName) {
            // EndInvoke must be given the IAsyncResult from BeginGetDomainName. A result from
            // another operation would unpack with a different slot layout.
            object[] results = this.EndInvoke(asyncResult);
            DomainName = ((string)(results[1]));
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/SetTcp" +
            "IpParameters", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetTcpIpParameters(uint DhcpMode, StaticIPv4ParametersType StaticIPv4Parameters) {
            // The entries follow the method's parameter order, DhcpMode then StaticIPv4Parameters,
            // because the serializer maps array items to parameters by position. Swapping them
            // would put a uint where an object is expected and fail during serialization.
            object[] results = this.Invoke("SetTcpIpParameters", new object[] {
                        DhcpMode,
                        StaticIPv4Parameters});
            // Only the status returns. To confirm the new settings, read them back with
            // GetTcpIpParameters.
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginSetTcpIpParameters(uint DhcpMode, StaticIPv4ParametersType StaticIPv4Parameters, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetTcpIpParameters", new object[] {
                        DhcpMode,
                        StaticIPv4Parameters}, callback, asyncState);
        }
        
        public uint EndSetTcpIpParameters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/GetTcp" +
            "IpParameters", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetTcpIpParameters(out uint DhcpMode, out StaticIPv4ParametersType StaticIPv4Parameters) {
            // The two out values arrive in declaration order after the status: DhcpMode in
            // results[1] and the static parameter object in results[2].
            object[] results = this.Invoke("GetTcpIpParameters", new object[0]);
            DhcpMode = ((uint)(results[1]));
            // The object is rebuilt from XML through StaticIPv4ParametersType's public fields, so
            // a field the reply omits keeps its default.
            StaticIPv4Parameters = ((StaticIPv4ParametersType)(results[2]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGetTcpIpParameters(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetTcpIpParameters", new object[0], callback, asyncState);
        }
        
        public uint EndGetTcpIpParameters(System.IAsyncResult asyncResult, out uint DhcpMode, out StaticIPv4ParametersType StaticIPv4Parameters) {
            object[] results = this.EndInvoke(asyncResult);
            // Same slot layout as the synchronous read, so the async and sync paths hand back
            // identical values for one reply.
            DhcpMode = ((uint)(results[1]));
            StaticIPv4Parameters = ((StaticIPv4ParametersType)(results[2]));
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/SetVla" +
            "nParameters", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetVlanParameters(uint InterfaceHandle, [System.Xml.Serialization.XmlIgnoreAttribute()] bool InterfaceHandleSpecified, bool VlanMode, ushort VlanTag) {
            // InterfaceHandleSpecified is marked XmlIgnore, so it never becomes an element of its
            // own. Under the XmlSerializer Specified convention, it decides whether
            // InterfaceHandle is written at all: passing false omits the handle even when a
            // nonzero value is given. It still has to appear in the array because Invoke expects
            // one entry per parameter.
            object[] results = this.Invoke("SetVlanParameters", new object[] {
                        InterfaceHandle,
                        InterfaceHandleSpecified,
                        VlanMode,
                        VlanTag});
            return ((uint)(results[0]));
        }
        
        /// <summary>
        /// Carries the same four values in the same order as SetVlanParameters, including the
        /// Specified flag.
        /// </summary>
        public System.IAsyncResult BeginSetVlanParameters(uint InterfaceHandle, bool InterfaceHandleSpecified, bool VlanMode, ushort VlanTag, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetVlanParameters", new object[] {
                        InterfaceHandle,
                        InterfaceHandleSpecified,
                        VlanMode,
                        VlanTag}, callback, asyncState);
        }
        
        public uint EndSetVlanParameters(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/GetVla" +
            "nParameters", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetVlanParameters(uint InterfaceHandle, [System.Xml.Serialization.XmlIgnoreAttribute()] bool InterfaceHandleSpecified, out bool VlanMode, out ushort VlanTag) {
            // Only the handle and its Specified flag are sent. The VLAN settings come back in
            // results[1] and results[2].
            object[] results = this.Invoke("GetVlanParameters", new object[] {
                        InterfaceHandle,
                        InterfaceHandleSpecified});
            VlanMode = ((bool)(results[1]));
            // The ushort cast limits VlanTag to the range 0 to 65535. Unboxing requires the slot
            // to hold exactly a ushort.
            VlanTag = ((ushort)(results[2]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGetVlanParameters(uint InterfaceHandle, bool InterfaceHandleSpecified, System.AsyncCallback callback, object asyncState) {
            // The request array holds two entries here, not four, because VlanMode and VlanTag are
            // reply-only in this operation.
            return this.BeginInvoke("GetVlanParameters", new object[] {
                        InterfaceHandle,
                        InterfaceHandleSpecified}, callback, asyncState);
        }
        
        public uint EndGetVlanParameters(System.IAsyncResult asyncResult, out bool VlanMode, out ushort VlanTag) {
            object[] results = this.EndInvoke(asyncResult);
            VlanMode = ((bool)(results[1]));
            VlanTag = ((ushort)(results[2]));
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/SetPin" +
            "gResponse", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetPingResponse(bool enabled) {
            // The bool is written as an XML boolean, true or false, inside the wrapper element.
            object[] results = this.Invoke("SetPingResponse", new object[] {
                        enabled});
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginSetPingResponse(bool enabled, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPingResponse", new object[] {
                        enabled}, callback, asyncState);
        }
        
        public uint EndSetPingResponse(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2004/01/GetPin" +
            "gResponse", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetPingResponse(out bool enabled) {
            // results[1] is unboxed as bool. A reply whose second slot holds another type makes
            // the cast throw.
            object[] results = this.Invoke("GetPingResponse", new object[0]);
            enabled = ((bool)(results[1]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPingResponse(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPingResponse", new object[0], callback, asyncState);
        }
        
        public uint EndGetPingResponse(System.IAsyncResult asyncResult, out bool enabled) {
            object[] results = this.EndInvoke(asyncResult);
            enabled = ((bool)(results[1]));
            return ((uint)(results[0]));
        }
        
        /// <summary>
        /// The SOAPAction string here uses the 2006/01 path, while the request and response
        /// elements stay in the 2004/01 namespace. The two strings are independent, and each must
        /// match what the service expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Enu" +
            "merateInterfaces", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateInterfaces([System.Xml.Serialization.XmlElementAttribute("InterfaceHandles")] out uint[] InterfaceHandles) {
            object[] results = this.Invoke("EnumerateInterfaces", new object[0]);
            // The XmlElement attribute on the out parameter maps repeated InterfaceHandles
            // elements straight into this array, with no wrapping element around them.
            InterfaceHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginEnumerateInterfaces(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnumerateInterfaces", new object[0], callback, asyncState);
        }
        
        public uint EndEnumerateInterfaces(System.IAsyncResult asyncResult, out uint[] InterfaceHandles) {
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same array mapping as the synchronous call, because both read their
            // metadata from EnumerateInterfaces.
            InterfaceHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Get" +
            "InterfaceSettings", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetInterfaceSettings(uint InterfaceHandle, out InterfaceDescriptorGetType InterfaceDescriptor) {
            // Sends one handle and receives one descriptor object in results[1]. The shape of that
            // object is set by InterfaceDescriptorGetType's own serialization.
            object[] results = this.Invoke("GetInterfaceSettings", new object[] {
                        InterfaceHandle});
            InterfaceDescriptor = ((InterfaceDescriptorGetType)(results[1]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGetInterfaceSettings(uint InterfaceHandle, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetInterfaceSettings", new object[] {
                        InterfaceHandle}, callback, asyncState);
        }
        
        public uint EndGetInterfaceSettings(System.IAsyncResult asyncResult, out InterfaceDescriptorGetType InterfaceDescriptor) {
            object[] results = this.EndInvoke(asyncResult);
            InterfaceDescriptor = ((InterfaceDescriptorGetType)(results[1]));
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Set" +
            "InterfaceSettings", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetInterfaceSettings(uint InterfaceHandle, InterfaceDescriptorSetType InterfaceDescriptor) {
            // Takes an InterfaceDescriptorSetType rather than the type GetInterfaceSettings
            // returns, so a descriptor read back is not passed here as is.
            object[] results = this.Invoke("SetInterfaceSettings", new object[] {
                        InterfaceHandle,
                        InterfaceDescriptor});
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginSetInterfaceSettings(uint InterfaceHandle, InterfaceDescriptorSetType InterfaceDescriptor, System.AsyncCallback callback, object asyncState) {
            // Handle first, descriptor second, matching the synchronous parameter order that the
            // serializer depends on.
            return this.BeginInvoke("SetInterfaceSettings", new object[] {
                        InterfaceHandle,
                        InterfaceDescriptor}, callback, asyncState);
        }
        
        public uint EndSetInterfaceSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Get80" +
            "21XWiredProfile", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Get8021XWiredProfile(uint InterfaceHandle, out XProfileType XProfile) {
            // Reads one XProfileType for the given handle from results[1]. How that object
            // serializes is defined on XProfileType itself.
            object[] results = this.Invoke("Get8021XWiredProfile", new object[] {
                        InterfaceHandle});
            XProfile = ((XProfileType)(results[1]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGet8021XWiredProfile(uint InterfaceHandle, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Get8021XWiredProfile", new object[] {
                        InterfaceHandle}, callback, asyncState);
        }
        
        public uint EndGet8021XWiredProfile(System.IAsyncResult asyncResult, out XProfileType XProfile) {
            object[] results = this.EndInvoke(asyncResult);
            XProfile = ((XProfileType)(results[1]));
            return ((uint)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Set8" +
            "021XWiredProfile", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Set8021XWiredProfile(uint InterfaceHandle, XProfileType XProfile) {
            // The profile object is serialized whole. Null reference members inside it are omitted
            // from the XML by default.
            object[] results = this.Invoke("Set8021XWiredProfile", new object[] {
                        InterfaceHandle,
                        XProfile});
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginSet8021XWiredProfile(uint InterfaceHandle, XProfileType XProfile, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Set8021XWiredProfile", new object[] {
                        InterfaceHandle,
                        XProfile}, callback, asyncState);
        }
        
        public uint EndSet8021XWiredProfile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Set802" +
            "1XActiveS0", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Set8021XActiveS0(bool Enabled) {
            // Sends a single boolean. Like every setter here, it returns only the status.
            object[] results = this.Invoke("Set8021XActiveS0", new object[] {
                        Enabled});
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginSet8021XActiveS0(bool Enabled, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Set8021XActiveS0", new object[] {
                        Enabled}, callback, asyncState);
        }
        
        public uint EndSet8021XActiveS0(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Get802" +
            "1XActiveS0", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Get8021XActiveS0(out bool Enabled) {
            // results[1] carries the flag, and results[0] the status, as in the other boolean
            // reads.
            object[] results = this.Invoke("Get8021XActiveS0", new object[0]);
            Enabled = ((bool)(results[1]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGet8021XActiveS0(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Get8021XActiveS0", new object[0], callback, asyncState);
        }
        
        public uint EndGet8021XActiveS0(System.IAsyncResult asyncResult, out bool Enabled) {
            object[] results = this.EndInvoke(asyncResult);
            Enabled = ((bool)(results[1]));
            return ((uint)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Set802" +
            "1XPxeTimeout", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Set8021XPxeTimeout(uint Timeout, [System.Xml.Serialization.XmlIgnoreAttribute()] bool TimeoutSpecified) {
            // Passing false for TimeoutSpecified leaves Timeout out of the request entirely,
            // whatever its value. With true and Timeout 30, the Timeout element is written with
            // the value 30.
            object[] results = this.Invoke("Set8021XPxeTimeout", new object[] {
                        Timeout,
                        TimeoutSpecified});
            return ((uint)(results[0]));
        }
        
        /// <summary>
        /// Keeps Timeout before its Specified flag, the same order the synchronous call uses.
        /// </summary>
        public System.IAsyncResult BeginSet8021XPxeTimeout(uint Timeout, bool TimeoutSpecified, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Set8021XPxeTimeout", new object[] {
                        Timeout,
                        TimeoutSpecified}, callback, asyncState);
        }
        
        public uint EndSet8021XPxeTimeout(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/NetworkAdministration/2006/01/Get802" +
            "1XPxeTimeout", RequestNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01",
            Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Get8021XPxeTimeout(out uint Timeout) {
            // The reply side has no Specified flag, so Timeout is always read as a plain uint from
            // results[1].
            object[] results = this.Invoke("Get8021XPxeTimeout", new object[0]);
            Timeout = ((uint)(results[1]));
            return ((uint)(results[0]));
        }
        
        public System.IAsyncResult BeginGet8021XPxeTimeout(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Get8021XPxeTimeout", new object[0], callback, asyncState);
        }
        
        public uint EndGet8021XPxeTimeout(System.IAsyncResult asyncResult, out uint Timeout) {
            object[] results = this.EndInvoke(asyncResult);
            Timeout = ((uint)(results[1]));
            return ((uint)(results[0]));
        }
    }
    
    /// <summary>
    /// Each public field serializes as a child element in declaration order. Each address is a
    /// single uint, so the caller packs its four octets into 32 bits in whatever order the service
    /// reads.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01")]
    public class StaticIPv4ParametersType {
        
        public uint LocalAddress;
        
        public uint SubnetMask;
        
        public uint DefaultGatewayAddress;
        
        public uint PrimaryDnsAddress;
        
        public uint SecondaryDnsAddress;
        
        /// <summary>
        /// A null DomainName is left out of the XML by default instead of being sent as an empty
        /// element.
        /// </summary>
        public string DomainName;
    }


    /// <summary>
    /// ClientCertificate has no Specified companion here, so it is always written, as 0 when unset.
    /// The GTC and MSCHAPv2 variants below can omit it instead.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class XProfileEAPFAST_TLSType {
        
        public string RoamingIdentity;
        
        /// <summary>
        /// Reference-typed members left null are omitted from the serialized profile, so only the
        /// parts that are set reach the service.
        /// </summary>
        public ServerIdentityType ServerIdentity;
        
        public UserCredentialsType UserCredentials;
        
        public ManualPACType ProtectedAccessCredentials;
        
        public uint ClientCertificate;
    }
    

    /// <summary>
    /// CertificateIssuerSpecified starts false, so CertificateIssuer is not written until the
    /// caller sets the flag to true along with the value.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class ServerIdentityType {
        
        public uint CertificateIssuer;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CertificateIssuerSpecified;
        
        /// <summary>
        /// Nested object. A null value drops the whole ServerNameOptions element.
        /// </summary>
        public CertificateNameType ServerNameOptions;
    }
    

    /// <summary>
    /// Pairs a name string with a CertNameOptionsType value, serialized as two child elements in
    /// this order.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class CertificateNameType {
        
        public string ServerOrCertName;
        
        public CertNameOptionsType Options;
    }
    

    /// <summary>
    /// All three strings are written as plain element text exactly as given. A null member is
    /// omitted.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class UserCredentialsType {
        
        public string Username;
        
        public string Password;
        
        public string Domain;
    }
    

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class ManualPACType {
        
        /// <summary>
        /// DataType base64Binary writes the bytes as base64 text: for example, 3 bytes become 4
        /// characters and 4 bytes become 8 with padding.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PACData;
        
        public string Password;
    }
    

    /// <summary>
    /// Same fields as XProfileEAPFAST_TLSType, except that ClientCertificate is written only when
    /// ClientCertificateSpecified is true.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class XProfileEAPFAST_GTCType {
        
        public string RoamingIdentity;
        
        public ServerIdentityType ServerIdentity;
        
        public UserCredentialsType UserCredentials;
        
        public ManualPACType ProtectedAccessCredentials;
        
        public uint ClientCertificate;
        
        /// <summary>
        /// Defaults to false, so a profile built without setting this flag sends no
        /// ClientCertificate element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientCertificateSpecified;
    }
    

    /// <summary>
    /// Same layout and ClientCertificate rule as XProfileEAPFAST_GTCType. Only the XML type name
    /// differs.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class XProfileEAPFAST_MSCHAPv2Type {
        
        public string RoamingIdentity;
        
        public ServerIdentityType ServerIdentity;
        
        public UserCredentialsType UserCredentials;
        
        public ManualPACType ProtectedAccessCredentials;
        
        public uint ClientCertificate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientCertificateSpecified;
    }
    

    /// <summary>
    /// Carries nothing but a UserCredentialsType. No server identity or certificate is sent for
    /// this variant.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class XProfileEAP_GTCType {
        
        public UserCredentialsType UserCredentials;
    }
    

    /// <summary>
    /// Has no ProtectedAccessCredentials field, unlike the EAPFAST variants. ClientCertificate is
    /// optional through its Specified flag.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class XProfilePEAP_MSCHAPv2Type {
        
        public string RoamingIdentity;
        
        public ServerIdentityType ServerIdentity;
        
        public UserCredentialsType UserCredentials;
        
        public uint ClientCertificate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientCertificateSpecified;
    }
    

    /// <summary>
    /// Same fields and optional ClientCertificate rule as XProfilePEAP_MSCHAPv2Type, under its own
    /// XML type name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class XProfileTTLS_MSCHAPv2Type {
        
        public string RoamingIdentity;
        
        public ServerIdentityType ServerIdentity;
        
        public UserCredentialsType UserCredentials;
        
        public uint ClientCertificate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientCertificateSpecified;
    }
    

    /// <summary>
    /// Holds a bare Username instead of a UserCredentialsType, and its ClientCertificate has no
    /// Specified flag, so it is always written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
    public class XProfileTLSType {
        
        public string Username;
        
        public ServerIdentityType ServerIdentity;
        
        public uint ClientCertificate;
    }
}
