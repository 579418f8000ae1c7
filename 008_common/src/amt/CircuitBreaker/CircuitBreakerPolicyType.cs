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
public class CircuitBreakerPolicyType {
    
    private string policyNameField;
    
    private ushort policyPrecedenceField;
    
    private uint[] filterCreationHandlesField;
    
    private CircuitBreakerDefaultFilterType defaultFilterField;
    
    /// <remarks/>
    public string PolicyName {
        get {
            return this.policyNameField;
        }
        set {
            this.policyNameField = value;
        }
    }
    
    /// <remarks/>
    public ushort PolicyPrecedence {
        get {
            return this.policyPrecedenceField;
        }
        set {
            this.policyPrecedenceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FilterCreationHandles")]
    public uint[] FilterCreationHandles {
        get {
            return this.filterCreationHandlesField;
        }
        set {
            this.filterCreationHandlesField = value;
        }
    }
    
    /// <remarks/>
    public CircuitBreakerDefaultFilterType DefaultFilter {
        get {
            return this.defaultFilterField;
        }
        set {
            this.defaultFilterField = value;
        }
    }
}
}
