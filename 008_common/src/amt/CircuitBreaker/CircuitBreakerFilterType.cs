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
public class CircuitBreakerFilterType {
    
    private string filterNameField;
    
    private uint filterDirectionField;
    
    private bool filterProfileField;
    
    /// <remarks/>
    public string FilterName {
        get {
            return this.filterNameField;
        }
        set {
            this.filterNameField = value;
        }
    }
    
    /// <remarks/>
    public uint FilterDirection {
        get {
            return this.filterDirectionField;
        }
        set {
            this.filterDirectionField = value;
        }
    }
    
    /// <remarks/>
    public bool FilterProfile {
        get {
            return this.filterProfileField;
        }
        set {
            this.filterProfileField = value;
        }
    }
}
}
