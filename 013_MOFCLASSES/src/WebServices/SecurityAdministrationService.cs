// SOAP client proxy of the device's SecurityAdministrationService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="SecurityAdministrationSoapBinding", Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class SecurityAdministrationService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public SecurityAdministrationService(string hostname) {
            this.Url = "http://" + hostname + "/SecurityAdministrationService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/AddCertificateHashEntry", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddCertificateHashEntry(CertHashEntryType CertHashEntry, out uint Handle) {
            object[] results = this.Invoke("AddCertificateHashEntry", new object[] {
                        CertHashEntry});
            Handle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/AddTrustedRootCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddTrustedRootCertificate(CertificateType Certificate, out uint CertificateHandle) {
            object[] results = this.Invoke("AddTrustedRootCertificate", new object[] {
                        Certificate});
            CertificateHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/AddUserAclEntryEx", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddUserAclEntryEx(UserAclEntryExType EntryEx, out uint Handle) {
            object[] results = this.Invoke("AddUserAclEntryEx", new object[] {
                        EntryEx});
            Handle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CertStoreAddCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CertStoreAddCertificate(CertificateType Certificate, out uint CertificateHandle) {
            object[] results = this.Invoke("CertStoreAddCertificate", new object[] {
                        Certificate});
            CertificateHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CertStoreAddKey", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CertStoreAddKey(KeyPairType KeyPair, out uint KeyPairHandle) {
            object[] results = this.Invoke("CertStoreAddKey", new object[] {
                        KeyPair});
            KeyPairHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CertStoreEnumerateCertificates", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CertStoreEnumerateCertificates(string FindByCNSubjectName, string FindByCNIssuerName, string FindByCNCertificate, [System.Xml.Serialization.XmlElementAttribute("CertificateHandles")] out uint[] CertificateHandles) {
            object[] results = this.Invoke("CertStoreEnumerateCertificates", new object[] {
                        FindByCNSubjectName,
                        FindByCNIssuerName,
                        FindByCNCertificate});
            CertificateHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CertStoreEnumerateKeys", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CertStoreEnumerateKeys(uint FindByCert, [System.Xml.Serialization.XmlIgnoreAttribute()] bool FindByCertSpecified, [System.Xml.Serialization.XmlElementAttribute("KeyPairHandles")] out uint[] KeyPairHandles) {
            object[] results = this.Invoke("CertStoreEnumerateKeys", new object[] {
                        FindByCert,
                        FindByCertSpecified});
            KeyPairHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CertStoreGetCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CertStoreGetCertificate(uint CertificateHandle, out CertificateType Certificate) {
            object[] results = this.Invoke("CertStoreGetCertificate", new object[] {
                        CertificateHandle});
            Certificate = ((CertificateType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CertStoreRemoveCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CertStoreRemoveCertificate(uint CertificateHandle) {
            object[] results = this.Invoke("CertStoreRemoveCertificate", new object[] {
                        CertificateHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CertStoreRemoveKey", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CertStoreRemoveKey(uint KeyPairHandle) {
            object[] results = this.Invoke("CertStoreRemoveKey", new object[] {
                        KeyPairHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/CommitChanges", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CommitChanges() {
            object[] results = this.Invoke("CommitChanges", new object[0]);
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/DeleteCertificateHashEntry", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint DeleteCertificateHashEntry(uint Handle) {
            object[] results = this.Invoke("DeleteCertificateHashEntry", new object[] {
                        Handle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/DeleteTrustedRootCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint DeleteTrustedRootCertificate(uint CertificateHandle) {
            object[] results = this.Invoke("DeleteTrustedRootCertificate", new object[] {
                        CertificateHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/EnableCertificateHashEntry", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnableCertificateHashEntry(uint Handle, bool IsActive) {
            object[] results = this.Invoke("EnableCertificateHashEntry", new object[] {
                        Handle,
                        IsActive});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/EnableVpnRouting", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnableVpnRouting(bool Enable) {
            object[] results = this.Invoke("EnableVpnRouting", new object[] {
                        Enable});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/EnumerateCertificateHashEntries", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateCertificateHashEntries([System.Xml.Serialization.XmlElementAttribute("Handles")] out uint[] Handles) {
            object[] results = this.Invoke("EnumerateCertificateHashEntries", new object[0]);
            Handles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/EnumeratePowerPackages", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumeratePowerPackages([System.Xml.Serialization.XmlElementAttribute("PolicyGUID", DataType="base64Binary")] out byte[][] PolicyGUID) {
            object[] results = this.Invoke("EnumeratePowerPackages", new object[0]);
            PolicyGUID = ((byte[][])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/EnumerateTrustedRootCertificates", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateTrustedRootCertificates([System.Xml.Serialization.XmlElementAttribute("CertificateHandles")] out uint[] CertificateHandles) {
            object[] results = this.Invoke("EnumerateTrustedRootCertificates", new object[0]);
            CertificateHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/EnumerateUserAclEntries", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateUserAclEntries(uint StartIndex, out uint TotalCount, out uint HandleCount, [System.Xml.Serialization.XmlElementAttribute("Handles")] out uint[] Handles) {
            object[] results = this.Invoke("EnumerateUserAclEntries", new object[] {
                        StartIndex});
            TotalCount = ((uint)(results[1]));
            HandleCount = ((uint)(results[2]));
            Handles = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/ExtendProvisioningPeriod", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint ExtendProvisioningPeriod(uint Duration) {
            object[] results = this.Invoke("ExtendProvisioningPeriod", new object[] {
                        Duration});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetActivePowerPackage", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetActivePowerPackage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] PolicyGUID) {
            object[] results = this.Invoke("GetActivePowerPackage", new object[0]);
            PolicyGUID = ((byte[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetAdminAclEntry", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetAdminAclEntry(out string Username) {
            object[] results = this.Invoke("GetAdminAclEntry", new object[0]);
            Username = ((string)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetCRL", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetCRL([System.Xml.Serialization.XmlElementAttribute("Crl")] out CrlType[] Crl) {
            object[] results = this.Invoke("GetCRL", new object[0]);
            Crl = ((CrlType[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetCertificateHashEntry", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetCertificateHashEntry(uint Handle, out CertHashEntryType CertHashEntry) {
            object[] results = this.Invoke("GetCertificateHashEntry", new object[] {
                        Handle});
            CertHashEntry = ((CertHashEntryType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetCoreVersion", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetCoreVersion(out string Version) {
            object[] results = this.Invoke("GetCoreVersion", new object[0]);
            Version = ((string)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetDigestRealm", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetDigestRealm(out string DigestRealm) {
            object[] results = this.Invoke("GetDigestRealm", new object[0]);
            DigestRealm = ((string)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetEnabledInterfaces", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetEnabledInterfaces([System.Xml.Serialization.XmlElementAttribute("EnabledInterfaces")] out EnabledInterfacesType[] EnabledInterfaces) {
            object[] results = this.Invoke("GetEnabledInterfaces", new object[0]);
            EnabledInterfaces = ((EnabledInterfacesType[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetEnvironmentDetection", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetEnvironmentDetection(out EnvironmentDetectionType Params) {
            object[] results = this.Invoke("GetEnvironmentDetection", new object[0]);
            Params = ((EnvironmentDetectionType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetGlobalPowerPolicy", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetGlobalPowerPolicy(out GlobalPowerPolicyType GlobalPowerPolicy) {
            object[] results = this.Invoke("GetGlobalPowerPolicy", new object[0]);
            GlobalPowerPolicy = ((GlobalPowerPolicyType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetKerberosOptions", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetKerberosOptions(out KerberosOptionsType KerberosOptions) {
            object[] results = this.Invoke("GetKerberosOptions", new object[0]);
            KerberosOptions = ((KerberosOptionsType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetPkiCapabilities", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetPkiCapabilities(out PkiCapsType PkiCaps) {
            object[] results = this.Invoke("GetPkiCapabilities", new object[0]);
            PkiCaps = ((PkiCapsType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetPowerPackage", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetPowerPackage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] PolicyGUID, out string PolicyDescriptor) {
            object[] results = this.Invoke("GetPowerPackage", new object[] {
                        PolicyGUID});
            PolicyDescriptor = ((string)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetPowerSavingOptions", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetPowerSavingOptions(out PowerStateType ActiveStateAC, out PowerStateType WakeOnNetAccessThresholdAC, out bool WakeOnNetAccessThresholdACSpecified, out ushort WakeOnNetAccessSleepTimer, out bool WakeOnNetAccessSleepTimerSpecified) {
            object[] results = this.Invoke("GetPowerSavingOptions", new object[0]);
            ActiveStateAC = ((PowerStateType)(results[1]));
            WakeOnNetAccessThresholdAC = ((PowerStateType)(results[2]));
            WakeOnNetAccessThresholdACSpecified = ((bool)(results[3]));
            WakeOnNetAccessSleepTimer = ((ushort)(results[4]));
            WakeOnNetAccessSleepTimerSpecified = ((bool)(results[5]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetProvisioningMode", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetProvisioningMode(out uint ProvisioningMode) {
            object[] results = this.Invoke("GetProvisioningMode", new object[0]);
            ProvisioningMode = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetProvisioningServerOTP", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetProvisioningServerOTP([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] OTP) {
            object[] results = this.Invoke("GetProvisioningServerOTP", new object[0]);
            OTP = ((byte[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetServerCertificateReq", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetServerCertificateReq([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] CertReq) {
            object[] results = this.Invoke("GetServerCertificateReq", new object[0]);
            CertReq = ((byte[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetTLSCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetTLSCertificate(out CertificateChainType CertificateChain) {
            object[] results = this.Invoke("GetTLSCertificate", new object[0]);
            CertificateChain = ((CertificateChainType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetTLSCredentials", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetTLSCredentials(out uint CertHandle, out bool CertHandleSpecified) {
            object[] results = this.Invoke("GetTLSCredentials", new object[0]);
            CertHandle = ((uint)(results[1]));
            CertHandleSpecified = ((bool)(results[2]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetTlsOptions", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetTlsOptions([System.Xml.Serialization.XmlElementAttribute("TlsOptions")] out TlsOptionsType[] TlsOptions) {
            object[] results = this.Invoke("GetTlsOptions", new object[0]);
            TlsOptions = ((TlsOptionsType[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetTrustedFqdnCN", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetTrustedFqdnCN([System.Xml.Serialization.XmlElementAttribute("FqdnSuffix")] out string[] FqdnSuffix) {
            object[] results = this.Invoke("GetTrustedFqdnCN", new object[0]);
            FqdnSuffix = ((string[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetTrustedRootCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetTrustedRootCertificate(uint CertificateHandle, out CertificateType Certificate) {
            object[] results = this.Invoke("GetTrustedRootCertificate", new object[] {
                        CertificateHandle});
            Certificate = ((CertificateType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetUserAclEntryEx", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetUserAclEntryEx(uint Handle, out UserAclEntryExType EntryEx) {
            object[] results = this.Invoke("GetUserAclEntryEx", new object[] {
                        Handle});
            EntryEx = ((UserAclEntryExType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/GetZeroTouchConfigurationMode", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetZeroTouchConfigurationMode(out bool Mode) {
            object[] results = this.Invoke("GetZeroTouchConfigurationMode", new object[0]);
            Mode = ((bool)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/PartialUnprovision", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint PartialUnprovision() {
            object[] results = this.Invoke("PartialUnprovision", new object[0]);
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/RemoveUserAclEntry", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveUserAclEntry(uint Handle) {
            object[] results = this.Invoke("RemoveUserAclEntry", new object[] {
                        Handle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/ResetFlashWearOutProtection", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint ResetFlashWearOutProtection() {
            object[] results = this.Invoke("ResetFlashWearOutProtection", new object[0]);
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetActivePowerPackage", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetActivePowerPackage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] PolicyGUID) {
            object[] results = this.Invoke("SetActivePowerPackage", new object[] {
                        PolicyGUID});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetAdminAclEntryEx", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetAdminAclEntryEx(AdminAclEntryExType EntryEx) {
            object[] results = this.Invoke("SetAdminAclEntryEx", new object[] {
                        EntryEx});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetCRL", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetCRL([System.Xml.Serialization.XmlElementAttribute("Crl")] CrlType[] Crl) {
            object[] results = this.Invoke("SetCRL", new object[] {
                        Crl});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetEnabledInterfaces", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetEnabledInterfaces([System.Xml.Serialization.XmlElementAttribute("EnabledInterfaces")] EnabledInterfacesType[] EnabledInterfaces) {
            object[] results = this.Invoke("SetEnabledInterfaces", new object[] {
                        EnabledInterfaces});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetEnvironmentDetection", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetEnvironmentDetection(EnvironmentDetectionType Params) {
            object[] results = this.Invoke("SetEnvironmentDetection", new object[] {
                        Params});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetGlobalPowerPolicy", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetGlobalPowerPolicy(GlobalPowerPolicyType GlobalPowerPolicy) {
            object[] results = this.Invoke("SetGlobalPowerPolicy", new object[] {
                        GlobalPowerPolicy});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetKerberosOptions", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetKerberosOptions(KerberosOptionsType KerberosOptions) {
            object[] results = this.Invoke("SetKerberosOptions", new object[] {
                        KerberosOptions});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetPowerSavingOptions", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetPowerSavingOptions(PowerStateType ActiveStateAC, PowerStateType WakeOnNetAccessThresholdAC, [System.Xml.Serialization.XmlIgnoreAttribute()] bool WakeOnNetAccessThresholdACSpecified, ushort WakeOnNetAccessSleepTimer, [System.Xml.Serialization.XmlIgnoreAttribute()] bool WakeOnNetAccessSleepTimerSpecified) {
            object[] results = this.Invoke("SetPowerSavingOptions", new object[] {
                        ActiveStateAC,
                        WakeOnNetAccessThresholdAC,
                        WakeOnNetAccessThresholdACSpecified,
                        WakeOnNetAccessSleepTimer,
                        WakeOnNetAccessSleepTimerSpecified});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetProvisioningMode", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetProvisioningMode(uint ProvisioningMode) {
            object[] results = this.Invoke("SetProvisioningMode", new object[] {
                        ProvisioningMode});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetProvisioningServerOTP", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetProvisioningServerOTP([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] OTP) {
            object[] results = this.Invoke("SetProvisioningServerOTP", new object[] {
                        OTP});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetRngKey", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetRngKey(RngKeyType Key) {
            object[] results = this.Invoke("SetRngKey", new object[] {
                        Key});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetTLSCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetTLSCertificate(CertificateChainType CertificateChain) {
            object[] results = this.Invoke("SetTLSCertificate", new object[] {
                        CertificateChain});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetTLSCredentials", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetTLSCredentials(uint CertHandle, [System.Xml.Serialization.XmlIgnoreAttribute()] bool CertHandleSpecified) {
            object[] results = this.Invoke("SetTLSCredentials", new object[] {
                        CertHandle,
                        CertHandleSpecified});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetTLSKeyAndCertificate", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetTLSKeyAndCertificate(RsaKeyType PrivateKey, CertificateChainType CertificateChain) {
            object[] results = this.Invoke("SetTLSKeyAndCertificate", new object[] {
                        PrivateKey,
                        CertificateChain});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetTLSPSK", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetTLSPSK([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] PID, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] PPS) {
            object[] results = this.Invoke("SetTLSPSK", new object[] {
                        PID,
                        PPS});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetTlsOptions", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetTlsOptions([System.Xml.Serialization.XmlElementAttribute("TlsOptions")] TlsOptionsType[] TlsOptions) {
            object[] results = this.Invoke("SetTlsOptions", new object[] {
                        TlsOptions});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetTrustedFqdnCN", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetTrustedFqdnCN([System.Xml.Serialization.XmlElementAttribute("FqdnSuffix")] string[] FqdnSuffix) {
            object[] results = this.Invoke("SetTrustedFqdnCN", new object[] {
                        FqdnSuffix});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/SetZeroTouchConfigurationMode", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetZeroTouchConfigurationMode(bool Mode) {
            object[] results = this.Invoke("SetZeroTouchConfigurationMode", new object[] {
                        Mode});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/Unprovision", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint Unprovision(uint ProvisioningMode) {
            object[] results = this.Invoke("Unprovision", new object[] {
                        ProvisioningMode});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/SecurityAdministration/2004/01/UpdateUserAclEntryEx", RequestNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint UpdateUserAclEntryEx(uint Handle, UserAclEntryExType EntryEx) {
            object[] results = this.Invoke("UpdateUserAclEntryEx", new object[] {
                        Handle,
                        EntryEx});
            return ((uint)(results[0]));
        }
    }
}
