using System;
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;
using ManageabilityStack;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="DanburySoapBinding", Namespace="http://schemas.intel.com/platform/client/Danbury/2008/01")]
public class DanburyService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    /// <remarks/>
    private System.Threading.SendOrPostCallback ManageSesOperationCompleted;
    
    /// <remarks/>
    private System.Threading.SendOrPostCallback ConfigSesOperationCompleted;
    
    /// <remarks/>
    private System.Threading.SendOrPostCallback QuerySesOperationCompleted;
    
    /// <remarks/>
    private System.Threading.SendOrPostCallback NotifySesOperationCompleted;
    
    /// <remarks/>
    public event ManageSesCompletedEventHandler ManageSesCompleted;
    
    /// <remarks/>
    public event ConfigSesCompletedEventHandler ConfigSesCompleted;
    
    /// <remarks/>
    public event QuerySesCompletedEventHandler QuerySesCompleted;
    
    /// <remarks/>
    public event NotifySesCompletedEventHandler NotifySesCompleted;

    protected object[] Invoke(string methodName, object[] parameters) {
        bool success = false;
        object[] result = null;

        AmtDebugForm.LogWebCall(this.Url, methodName, parameters, result);
        try
        {
            result = base.Invoke(methodName, parameters);
            success = true;
        }
        catch (System.Net.WebException)
        {
            AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallWarning, methodName);
        }

        if (!success)
        {
            try
            {
                result = base.Invoke(methodName, parameters);
                success = true;
            }
            catch (System.Net.WebException ex)
            {
                AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, methodName);
                AmtDebugForm.LogException(this, ex);
            }
        }

        if (!success)
        {
            result = base.Invoke(methodName, parameters);
        }

        AmtDebugForm.LogWebCall(this.Url, methodName, parameters, result);
        return result;
    }

    /// <remarks/>
    public DanburyService(string hostname) {
        this.Url = "http://" + hostname + "/DanburyService";
    }

    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Danbury/2008/01/ManageSes", RequestNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
    public uint ManageSes([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] Blob) {
        object[] results = this.Invoke("ManageSes", new object[] {
                    Blob});
        Blob = ((byte[])(results[1]));
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginManageSes(byte[] Blob, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("ManageSes", new object[] {
                    Blob}, callback, asyncState);
    }
    
    /// <remarks/>
    public uint EndManageSes(System.IAsyncResult asyncResult, out byte[] Blob) {
        object[] results = this.EndInvoke(asyncResult);
        Blob = ((byte[])(results[1]));
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public void ManageSesAsync(byte[] Blob) {
        this.ManageSesAsync(Blob, null);
    }
    
    /// <remarks/>
    public void ManageSesAsync(byte[] Blob, object userState) {
        if ((this.ManageSesOperationCompleted == null)) {
            this.ManageSesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnManageSesOperationCompleted);
        }
        this.InvokeAsync("ManageSes", new object[] {
                    Blob}, this.ManageSesOperationCompleted, userState);
    }
    
    private void OnManageSesOperationCompleted(object arg) {
        if ((this.ManageSesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.ManageSesCompleted(this, new ManageSesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Danbury/2008/01/ConfigSes", RequestNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
    public uint ConfigSes([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] ref byte[] Blob) {
        object[] results = this.Invoke("ConfigSes", new object[] {
                    Blob});
        Blob = ((byte[])(results[1]));
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginConfigSes(byte[] Blob, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("ConfigSes", new object[] {
                    Blob}, callback, asyncState);
    }
    
    /// <remarks/>
    public uint EndConfigSes(System.IAsyncResult asyncResult, out byte[] Blob) {
        object[] results = this.EndInvoke(asyncResult);
        Blob = ((byte[])(results[1]));
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public void ConfigSesAsync(byte[] Blob) {
        this.ConfigSesAsync(Blob, null);
    }
    
    /// <remarks/>
    public void ConfigSesAsync(byte[] Blob, object userState) {
        if ((this.ConfigSesOperationCompleted == null)) {
            this.ConfigSesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConfigSesOperationCompleted);
        }
        this.InvokeAsync("ConfigSes", new object[] {
                    Blob}, this.ConfigSesOperationCompleted, userState);
    }
    
    private void OnConfigSesOperationCompleted(object arg) {
        if ((this.ConfigSesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.ConfigSesCompleted(this, new ConfigSesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Danbury/2008/01/QuerySes", RequestNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
    public uint QuerySes([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] Request, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] out byte[] Response) {
        object[] results = this.Invoke("QuerySes", new object[] {
                    Request});
        Response = ((byte[])(results[1]));
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginQuerySes(byte[] Request, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("QuerySes", new object[] {
                    Request}, callback, asyncState);
    }
    
    /// <remarks/>
    public uint EndQuerySes(System.IAsyncResult asyncResult, out byte[] Response) {
        object[] results = this.EndInvoke(asyncResult);
        Response = ((byte[])(results[1]));
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public void QuerySesAsync(byte[] Request) {
        this.QuerySesAsync(Request, null);
    }
    
    /// <remarks/>
    public void QuerySesAsync(byte[] Request, object userState) {
        if ((this.QuerySesOperationCompleted == null)) {
            this.QuerySesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnQuerySesOperationCompleted);
        }
        this.InvokeAsync("QuerySes", new object[] {
                    Request}, this.QuerySesOperationCompleted, userState);
    }
    
    private void OnQuerySesOperationCompleted(object arg) {
        if ((this.QuerySesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.QuerySesCompleted(this, new QuerySesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.intel.com/platform/client/Danbury/2008/01/NotifySes", RequestNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", ResponseNamespace="http://schemas.intel.com/platform/client/Danbury/2008/01", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("StatusCode")]
    public uint NotifySes(uint State) {
        object[] results = this.Invoke("NotifySes", new object[] {
                    State});
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginNotifySes(uint State, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("NotifySes", new object[] {
                    State}, callback, asyncState);
    }
    
    /// <remarks/>
    public uint EndNotifySes(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((uint)(results[0]));
    }
    
    /// <remarks/>
    public void NotifySesAsync(uint State) {
        this.NotifySesAsync(State, null);
    }
    
    /// <remarks/>
    public void NotifySesAsync(uint State, object userState) {
        if ((this.NotifySesOperationCompleted == null)) {
            this.NotifySesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNotifySesOperationCompleted);
        }
        this.InvokeAsync("NotifySes", new object[] {
                    State}, this.NotifySesOperationCompleted, userState);
    }
    
    private void OnNotifySesOperationCompleted(object arg) {
        if ((this.NotifySesCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.NotifySesCompleted(this, new NotifySesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ManageSesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal ManageSesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uint Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uint)(this.results[0]));
        }
    }
    
    /// <remarks/>
    public byte[] Blob {
        get {
            this.RaiseExceptionIfNecessary();
            return ((byte[])(this.results[1]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void ManageSesCompletedEventHandler(object sender, ManageSesCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ConfigSesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal ConfigSesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uint Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uint)(this.results[0]));
        }
    }
    
    /// <remarks/>
    public byte[] Blob {
        get {
            this.RaiseExceptionIfNecessary();
            return ((byte[])(this.results[1]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void ConfigSesCompletedEventHandler(object sender, ConfigSesCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class QuerySesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal QuerySesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uint Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uint)(this.results[0]));
        }
    }
    
    /// <remarks/>
    public byte[] Response {
        get {
            this.RaiseExceptionIfNecessary();
            return ((byte[])(this.results[1]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void QuerySesCompletedEventHandler(object sender, QuerySesCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class NotifySesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal NotifySesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public uint Result {
        get {
            this.RaiseExceptionIfNecessary();
            return ((uint)(this.results[0]));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void NotifySesCompletedEventHandler(object sender, NotifySesCompletedEventArgs e);
