/*
 * Describes one message-log instance for XmlSerializer, and its nested classes hold the input and
 * output bodies of its log operations. The outer class maps each field to an element under the
 * AMT_MessageLog root. Optional scalars are gated by a matching XmlIgnore'd Specified flag, while
 * arrays and reference fields without one are written when non-null. Each nested class declares
 * its own root element in the same namespace, so it can be serialized or read alone as a request
 * or reply body. Several carry an IterationIdentifier string, so a caller can pass the value from
 * one reply into the next request.
 */
namespace MOF_CLASSES
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_MessageLog", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
    public class AMT_MessageLogType
    {
        /// <summary>
        /// XmlElement on an array drops the wrapper element, so an array of three values is written
        /// as three sibling Capabilities elements. A null array writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Capabilities")]
        public ushort[] Capabilities;

        [System.Xml.Serialization.XmlElement("CapabilitiesDescriptions")]
        public string[] CapabilitiesDescriptions;

        public string Caption;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CaptionSpecified;

        /// <summary>
        /// Value fields like this are written only when CharacterSetSpecified is true, so assigning
        /// CharacterSet alone sends nothing. XmlSerializer finds the flag by its exact name, so
        /// renaming either field quietly breaks the pairing.
        /// </summary>
        public ushort CharacterSet;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CharacterSetSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// CreationClassName and Name carry the CimKey tag and have no Specified flag. As strings,
        /// they are left out of the output when null.
        /// </summary>
        [CimKey]
        public string CreationClassName;

        /// <summary>
        /// Typed ulong, so text that is negative or above 18446744073709551615 makes
        /// deserialization throw.
        /// </summary>
        public ulong CurrentNumberOfRecords;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CurrentNumberOfRecordsSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledStateSpecified;

        public string HeaderFormat;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HeaderFormatSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HealthStateSpecified;

        /// <summary>
        /// Date and time values here are plain strings, so no format is checked on either read or
        /// write.
        /// </summary>
        public string InstallDate;

        [System.Xml.Serialization.XmlIgnore()]
        public bool InstallDateSpecified;

        /// <summary>
        /// IsFrozenSpecified false means the element was absent; it does not mean IsFrozen is
        /// false.
        /// </summary>
        public bool IsFrozen;

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsFrozenSpecified;

        public ushort LastChange;

        [System.Xml.Serialization.XmlIgnore()]
        public bool LastChangeSpecified;

        public ushort LogState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool LogStateSpecified;

        public ulong MaxLogSize;

        [System.Xml.Serialization.XmlIgnore()]
        public bool MaxLogSizeSpecified;

        public ulong MaxNumberOfRecords;

        [System.Xml.Serialization.XmlIgnore()]
        public bool MaxNumberOfRecordsSpecified;

        public ulong MaxRecordSize;

        [System.Xml.Serialization.XmlIgnore()]
        public bool MaxRecordSizeSpecified;

        [CimKey]
        public string Name;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherEnabledStateSpecified;

        public string OtherPolicyDescription;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherPolicyDescriptionSpecified;

        public ushort OverwritePolicy;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OverwritePolicySpecified;

        /// <summary>
        /// Typed byte, so it holds 0 to 255, and no range check is made here.
        /// </summary>
        public byte PercentageNearFull;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PercentageNearFullSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryStatusSpecified;

        public string RecordHeaderFormat;

        [System.Xml.Serialization.XmlIgnore()]
        public bool RecordHeaderFormatSpecified;

        public ulong RecordLastChanged;

        [System.Xml.Serialization.XmlIgnore()]
        public bool RecordLastChangedSpecified;

        /// <summary>
        /// This instance-level RequestedState is separate from the one in RequestStateChange_INPUT,
        /// and each has its own Specified flag.
        /// </summary>
        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool RequestedStateSpecified;

        public ulong SizeOfHeader;

        [System.Xml.Serialization.XmlIgnore()]
        public bool SizeOfHeaderSpecified;

        public ulong SizeOfRecordHeader;

        [System.Xml.Serialization.XmlIgnore()]
        public bool SizeOfRecordHeaderSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        public string TimeOfLastChange;

        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeOfLastChangeSpecified;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeOfLastStateChangeSpecified;

        public string TimeWhenOutdated;

        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeWhenOutdatedSpecified;

        /// <summary>
        /// AnonymousType keeps this nested class from producing a named schema type, and its
        /// XmlRoot names the element used when it is serialized alone. The other nested classes
        /// follow the same pattern.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("CancelIteration_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class CancelIteration_INPUT
        {
            /// <summary>
            /// Written only when IterationIdentifierSpecified is true, even if the string is set.
            /// </summary>
            [XmlElement(ElementName="IterationIdentifier")]
            public string IterationIdentifier;

            [System.Xml.Serialization.XmlIgnore()]
            public bool IterationIdentifierSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("CancelIteration_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class CancelIteration_OUTPUT
        {
            /// <summary>
            /// ReturnValue has no Specified flag, so it is always written, 0 included. It reads as
            /// 0 when the element is absent.
            /// </summary>
            [XmlElement(ElementName="ReturnValue")]
            public uint ReturnValue;
        }

        /// <summary>
        /// The namespace literal is split across lines but joined at compile time, giving the same
        /// namespace as the outer class.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RequestStateChange_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageL" +
            "og", IsNullable = false)]
        [SerializableAttribute()]
        public class RequestStateChange_INPUT
        {
            /// <summary>
            /// Both members are optional, so a request with neither flag set serializes to an empty
            /// RequestStateChange_INPUT element.
            /// </summary>
            public ushort RequestedState;

            [System.Xml.Serialization.XmlIgnore()]
            public bool RequestedStateSpecified;

            public string TimeoutPeriod;

            [System.Xml.Serialization.XmlIgnore()]
            public bool TimeoutPeriodSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RequestStateChange_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_Messag" +
            "eLog", IsNullable = false)]
        [SerializableAttribute()]
        public class RequestStateChange_OUTPUT
        {
            /// <summary>
            /// Serialized as a nested element, and only when JobSpecified is true.
            /// </summary>
            public EndpointReferenceType Job;

            [System.Xml.Serialization.XmlIgnore()]
            public bool JobSpecified;

            public uint ReturnValue;
        }

        /// <summary>
        /// Has no members, so it serializes to an empty ClearLog_INPUT root element. The same holds
        /// for PositionToFirstRecord_INPUT.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ClearLog_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class ClearLog_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ClearLog_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class ClearLog_OUTPUT
        {
            [XmlElement(ElementName="ReturnValue")]
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetRecords_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class GetRecords_INPUT
        {
            /// <summary>
            /// Unlike CancelIteration_INPUT, this field has no Specified flag: a null identifier is
            /// omitted, and a set one is always written.
            /// </summary>
            [XmlElement(ElementName="IterationIdentifier")]
            public string IterationIdentifier;

            /// <summary>
            /// Always written, since a uint cannot be null and there is no Specified flag, so
            /// leaving it unset sends 0.
            /// </summary>
            public uint MaxReadRecords;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetRecords_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class GetRecords_OUTPUT
        {
            public string IterationIdentifier;

            /// <summary>
            /// If NoMoreRecordsSpecified is false after reading, the reply had no NoMoreRecords
            /// element, and NoMoreRecords is just its default false.
            /// </summary>
            public bool NoMoreRecords;

            [System.Xml.Serialization.XmlIgnore()]
            public bool NoMoreRecordsSpecified;

            /// <summary>
            /// Records arrive as repeated RecordArray elements with no wrapper, and each is kept as
            /// a string without further parsing.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName="RecordArray")]
            public string[] RecordArray;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetRecord_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class GetRecord_INPUT
        {
            [XmlElement(ElementName="IterationIdentifier")]
            public string IterationIdentifier;

            /// <summary>
            /// Sent only when PositionToNextSpecified is true; otherwise the element is left out
            /// and PositionToNext is ignored.
            /// </summary>
            public bool PositionToNext;

            [System.Xml.Serialization.XmlIgnore()]
            public bool PositionToNextSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetRecord_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class GetRecord_OUTPUT
        {
            [XmlElement(ElementName="IterationIdentifier")]
            public string IterationIdentifier;

            /// <summary>
            /// RecordNumber is ulong here but long in PositionAtRecord_INPUT and
            /// PositionAtRecord_OUTPUT, so copying between them needs a cast. Values above
            /// 9223372036854775807 do not fit the long.
            /// </summary>
            public ulong RecordNumber;

            /// <summary>
            /// Carried as base64 text, encoded on write and decoded on read; for example, the bytes
            /// 1, 2, 3 become AQID. A null array is omitted.
            /// </summary>
            [System.Xml.Serialization.XmlElement(DataType="base64Binary", ElementName="RecordData")]
            public byte[] RecordData;

            [XmlElement(ElementName="ReturnValue")]
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("PositionAtRecord_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageL" +
            "og", IsNullable = false)]
        [SerializableAttribute()]
        public class PositionAtRecord_INPUT
        {
            [XmlElement(ElementName="IterationIdentifier")]
            public string IterationIdentifier;

            /// <summary>
            /// MoveAbsolute and RecordNumber have no Specified flags, so both are always sent.
            /// RecordNumber is a signed long, so negative values can be written.
            /// </summary>
            public bool MoveAbsolute;

            public long RecordNumber;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("PositionAtRecord_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_Messag" +
            "eLog", IsNullable = false)]
        [SerializableAttribute()]
        public class PositionAtRecord_OUTPUT
        {
            [XmlElement(ElementName="IterationIdentifier")]
            public string IterationIdentifier;

            public long RecordNumber;

            [XmlElement(ElementName="ReturnValue")]
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("PositionToFirstRecord_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_Mess" +
            "ageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class PositionToFirstRecord_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("PositionToFirstRecord_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_Mes" +
            "sageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class PositionToFirstRecord_OUTPUT
        {
            [XmlElement(ElementName="IterationIdentifier")]
            public string IterationIdentifier;

            /// <summary>
            /// Because this flag exists, IterationIdentifier is written only when the flag is true.
            /// After reading, the flag shows whether the reply had the element.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore()]
            public bool IterationIdentifierSpecified;

            [XmlElement(ElementName="ReturnValue")]
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("FreezeLog_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class FreezeLog_INPUT
        {
            /// <summary>
            /// Always sent, so leaving it unset sends false.
            /// </summary>
            public bool Freeze;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("FreezeLog_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MessageLog", IsNullable = false)]
        [SerializableAttribute()]
        public class FreezeLog_OUTPUT
        {
            [XmlElement(ElementName="ReturnValue")]
            public uint ReturnValue;
        }
    }
}
