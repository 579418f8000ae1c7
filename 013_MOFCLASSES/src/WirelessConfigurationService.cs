using System;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using MOF_CLASSES;
using ManageabilityStack;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="WirelessConfigurationSoapBinding", Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
public class WirelessConfigurationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
	private System.Threading.SendOrPostCallback AddWirelessProfileOperationCompleted;
    
	private System.Threading.SendOrPostCallback GetWirelessProfileOperationCompleted;
    
	private System.Threading.SendOrPostCallback RemoveWirelessProfileOperationCompleted;
    
	private System.Threading.SendOrPostCallback UpdateWirelessProfileOperationCompleted;
    
	private System.Threading.SendOrPostCallback EnumerateWirelessProfilesOperationCompleted;
    
	private System.Threading.SendOrPostCallback GetWirelessCapabilitiesOperationCompleted;
    
	private System.Threading.SendOrPostCallback GetWirelessSettingsOperationCompleted;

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
	public WirelessConfigurationService(string hostname) {
		this.Url = "http://" + hostname + "/WirelessConfigurationService";
	}

	/// <remarks/>
	public event AddWirelessProfileCompletedEventHandler AddWirelessProfileCompleted;

	/// <remarks/>
	public event GetWirelessProfileCompletedEventHandler GetWirelessProfileCompleted;

	/// <remarks/>
	public event RemoveWirelessProfileCompletedEventHandler RemoveWirelessProfileCompleted;

	/// <remarks/>
	public event UpdateWirelessProfileCompletedEventHandler UpdateWirelessProfileCompleted;

	/// <remarks/>
	public event EnumerateWirelessProfilesCompletedEventHandler EnumerateWirelessProfilesCompleted;

	/// <remarks/>
	public event GetWirelessCapabilitiesCompletedEventHandler GetWirelessCapabilitiesCompleted;

	/// <remarks/>
	public event GetWirelessSettingsCompletedEventHandler GetWirelessSettingsCompleted;

	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/AddWirelessProf" +
		"ile", RequestElementName="AddWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElementAttribute("Status")]
	public uint AddWirelessProfile(ProfileType Profile) {
		object[] results = this.Invoke("AddWirelessProfile", new object[] {
					Profile});
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public System.IAsyncResult BeginAddWirelessProfile(ProfileType Profile, System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("AddWirelessProfile", new object[] {
					Profile}, callback, asyncState);
	}

	/// <remarks/>
	public uint EndAddWirelessProfile(System.IAsyncResult asyncResult) {
		object[] results = this.EndInvoke(asyncResult);
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public void AddWirelessProfileAsync(ProfileType Profile) {
		this.AddWirelessProfileAsync(Profile, null);
	}

	/// <remarks/>
	public void AddWirelessProfileAsync(ProfileType Profile, object userState) {
		if ((this.AddWirelessProfileOperationCompleted == null)) {
			this.AddWirelessProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddWirelessProfileOperationCompleted);
		}
		this.InvokeAsync("AddWirelessProfile", new object[] {
					Profile}, this.AddWirelessProfileOperationCompleted, userState);
	}

	private void OnAddWirelessProfileOperationCompleted(object arg) {
		if ((this.AddWirelessProfileCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.AddWirelessProfileCompleted(this, new AddWirelessProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/GetWireless" +
		"Profile", RequestElementName="GetWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElementAttribute("Status")]
	public uint GetWirelessProfile(string ProfileName, out ProfileType Profile) {
		object[] results = this.Invoke("GetWirelessProfile", new object[] {
					ProfileName});
		Profile = ((ProfileType)(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public System.IAsyncResult BeginGetWirelessProfile(string ProfileName, System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("GetWirelessProfile", new object[] {
					ProfileName}, callback, asyncState);
	}

	/// <remarks/>
	public uint EndGetWirelessProfile(System.IAsyncResult asyncResult, out ProfileType Profile) {
		object[] results = this.EndInvoke(asyncResult);
		Profile = ((ProfileType)(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public void GetWirelessProfileAsync(string ProfileName) {
		this.GetWirelessProfileAsync(ProfileName, null);
	}

	/// <remarks/>
	public void GetWirelessProfileAsync(string ProfileName, object userState) {
		if ((this.GetWirelessProfileOperationCompleted == null)) {
			this.GetWirelessProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWirelessProfileOperationCompleted);
		}
		this.InvokeAsync("GetWirelessProfile", new object[] {
					ProfileName}, this.GetWirelessProfileOperationCompleted, userState);
	}

	private void OnGetWirelessProfileOperationCompleted(object arg) {
		if ((this.GetWirelessProfileCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.GetWirelessProfileCompleted(this, new GetWirelessProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/RemoveWire" +
		"lessProfile", RequestElementName="RemoveWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElementAttribute("Status")]
	public uint RemoveWirelessProfile(string ProfileName) {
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
	public void RemoveWirelessProfileAsync(string ProfileName) {
		this.RemoveWirelessProfileAsync(ProfileName, null);
	}

	/// <remarks/>
	public void RemoveWirelessProfileAsync(string ProfileName, object userState) {
		if ((this.RemoveWirelessProfileOperationCompleted == null)) {
			this.RemoveWirelessProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveWirelessProfileOperationCompleted);
		}
		this.InvokeAsync("RemoveWirelessProfile", new object[] {
					ProfileName}, this.RemoveWirelessProfileOperationCompleted, userState);
	}

	private void OnRemoveWirelessProfileOperationCompleted(object arg) {
		if ((this.RemoveWirelessProfileCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.RemoveWirelessProfileCompleted(this, new RemoveWirelessProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/UpdateWire" +
		"lessProfile", RequestElementName="UpdateWirelessProfileRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElementAttribute("Status")]
	public uint UpdateWirelessProfile(ProfileType Profile) {
		object[] results = this.Invoke("UpdateWirelessProfile", new object[] {
					Profile});
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public System.IAsyncResult BeginUpdateWirelessProfile(ProfileType Profile, System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("UpdateWirelessProfile", new object[] {
					Profile}, callback, asyncState);
	}

	/// <remarks/>
	public uint EndUpdateWirelessProfile(System.IAsyncResult asyncResult) {
		object[] results = this.EndInvoke(asyncResult);
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public void UpdateWirelessProfileAsync(ProfileType Profile) {
		this.UpdateWirelessProfileAsync(Profile, null);
	}

	/// <remarks/>
	public void UpdateWirelessProfileAsync(ProfileType Profile, object userState) {
		if ((this.UpdateWirelessProfileOperationCompleted == null)) {
			this.UpdateWirelessProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateWirelessProfileOperationCompleted);
		}
		this.InvokeAsync("UpdateWirelessProfile", new object[] {
					Profile}, this.UpdateWirelessProfileOperationCompleted, userState);
	}

	private void OnUpdateWirelessProfileOperationCompleted(object arg) {
		if ((this.UpdateWirelessProfileCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.UpdateWirelessProfileCompleted(this, new UpdateWirelessProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/Enumerate" +
		"WirelessProfiles", RequestElementName="EnumerateWirelessProfilesRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElementAttribute("Status")]
	public uint EnumerateWirelessProfiles(
				[System.Xml.Serialization.XmlElementAttribute("ProfilesNames")] out string[] ProfilesNames) {
		object[] results = this.Invoke("EnumerateWirelessProfiles", new object[0]);
		ProfilesNames = ((string[])(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public System.IAsyncResult BeginEnumerateWirelessProfiles(System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("EnumerateWirelessProfiles", new object[0], callback, asyncState);
	}

	/// <remarks/>
	public uint EndEnumerateWirelessProfiles(System.IAsyncResult asyncResult, out string[] ProfilesNames) {
		object[] results = this.EndInvoke(asyncResult);
		ProfilesNames = ((string[])(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public void EnumerateWirelessProfilesAsync() {
		this.EnumerateWirelessProfilesAsync(null);
	}

	/// <remarks/>
	public void EnumerateWirelessProfilesAsync(object userState) {
		if ((this.EnumerateWirelessProfilesOperationCompleted == null)) {
			this.EnumerateWirelessProfilesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnumerateWirelessProfilesOperationCompleted);
		}
		this.InvokeAsync("EnumerateWirelessProfiles", new object[0], this.EnumerateWirelessProfilesOperationCompleted, userState);
	}

	private void OnEnumerateWirelessProfilesOperationCompleted(object arg) {
		if ((this.EnumerateWirelessProfilesCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.EnumerateWirelessProfilesCompleted(this, new EnumerateWirelessProfilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/GetWireless" +
		"Capabilities", RequestElementName="GetWirelessCapabilitiesRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElementAttribute("Status")]
	public uint GetWirelessCapabilities(
				[System.Xml.Serialization.XmlArrayItemAttribute("SupportedFeatures", IsNullable=false)] out FeatureType[] WirelessCapabilities) {
		object[] results = this.Invoke("GetWirelessCapabilities", new object[0]);
		WirelessCapabilities = ((FeatureType[])(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public System.IAsyncResult BeginGetWirelessCapabilities(System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("GetWirelessCapabilities", new object[0], callback, asyncState);
	}

	/// <remarks/>
	public uint EndGetWirelessCapabilities(System.IAsyncResult asyncResult, out FeatureType[] WirelessCapabilities) {
		object[] results = this.EndInvoke(asyncResult);
		WirelessCapabilities = ((FeatureType[])(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public void GetWirelessCapabilitiesAsync() {
		this.GetWirelessCapabilitiesAsync(null);
	}

	/// <remarks/>
	public void GetWirelessCapabilitiesAsync(object userState) {
		if ((this.GetWirelessCapabilitiesOperationCompleted == null)) {
			this.GetWirelessCapabilitiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWirelessCapabilitiesOperationCompleted);
		}
		this.InvokeAsync("GetWirelessCapabilities", new object[0], this.GetWirelessCapabilitiesOperationCompleted, userState);
	}

	private void OnGetWirelessCapabilitiesOperationCompleted(object arg) {
		if ((this.GetWirelessCapabilitiesCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.GetWirelessCapabilitiesCompleted(this, new GetWirelessCapabilitiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01/GetWireless" +
		"Settings", RequestElementName="GetWirelessSettingsRequest", RequestNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", ResponseNamespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	[return: System.Xml.Serialization.XmlElementAttribute("Status")]
	public uint GetWirelessSettings(out WirelessSettingsType WirelessSettings) {
		object[] results = this.Invoke("GetWirelessSettings", new object[0]);
		WirelessSettings = ((WirelessSettingsType)(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public System.IAsyncResult BeginGetWirelessSettings(System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("GetWirelessSettings", new object[0], callback, asyncState);
	}

	/// <remarks/>
	public uint EndGetWirelessSettings(System.IAsyncResult asyncResult, out WirelessSettingsType WirelessSettings) {
		object[] results = this.EndInvoke(asyncResult);
		WirelessSettings = ((WirelessSettingsType)(results[1]));
		return ((uint)(results[0]));
	}

	/// <remarks/>
	public void GetWirelessSettingsAsync() {
		this.GetWirelessSettingsAsync(null);
	}

	/// <remarks/>
	public void GetWirelessSettingsAsync(object userState) {
		if ((this.GetWirelessSettingsOperationCompleted == null)) {
			this.GetWirelessSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWirelessSettingsOperationCompleted);
		}
		this.InvokeAsync("GetWirelessSettings", new object[0], this.GetWirelessSettingsOperationCompleted, userState);
	}

	private void OnGetWirelessSettingsOperationCompleted(object arg) {
		if ((this.GetWirelessSettingsCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.GetWirelessSettingsCompleted(this, new GetWirelessSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}

	/// <remarks/>
	public new void CancelAsync(object userState) {
		base.CancelAsync(userState);
	}
}
