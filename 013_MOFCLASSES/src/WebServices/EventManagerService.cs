// SOAP client proxy of the device's EventManagerService, in the wsdl-generated style of WebReference.cs:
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
    [System.Web.Services.WebServiceBindingAttribute(Name="EventManagerSoapBinding", Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class EventManagerService : System.Web.Services.Protocols.SoapHttpClientProtocol {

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
        public EventManagerService(string hostname) {
            this.Url = "http://" + hostname + "/EventManagerService";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/AddEventFilter", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint AddEventFilter(EventFilterType EventFilter, out uint EventFilterHandle) {
            object[] results = this.Invoke("AddEventFilter", new object[] {
                        EventFilter});
            EventFilterHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/CancelAlertSubscription", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint CancelAlertSubscription(uint SubscriptionHandle) {
            object[] results = this.Invoke("CancelAlertSubscription", new object[] {
                        SubscriptionHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/ClearEventLog", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint ClearEventLog() {
            object[] results = this.Invoke("ClearEventLog", new object[0]);
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/EnumerateAlertPolicies", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateAlertPolicies(uint StartIndex, out uint TotalPolicyCount, out uint PoliciesRetrieved, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] PolicyEntries) {
            object[] results = this.Invoke("EnumerateAlertPolicies", new object[] {
                        StartIndex});
            TotalPolicyCount = ((uint)(results[1]));
            PoliciesRetrieved = ((uint)(results[2]));
            PolicyEntries = ((byte[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/EnumerateAlertSubscriptions", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateAlertSubscriptions(uint StartIndex, uint AlertSubscriptionPolicyID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool AlertSubscriptionPolicyIDSpecified, out uint TotalSubscriptionCount, out uint NumberOfSubscriptionHandles, [System.Xml.Serialization.XmlElementAttribute("SubscriptionHandles")] out uint[] SubscriptionHandles) {
            object[] results = this.Invoke("EnumerateAlertSubscriptions", new object[] {
                        StartIndex,
                        AlertSubscriptionPolicyID,
                        AlertSubscriptionPolicyIDSpecified});
            TotalSubscriptionCount = ((uint)(results[1]));
            NumberOfSubscriptionHandles = ((uint)(results[2]));
            SubscriptionHandles = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/EnumerateEventFilters", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateEventFilters(uint StartIndex, uint AlertSubscriptionPolicyID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool AlertSubscriptionPolicyIDSpecified, out uint TotalEventFilterCount, out uint NumberOfEventFilterHandles, [System.Xml.Serialization.XmlElementAttribute("EventFilterHandles")] out uint[] EventFilterHandles) {
            object[] results = this.Invoke("EnumerateEventFilters", new object[] {
                        StartIndex,
                        AlertSubscriptionPolicyID,
                        AlertSubscriptionPolicyIDSpecified});
            TotalEventFilterCount = ((uint)(results[1]));
            NumberOfEventFilterHandles = ((uint)(results[2]));
            EventFilterHandles = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/EnumerateGeneralAlertSubscriptions", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateGeneralAlertSubscriptions(uint PolicyID, [System.Xml.Serialization.XmlIgnoreAttribute()] bool PolicyIDSpecified, [System.Xml.Serialization.XmlElementAttribute("SubscriptionHandles")] out uint[] SubscriptionHandles) {
            object[] results = this.Invoke("EnumerateGeneralAlertSubscriptions", new object[] {
                        PolicyID,
                        PolicyIDSpecified});
            SubscriptionHandles = ((uint[])(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/EnumerateSensors", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint EnumerateSensors(uint StartIndex, out uint TotalCount, out uint HandleCount, [System.Xml.Serialization.XmlElementAttribute("Handles")] out uint[] Handles) {
            object[] results = this.Invoke("EnumerateSensors", new object[] {
                        StartIndex});
            TotalCount = ((uint)(results[1]));
            HandleCount = ((uint)(results[2]));
            Handles = ((uint[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/FreezeEventLog", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint FreezeEventLog(bool NewState) {
            object[] results = this.Invoke("FreezeEventLog", new object[] {
                        NewState});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/GetAlertCommunityString", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetAlertCommunityString(out byte Length, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] CommunityString) {
            object[] results = this.Invoke("GetAlertCommunityString", new object[0]);
            Length = ((byte)(results[1]));
            CommunityString = ((byte[])(results[2]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/GetAlertSubscription", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetAlertSubscription(uint SubscriptionHandle, out AlertSubscriptionType SubscriptionInfo) {
            object[] results = this.Invoke("GetAlertSubscription", new object[] {
                        SubscriptionHandle});
            SubscriptionInfo = ((AlertSubscriptionType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/GetEventFilter", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetEventFilter(uint EventFilterHandle, out EventFilterType EventFilter) {
            object[] results = this.Invoke("GetEventFilter", new object[] {
                        EventFilterHandle});
            EventFilter = ((EventFilterType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/GetEventLogStatus", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetEventLogStatus(out uint NumberOfFreeRecords, out uint NumberOfRecords, out uint Time, out bool IsFrozen) {
            object[] results = this.Invoke("GetEventLogStatus", new object[0]);
            NumberOfFreeRecords = ((uint)(results[1]));
            NumberOfRecords = ((uint)(results[2]));
            Time = ((uint)(results[3]));
            IsFrozen = ((bool)(results[4]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/GetEventLogTimestampClock", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetEventLogTimestampClock(out uint CurrentTime) {
            object[] results = this.Invoke("GetEventLogTimestampClock", new object[0]);
            CurrentTime = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/GetGeneralAlertSubscription", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetGeneralAlertSubscription(uint SubscriptionHandle, out AlertSubscriptionGeneralType SubscriptionInfo) {
            object[] results = this.Invoke("GetGeneralAlertSubscription", new object[] {
                        SubscriptionHandle});
            SubscriptionInfo = ((AlertSubscriptionGeneralType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/GetSensorAttributes", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint GetSensorAttributes(uint Handle, out SensorAttributesType Attributes) {
            object[] results = this.Invoke("GetSensorAttributes", new object[] {
                        Handle});
            Attributes = ((SensorAttributesType)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/ReadEventLogRecords", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint ReadEventLogRecords(uint StartIndex, out uint TotalRecordCount, out uint NumberOfRecords, [System.Xml.Serialization.XmlElementAttribute("EventRecords")] out EventLogRecordType[] EventRecords) {
            object[] results = this.Invoke("ReadEventLogRecords", new object[] {
                        StartIndex});
            TotalRecordCount = ((uint)(results[1]));
            NumberOfRecords = ((uint)(results[2]));
            EventRecords = ((EventLogRecordType[])(results[3]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/RemoveEventFilter", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint RemoveEventFilter(uint EventFilterHandle) {
            object[] results = this.Invoke("RemoveEventFilter", new object[] {
                        EventFilterHandle});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/SetAlertCommunityString", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetAlertCommunityString(byte Length, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] CommunityString) {
            object[] results = this.Invoke("SetAlertCommunityString", new object[] {
                        Length,
                        CommunityString});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/SetEventLogTimestampClock", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SetEventLogTimestampClock(uint CurrentTime) {
            object[] results = this.Invoke("SetEventLogTimestampClock", new object[] {
                        CurrentTime});
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/SubscribeForAlert", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SubscribeForAlert(AlertSubscriptionType SubscriptionInfo, out uint SubscriptionHandle) {
            object[] results = this.Invoke("SubscribeForAlert", new object[] {
                        SubscriptionInfo});
            SubscriptionHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/EventManager/2004/01/SubscribeForGeneralAlert", RequestNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/EventManager/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public uint SubscribeForGeneralAlert(AlertSubscriptionGeneralType SubscriptionInfo, out uint SubscriptionHandle) {
            object[] results = this.Invoke("SubscribeForGeneralAlert", new object[] {
                        SubscriptionInfo});
            SubscriptionHandle = ((uint)(results[1]));
            return ((uint)(results[0]));
        }
    }
}
