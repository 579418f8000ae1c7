// SOAP client proxy of the device's AuditLogService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="AuditLogSoapBinding", Namespace="http://schemas.intel.com/platform/client/AuditLog/2006/01")]
    public class AuditLogService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public AuditLogService(string hostname) {
            this.Url = "http://" + hostname + "/AuditLogService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AuditLog/2006/01/GetAuditLogStatus", RequestNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetAuditLogStatus(out uint TotalCnt, out uint RecordsCnt, out uint PercentageFree) {
            object[] results = this.Invoke("GetAuditLogStatus", new object[0]);
            TotalCnt = ((uint)(results[1]));
            RecordsCnt = ((uint)(results[2]));
            PercentageFree = ((uint)(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AuditLog/2006/01/ReadRecords", RequestNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint ReadRecords(uint StartIndex, out uint TotalRecordCount, out uint RecordsReturned, [System.Xml.Serialization.XmlElementAttribute("EventRecords")] out AuditLogRecordType[] EventRecords) {
            object[] results = this.Invoke("ReadRecords", new object[] {
                        StartIndex});
            TotalRecordCount = ((uint)(results[1]));
            RecordsReturned = ((uint)(results[2]));
            EventRecords = ((AuditLogRecordType[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AuditLog/2006/01/SetAuditLock", RequestNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetAuditLock(uint Time, uint Flag, uint Handle, out uint HandleOut) {
            object[] results = this.Invoke("SetAuditLock", new object[] {
                        Time,
                        Flag,
                        Handle});
            HandleOut = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/AuditLog/2006/01/ClearLog", RequestNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/AuditLog/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint ClearLog() {
            object[] results = this.Invoke("ClearLog", new object[0]);
            return ((uint)(results[0]));
        }
    }
}
