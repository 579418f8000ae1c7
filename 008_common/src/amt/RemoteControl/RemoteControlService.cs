namespace common.amt.RemoteControl {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RemoteControlSoapBinding", Namespace="http://schemas.intel.com/platform/client/RemoteControl/2004/01")]
    public class RemoteControlService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetRemoteControlCapabilitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoteControlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSystemPowerStateOperationCompleted;
        
        public event GetRemoteControlCapabilitiesCompletedEventHandler GetRemoteControlCapabilitiesCompleted;
        
        public event RemoteControlCompletedEventHandler RemoteControlCompleted;
        
        public event GetSystemPowerStateCompletedEventHandler GetSystemPowerStateCompleted;
        
        public RemoteControlService() {
            this.Url = "http://hostname:16992/RemoteControlService";
        }

        public RemoteControlService(string hostname) {
            this.Url = "http://" + hostname + "/RemoteControlService";
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteControl/2004/01/GetRemoteControlCa" +
            "pabilities", RequestNamespace="http://schemas.intel.com/platform/client/RemoteControl/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteControl/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public uint GetRemoteControlCapabilities(out uint IanaOemNumber, out uint OemDefinedCapabilities, out ushort SpecialCommandsSupported, out byte SystemCapabilitiesSupported, out uint SystemFirmwareCapabilities) {
            object[] results = this.Invoke("GetRemoteControlCapabilities", new object[0]);
            IanaOemNumber = ((uint)(results[1]));
            OemDefinedCapabilities = ((uint)(results[2]));
            SpecialCommandsSupported = ((ushort)(results[3]));
            SystemCapabilitiesSupported = ((byte)(results[4]));
            SystemFirmwareCapabilities = ((uint)(results[5]));
            return ((uint)(results[0]));
        }
        
        public void GetRemoteControlCapabilitiesAsync() {
            this.GetRemoteControlCapabilitiesAsync(null);
        }
        
        public void GetRemoteControlCapabilitiesAsync(object userState) {
            if ((this.GetRemoteControlCapabilitiesOperationCompleted == null)) {
                this.GetRemoteControlCapabilitiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetRemoteControlCapabilitiesOperationCompleted);
            }
            this.InvokeAsync("GetRemoteControlCapabilities", new object[0], this.GetRemoteControlCapabilitiesOperationCompleted, userState);
        }
        
        private void OnGetRemoteControlCapabilitiesOperationCompleted(object arg) {
            if ((this.GetRemoteControlCapabilitiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetRemoteControlCapabilitiesCompleted(this, new GetRemoteControlCapabilitiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteControl/2004/01/RemoteControl", RequestNamespace="http://schemas.intel.com/platform/client/RemoteControl/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteControl/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public uint RemoteControl(byte Command, uint IanaOemNumber, byte SpecialCommand, [System.Xml.Serialization.XmlIgnoreAttribute()] bool SpecialCommandSpecified, ushort SpecialCommandParameter, [System.Xml.Serialization.XmlIgnoreAttribute()] bool SpecialCommandParameterSpecified, ushort BootOptions, [System.Xml.Serialization.XmlIgnoreAttribute()] bool BootOptionsSpecified, ushort OEMparameters, [System.Xml.Serialization.XmlIgnoreAttribute()] bool OEMparametersSpecified) {
            object[] results = this.Invoke("RemoteControl", new object[] {
                        Command,
                        IanaOemNumber,
                        SpecialCommand,
                        SpecialCommandSpecified,
                        SpecialCommandParameter,
                        SpecialCommandParameterSpecified,
                        BootOptions,
                        BootOptionsSpecified,
                        OEMparameters,
                        OEMparametersSpecified});
            return ((uint)(results[0]));
        }
        
        public void RemoteControlAsync(byte Command, uint IanaOemNumber, byte SpecialCommand, bool SpecialCommandSpecified, ushort SpecialCommandParameter, bool SpecialCommandParameterSpecified, ushort BootOptions, bool BootOptionsSpecified, ushort OEMparameters, bool OEMparametersSpecified) {
            this.RemoteControlAsync(Command, IanaOemNumber, SpecialCommand, SpecialCommandSpecified, SpecialCommandParameter, SpecialCommandParameterSpecified, BootOptions, BootOptionsSpecified, OEMparameters, OEMparametersSpecified, null);
        }
        
        public void RemoteControlAsync(byte Command, uint IanaOemNumber, byte SpecialCommand, bool SpecialCommandSpecified, ushort SpecialCommandParameter, bool SpecialCommandParameterSpecified, ushort BootOptions, bool BootOptionsSpecified, ushort OEMparameters, bool OEMparametersSpecified, object userState) {
            if ((this.RemoteControlOperationCompleted == null)) {
                this.RemoteControlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoteControlOperationCompleted);
            }
            this.InvokeAsync("RemoteControl", new object[] {
                        Command,
                        IanaOemNumber,
                        SpecialCommand,
                        SpecialCommandSpecified,
                        SpecialCommandParameter,
                        SpecialCommandParameterSpecified,
                        BootOptions,
                        BootOptionsSpecified,
                        OEMparameters,
                        OEMparametersSpecified}, this.RemoteControlOperationCompleted, userState);
        }
        
        private void OnRemoteControlOperationCompleted(object arg) {
            if ((this.RemoteControlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RemoteControlCompleted(this, new RemoteControlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/RemoteControl/2004/01/GetSystemPowerState" +
            "", RequestNamespace="http://schemas.intel.com/platform/client/RemoteControl/2004/01", ResponseNamespace="http://schemas.intel.com/platform/client/RemoteControl/2004/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Status")]
        public uint GetSystemPowerState(out uint SystemPowerState) {
            object[] results = this.Invoke("GetSystemPowerState", new object[0]);
            SystemPowerState = ((uint)(results[1]));
            return ((uint)(results[0]));
        }
        
        public void GetSystemPowerStateAsync() {
            this.GetSystemPowerStateAsync(null);
        }
        
        public void GetSystemPowerStateAsync(object userState) {
            if ((this.GetSystemPowerStateOperationCompleted == null)) {
                this.GetSystemPowerStateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSystemPowerStateOperationCompleted);
            }
            this.InvokeAsync("GetSystemPowerState", new object[0], this.GetSystemPowerStateOperationCompleted, userState);
        }
        
        private void OnGetSystemPowerStateOperationCompleted(object arg) {
            if ((this.GetSystemPowerStateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSystemPowerStateCompleted(this, new GetSystemPowerStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
