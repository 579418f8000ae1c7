/*
 * Client proxy and XML data types for a SOAP wireless configuration service that adds, reads,
 * updates, removes and lists wireless profiles and reads capabilities and settings. Each operation
 * has a blocking method that passes its operation name and input values to Invoke. Each also has a
 * Begin/End pair built on BeginInvoke and EndInvoke. In every response array, index 0 holds the
 * uint Status element and index 1 holds the single output value, when the operation has one.
 * Outgoing profiles are ProfileType objects: a name, a priority byte, SSID bytes sent as base64,
 * and a security object whose Item picks its XML element name from the runtime type it holds.
 */
namespace common.amt.Wireless
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.Xml.Schema;
    using common.amt.Network;
  

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WirelessConfigurationSoapBinding", Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class WirelessConfigurationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public WirelessConfigurationService() {
            // Every call posts to whatever Url holds at call time, so callers set Url to the
            // target machine before invoking any operation.
            this.Url = "http://hostname:16992/WirelessConfigurationService";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/AddWirele" +
            "ssProfile", RequestElementName="AddWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01",
            ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public  uint AddWirelessProfile(ProfileType Profile) {
            // The wrapped parameter style places Profile as the child of an
            // AddWirelessProfileRequest element. Transport errors and SOAP faults surface as
            // exceptions from Invoke rather than through the returned status.
            object[] results = this.Invoke("AddWirelessProfile", new object[] {
                        Profile});
            // The Status value is returned without interpretation; the proxy never throws on a
            // nonzero status, so callers must check it themselves.
            return ((uint)(results[0]));
        }
     
        /// <remarks/>
        public System.IAsyncResult BeginAddWirelessProfile(ProfileType Profile, System.AsyncCallback callback, object asyncState) {
            // Returns at once; the request runs in the background and the callback, if given,
            // receives the same IAsyncResult. That result must later be handed to
            // EndAddWirelessProfile to collect the status.
            return this.BeginInvoke("AddWirelessProfile", new object[] {
                        Profile}, callback, asyncState);
        }
        
        /// <remarks/>
        public uint EndAddWirelessProfile(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the matching Begin call finishes and rethrows any error the
            // request raised, so failures appear here rather than in the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/GetWirele" +
            "ssProfile", RequestElementName="GetWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01",
            ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public  uint GetWirelessProfile(string ProfileName, out ProfileType Profile) {
            // Only the name goes out; the profile comes back through the response, not through the
            // request.
            object[] results = this.Invoke("GetWirelessProfile", new object[] {
                        ProfileName});
            // Response values follow the method signature: the return value sits at index 0, then
            // out parameters in order, so the fetched profile is at index 1. The out parameter is
            // assigned before Status is returned, as C# requires.
            Profile = ((ProfileType)(results[1]));
            return ((uint)(results[0]));
        }
     
        /// <remarks/>
        public System.IAsyncResult BeginGetWirelessProfile(string ProfileName, System.AsyncCallback callback, object asyncState) {
            // Only ProfileName is sent; the out Profile parameter of the blocking form has no
            // counterpart here and is recovered in EndGetWirelessProfile.
            return this.BeginInvoke("GetWirelessProfile", new object[] {
                        ProfileName}, callback, asyncState);
        }
        
        /// <remarks/>
        public uint EndGetWirelessProfile(System.IAsyncResult asyncResult, out ProfileType Profile) {
            object[] results = this.EndInvoke(asyncResult);
            // Same index layout as the blocking call: Status at 0, the profile at 1.
            Profile = ((ProfileType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/RemoveWir" +
            "elessProfile", RequestElementName="RemoveWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01",
            ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public  uint RemoveWirelessProfile(string ProfileName) {
            // The profile to delete is identified only by its name string.
            object[] results = this.Invoke("RemoveWirelessProfile", new object[] {
                        ProfileName});
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        public System.IAsyncResult BeginRemoveWirelessProfile(string ProfileName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveWirelessProfile", new object[] {
                        ProfileName}, callback, asyncState);
        }
        
        /// <remarks/>
        public uint EndRemoveWirelessProfile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/UpdateWir" +
            "elessProfile", RequestElementName="UpdateWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01",
            ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public  uint UpdateWirelessProfile(ProfileType Profile) {
            // Sends a full ProfileType, so fields left null or zero are serialized as such rather
            // than merged with the stored profile by this proxy.
            object[] results = this.Invoke("UpdateWirelessProfile", new object[] {
                        Profile});
            return ((uint)(results[0]));
        }
    
        /// <remarks/>
        public System.IAsyncResult BeginUpdateWirelessProfile(ProfileType Profile, System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of the update; pair it with EndUpdateWirelessProfile using the
            // returned IAsyncResult.
            return this.BeginInvoke("UpdateWirelessProfile", new object[] {
                        Profile}, callback, asyncState);
        }
        
        /// <remarks/>
        public uint EndUpdateWirelessProfile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/Enumerat" +
            "eWirelessProfiles", RequestElementName="EnumerateWirelessProfilesRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01",
            ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public  uint EnumerateWirelessProfiles([System.Xml.Serialization.XmlElementAttribute("ProfilesNames")] out string[] ProfilesNames) {
            // The request element carries no child values, hence the empty parameter array.
            object[] results = this.Invoke("EnumerateWirelessProfiles", new object[0]);
            // With XmlElement on the out parameter, names arrive as repeated ProfilesNames
            // elements directly in the response with no wrapper, and the serializer gathers them
            // into this array.
            ProfilesNames = ((string[])(results[1]));
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        public System.IAsyncResult BeginEnumerateWirelessProfiles(System.AsyncCallback callback, object asyncState) {
            // No inputs; the names array is returned only through EndEnumerateWirelessProfiles.
            return this.BeginInvoke("EnumerateWirelessProfiles", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public uint EndEnumerateWirelessProfiles(System.IAsyncResult asyncResult, out string[] ProfilesNames) {
            object[] results = this.EndInvoke(asyncResult);
            // Index 1 holds the names array, matching the layout used by the blocking call.
            ProfilesNames = ((string[])(results[1]));
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/GetWirele" +
            "ssCapabilities", RequestElementName="GetWirelessCapabilitiesRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01",
            ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public  uint GetWirelessCapabilities([System.Xml.Serialization.XmlArrayItemAttribute("SupportedFeatures", IsNullable=false)] out FeatureType[] WirelessCapabilities) {
            // XmlArrayItem means the capabilities come as one wrapper element whose children are
            // named SupportedFeatures. IsNullable=false means those items are written without
            // xsi:nil.
            object[] results = this.Invoke("GetWirelessCapabilities", new object[0]);
            WirelessCapabilities = ((FeatureType[])(results[1]));
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        public System.IAsyncResult BeginGetWirelessCapabilities(System.AsyncCallback callback, object asyncState) {
            // Begins the capabilities query; the feature list is read in
            // EndGetWirelessCapabilities.
            return this.BeginInvoke("GetWirelessCapabilities", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public uint EndGetWirelessCapabilities(System.IAsyncResult asyncResult, out FeatureType[] WirelessCapabilities) {
            object[] results = this.EndInvoke(asyncResult);
            // Index 1 holds the FeatureType array, as in the blocking call.
            WirelessCapabilities = ((FeatureType[])(results[1]));
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/GetWirele" +
            "ssSettings", RequestElementName="GetWirelessSettingsRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01",
            ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public  uint GetWirelessSettings(out WirelessSettingsType WirelessSettings) {
            // Takes no input and returns the current settings as a single WirelessSettingsType at
            // index 1.
            object[] results = this.Invoke("GetWirelessSettings", new object[0]);
            WirelessSettings = ((WirelessSettingsType)(results[1]));
            return ((uint)(results[0]));
        }
 
        /// <remarks/>
        public System.IAsyncResult BeginGetWirelessSettings(System.AsyncCallback callback, object asyncState) {
            // Asynchronous form of the settings query; the settings object is delivered by
            // EndGetWirelessSettings.
            return this.BeginInvoke("GetWirelessSettings", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public uint EndGetWirelessSettings(System.IAsyncResult asyncResult, out WirelessSettingsType WirelessSettings) {
            object[] results = this.EndInvoke(asyncResult);
            // Casts index 1 to WirelessSettingsType; Status stays at index 0.
            WirelessSettings = ((WirelessSettingsType)(results[1]));
            return ((uint)(results[0]));
        }
    }

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class ProfileType {
        
        /// <remarks/>
        public string ProfileName;
        
        /// <remarks/>
        public byte Priority;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] SSID;
        
        /// <remarks/>
        public ProfileSecuritySettingsType Security;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class ProfileSecuritySettingsType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RSN", typeof(ProfileSecuritySettingRSNType))]
        [System.Xml.Serialization.XmlElementAttribute("WPA", typeof(ProfileSecuritySettingWPAType))]
        public object Item;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class ProfileSecuritySettingRSNType {

        /// <summary>
        /// The element name written for Item depends on its runtime type: a DataEncryptionCCMPType
        /// becomes DataEncryptionCCMP and a DataEncryptionTKIPType becomes DataEncryptionTKIP. An
        /// object of any other type makes XmlSerializer throw during serialization. Inside a CCMP
        /// entry, Item in turn selects PassPhrase for a string, RawKey (base64) for a byte array,
        /// or XProfile for an XProfileType. For example, a CCMP entry holding the string "abc" is
        /// written as a PassPhrase element containing abc.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DataEncryptionCCMP", typeof(DataEncryptionCCMPType))]
        [System.Xml.Serialization.XmlElementAttribute("DataEncryptionTKIP", typeof(DataEncryptionTKIPType))]
        public object Item;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class DataEncryptionCCMPType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PassPhrase", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("RawKey", typeof(byte[]), DataType="base64Binary")]
        [System.Xml.Serialization.XmlElementAttribute("XProfile", typeof(XProfileType))]
        public object Item;
    }
}
