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
public class CircuitBreakerFilterInfoType {
    
    private CircuitBreakerFilterType filterField;
    
    private uint filterCreationHandleField;
    
    /// <remarks/>
    public CircuitBreakerFilterType Filter {
        get {
            return this.filterField;
        }
        set {
            this.filterField = value;
        }
    }
    
    /// <remarks/>
    public uint FilterCreationHandle {
        get {
            return this.filterCreationHandleField;
        }
        set {
            this.filterCreationHandleField = value;
        }
    }
}
}
