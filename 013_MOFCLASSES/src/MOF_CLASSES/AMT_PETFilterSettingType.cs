/*
 * Describes, for XmlSerializer, a CIM filter instance keyed by InstanceID, made of two strings
 * plus byte and bool fields. None has a Specified flag, so every byte and bool is always written,
 * unset ones as 0 or false.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_PETFilterSetting: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PETFilterSetting")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_PETFilterSetting", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PETFilterSetting", IsNullable = false)]
    public class AMT_PETFilterSettingType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        public string ElementName;

        /// <summary>
        /// Each byte field is written as decimal text from 0 to 255; a reply value outside that
        /// range makes deserialization fail.
        /// </summary>
        public byte DeviceAddress;

        public bool EnableFilter;

        public byte Entity;

        public byte EntityInstance;

        public byte EventOffset;

        public byte EventSensorType;

        public byte EventSeverity;

        public byte EventSourceType;

        public byte EventType;

        public bool LogOnEvent;

        public bool OEMFilter;

        public byte PolicyID;

        public bool SendAlert;

        public byte SensorNumber;
    }
}
