/*
 * Gives XmlSerializer the shape of an AMT_EACCredentialContext root element in its namespace,
 * holding two endpoint-reference fields, both marked CimKey, with no Specified flags, so each is
 * written whenever it is non-null.
 */
using System;

namespace MOF_CLASSES
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EACCredentialContext")]
    [System.Serializable()]
    [System.Xml.Serialization.XmlRootAttribute("AMT_EACCredentialContext", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EACCredentialContext", IsNullable = false)]

    public class AMT_EACCredentialContextType
    {
        /// EndpointReferenceType
        [CimKey]
        public EndpointReferenceType ElementInContext;

        /// EndpointReferenceType
        [CimKey]
        public EndpointReferenceType ElementProvidingContext;
    }
}
