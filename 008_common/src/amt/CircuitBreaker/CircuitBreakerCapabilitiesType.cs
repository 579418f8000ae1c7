using System;
using System.Xml.Serialization;

namespace common.amt.CircuitBreaker
{
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/2004/12/management/PC/CircuitBreaker")]
public class CircuitBreakerCapabilitiesType {
    
    private uint hardwareIDField;
    
    private uint maxSupportedFiltersField;
    
    private uint maxSupportedPoliciesField;
    
    /// <remarks/>
    public uint HardwareID {
        get {
            return this.hardwareIDField;
        }
        set {
            this.hardwareIDField = value;
        }
    }
    
    /// <remarks/>
    public uint MaxSupportedFilters {
        get {
            return this.maxSupportedFiltersField;
        }
        set {
            this.maxSupportedFiltersField = value;
        }
    }
    
    /// <remarks/>
    public uint MaxSupportedPolicies {
        get {
            return this.maxSupportedPoliciesField;
        }
        set {
            this.maxSupportedPoliciesField = value;
        }
    }
}
}
