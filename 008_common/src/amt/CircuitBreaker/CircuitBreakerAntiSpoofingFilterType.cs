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
[System.Xml.Serialization.XmlIncludeAttribute(typeof(CircuitBreakerDefaultFilterType))]
public class CircuitBreakerAntiSpoofingFilterType {
    
    private bool actionEventOnMatchField;
    
    /// <remarks/>
    public bool ActionEventOnMatch {
        get {
            return this.actionEventOnMatchField;
        }
        set {
            this.actionEventOnMatchField = value;
        }
    }
}
}
