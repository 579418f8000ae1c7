using System;

namespace MOF_CLASSES
{
    /// <summary>
    /// Marks a key field of a CIM class. WsManDirectClient.GetEndpointReference turns each field
    /// marked so into one wsman:Selector of the reference it builds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class CimKeyAttribute : Attribute
    {
    }
}
