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
public class CircuitBreakerPolicyInfoType
{
    
    private CircuitBreakerPolicyType policyField;
    
    private uint policyCreationHandleField;
    
    /// <remarks/>
    public CircuitBreakerPolicyType Policy
    {
        get
        {
            return this.policyField;
        }
        set
        {
            this.policyField = value;
        }
    }
    
    /// <remarks/>
    public uint PolicyCreationHandle
    {
        get
        {
            return this.policyCreationHandleField;
        }
        set
        {
            this.policyCreationHandleField = value;
        }
    }
}
}
