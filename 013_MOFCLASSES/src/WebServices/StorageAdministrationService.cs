// SOAP client proxy of the device's StorageAdministrationService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="StorageAdministrationSoapBinding", Namespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01")]
    public class StorageAdministrationService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public StorageAdministrationService(string hostname) {
            this.Url = "http://" + hostname + "/StorageAdministrationService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/AddStorageEaclEntry", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddStorageEaclEntry(StorageEaclEntryType Entry, out uint Handle) {
            object[] results = this.Invoke("AddStorageEaclEntry", new object[] {
                        Entry});
            Handle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/AddStorageFpaclEntry", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddStorageFpaclEntry(StorageAllocEntryType Entry, out uint Handle) {
            object[] results = this.Invoke("AddStorageFpaclEntry", new object[] {
                        Entry});
            Handle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/AdminGetApplicationAttributes", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AdminGetApplicationAttributes(uint Handle, out StorageApplicationAttributesType Attributes) {
            object[] results = this.Invoke("AdminGetApplicationAttributes", new object[] {
                        Handle});
            Attributes = ((StorageApplicationAttributesType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/AdminGetRegisteredApplications", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AdminGetRegisteredApplications(uint StartIndex, out uint TotalCount, out uint HandlesCount, [System.Xml.Serialization.XmlElementAttribute("ApplicationHandles")] out uint[] ApplicationHandles) {
            object[] results = this.Invoke("AdminGetRegisteredApplications", new object[] {
                        StartIndex});
            TotalCount = ((uint)(results[1]));
            HandlesCount = ((uint)(results[2]));
            ApplicationHandles = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/AdminRemoveApplication", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AdminRemoveApplication(uint Handle) {
            object[] results = this.Invoke("AdminRemoveApplication", new object[] {
                        Handle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/EnumerateStorageAllocEntries", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateStorageAllocEntries(uint StartIndex, out ushort TotalCount, out ushort HandlesCount, [System.Xml.Serialization.XmlElementAttribute("Handles")] out uint[] Handles) {
            object[] results = this.Invoke("EnumerateStorageAllocEntries", new object[] {
                        StartIndex});
            TotalCount = ((ushort)(results[1]));
            HandlesCount = ((ushort)(results[2]));
            Handles = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/EnumerateStorageEaclEntries", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateStorageEaclEntries(uint StartIndex, out ushort TotalCount, out ushort HandlesCount, [System.Xml.Serialization.XmlElementAttribute("Handles")] out uint[] Handles) {
            object[] results = this.Invoke("EnumerateStorageEaclEntries", new object[] {
                        StartIndex});
            TotalCount = ((ushort)(results[1]));
            HandlesCount = ((ushort)(results[2]));
            Handles = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/GetGlobalStorageAttributes", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetGlobalStorageAttributes(out GlobalStorageAttributesType Attributes) {
            object[] results = this.Invoke("GetGlobalStorageAttributes", new object[0]);
            Attributes = ((GlobalStorageAttributesType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/GetStorageAllocEntry", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetStorageAllocEntry(uint Handle, out StorageAllocEntryType Entry) {
            object[] results = this.Invoke("GetStorageAllocEntry", new object[] {
                        Handle});
            Entry = ((StorageAllocEntryType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/GetStorageEaclEntry", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetStorageEaclEntry(uint Handle, out StorageEaclEntryType Entry) {
            object[] results = this.Invoke("GetStorageEaclEntry", new object[] {
                        Handle});
            Entry = ((StorageEaclEntryType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/RemoveStorageEaclEntry", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveStorageEaclEntry(uint Handle) {
            object[] results = this.Invoke("RemoveStorageEaclEntry", new object[] {
                        Handle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/RemoveStorageFpaclEntry", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveStorageFpaclEntry(uint Handle) {
            object[] results = this.Invoke("RemoveStorageFpaclEntry", new object[] {
                        Handle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/SetGlobalStorageAttributes", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetGlobalStorageAttributes(uint MaxPartnerStorage, [System.Xml.Serialization.XmlIgnoreAttribute()] bool MaxPartnerStorageSpecified, ushort MaxNonPartnerTotalAllocationSize, [System.Xml.Serialization.XmlIgnoreAttribute()] bool MaxNonPartnerTotalAllocationSizeSpecified) {
            object[] results = this.Invoke("SetGlobalStorageAttributes", new object[] {
                        MaxPartnerStorage,
                        MaxPartnerStorageSpecified,
                        MaxNonPartnerTotalAllocationSize,
                        MaxNonPartnerTotalAllocationSizeSpecified});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/StorageAdministration/2004/01/UpdateStorageFpaclEntry", RequestNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UpdateStorageFpaclEntry(uint Handle, uint NewAllocationSize) {
            object[] results = this.Invoke("UpdateStorageFpaclEntry", new object[] {
                        Handle,
                        NewAllocationSize});
            return ((uint)(results[0]));
        }
    }
}
