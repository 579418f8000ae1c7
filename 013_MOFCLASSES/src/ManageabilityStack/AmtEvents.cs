/*
 * Turns device data into display records and listens for alerts. AmtEvent and AmtEventSensor copy
 * fields out of either a SOAP record or a WS-Man instance, and their text forms come from the
 * AmtEventData lookup tables. TrapListener binds a UDP socket and runs a background thread that
 * receives datagrams. For each datagram it pulls the last OCTET STRING out of the BER encoding and
 * raises AmtNetworkEvent with an AmtAlert built from those bytes, and AmtAlert reads the sequence
 * number out of them. Start must come before any event is raised, and Stop ends the thread by
 * closing the shared socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ManageabilityStack
{
    /// <summary>
    /// One record of the device's event log, from SOAP (EventLogRecordType) or WS-Man
    /// (AMT_EventLogEntryType).
    /// </summary>
    public class AmtEvent
    {
        /// <summary>
        /// Both constructors produce a UTC value here; ToString converts it to local time for
        /// display.
        /// </summary>
        public DateTime TimeStamp;
        public byte DeviceAddress;
        public byte EventSensorType;
        public byte EventType;
        public byte EventOffset;
        public byte EventSourceType;
        public byte EventSeverity;
        public byte SensorNumber;
        public byte Entity;
        public byte EntityInstance;
        public byte[] EventData;

        public AmtEvent(EventLogRecordType record)
        {
            // record.TimeStamp counts seconds from the Unix epoch in UTC; for example 86400 gives
            // a time exactly one day after the epoch.
            TimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(record.TimeStamp);
            DeviceAddress = record.DeviceAddress;
            EventSensorType = record.EventSensorType;
            EventType = record.EventType;
            EventOffset = record.EventOffset;
            EventSourceType = record.EventSourceType;
            EventSeverity = record.EventSeverity;
            SensorNumber = record.SensorNumber;
            Entity = record.Entity;
            EntityInstance = record.EntityInstance;
            EventData = record.EventData;
        }

        public AmtEvent(MOF_CLASSES.AMT_EventLogEntryType entry)
        {
            // The WS-Man timestamp arrives as a string; when it does not parse, TryParse leaves
            // TimeStamp at DateTime.MinValue and its false result is not checked.
            DateTime.TryParse(entry.CreationTimeStamp, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out TimeStamp);
            DeviceAddress = entry.DeviceAddress;
            EventSensorType = entry.EventSensorType;
            EventOffset = entry.EventOffset;
            Entity = entry.Entity;
            EntityInstance = entry.EntityInstance;
            EventData = entry.EventData;
        }

        public override string ToString()
        {
            // Gives local time, entity name and sensor type name; codes outside the tables come
            // out as "Entity n" or "Sensor type n".
            return TimeStamp.ToLocalTime() + " " + AmtEventData.GetEntityTypeStr(Entity) + ", " + AmtEventData.GetEventSensorTypeStr(EventSensorType);
        }
    }

    /// <summary>
    /// A sensor of the device, from WS-Man (CIM_SensorType) or SOAP (SensorAttributesType).
    /// </summary>
    public class AmtEventSensor
    {
        public string Name;
        public byte SensorType;
        public byte Entity;
        public byte EntityInstance;

        public AmtEventSensor(MOF_CLASSES.CIM_SensorType sensor)
        {
            Name = sensor.ElementName;
            // The cast narrows the WS-Man sensor type to a byte; Entity and EntityInstance stay 0
            // on this path.
            SensorType = (byte)sensor.SensorType;
        }

        public AmtEventSensor(SensorAttributesType attributes)
        {
            SensorType = attributes.SensorType;
            Entity = attributes.EntityId;
            EntityInstance = attributes.EntityInstance;
            // SOAP attributes carry no name, so one is built from the codes, e.g. entity 3 and
            // sensor type 1 give "Processor, Temperature".
            Name = AmtEventData.GetEntityTypeStr(Entity) + ", " + AmtEventData.GetEventSensorTypeStr(SensorType);
        }

        public override string ToString() { return Name; }
    }

    /// <summary>
    /// Names of the IPMI platform event codes used in event filters and event records.
    /// </summary>
    public class AmtEventData
    {
        /// <summary>
        /// Indexed by entity code, covering codes 0 to 11; higher codes fall to the special cases
        /// in GetEntityTypeStr.
        /// </summary>
        private static readonly string[] EntityNames = { "Unspecified", "Other", "Unknown", "Processor", "Disk", "Peripheral bay", "System management module", "System board", "Memory module", "Processor module", "Power supply", "Add-in card" };
        /// <summary>
        /// Indexed by sensor type code, covering codes 0 to 41.
        /// </summary>
        private static readonly string[] SensorTypeNames = { "Reserved", "Temperature", "Voltage", "Current", "Fan", "Physical security", "Platform security", "Processor", "Power supply", "Power unit", "Cooling device", "Other units", "Memory", "Drive slot", "POST memory resize", "System firmware progress", "Event logging disabled", "Watchdog 1", "System event", "Critical interrupt", "Button", "Module / board", "Microcontroller", "Add-in card", "Chassis", "Chip set", "Other FRU", "Cable / interconnect", "Terminator", "System boot initiated", "Boot error", "OS boot", "OS critical stop", "Slot / connector", "System ACPI power state", "Watchdog 2", "Platform alert", "Entity presence", "Monitor ASIC", "LAN", "Management subsystem health", "Battery" };

        public static string GetEntityTypeStr(byte entity)
        {
            // Example: 7 gives "System board"; 0x22 is past the table and returns "BIOS"; 40
            // matches nothing and gives "Entity 40".
            if (entity < EntityNames.Length) return EntityNames[entity];
            if (entity == 0x22) return "BIOS";
            if (entity == 0x23) return "Operating system";
            return string.Format("Entity {0}", entity);
        }

        public static string GetEventTypeStr(byte type)
        {
            if (type == 0x01) return "Threshold";
            // The ranges are inclusive: 0x05 gives "Generic", while 0x0D falls through to "Event
            // type 13".
            if (type >= 0x02 && type <= 0x0C) return "Generic";
            if (type == 0x6F) return "Sensor specific";
            if (type >= 0x70 && type <= 0x7F) return "OEM";
            return string.Format("Event type {0}", type);
        }

        public static string GetEventSensorTypeStr(byte sensorType)
        {
            // Example: 4 gives "Fan", while 42 is past the table and gives "Sensor type 42".
            if (sensorType < SensorTypeNames.Length) return SensorTypeNames[sensorType];
            return string.Format("Sensor type {0}", sensorType);
        }
    }

    /// <summary>
    /// A platform event trap received from a device. The trap's PET varbind carries the device
    /// GUID (16 bytes) then the 16-bit sequence number, by which repeats are recognized.
    /// </summary>
    public class AmtAlert
    {
        public IPAddress Source;
        public DateTime Received;
        public ushort SequenceNumber;
        public byte[] Data;

        public AmtAlert(IPAddress source, byte[] petData)
        {
            Source = source;
            // This is the local time of arrival at this host, not the device's clock.
            Received = DateTime.Now;
            Data = petData;
            // Bytes 16 and 17 are read big-endian, so 0x01 then 0x02 gives 258; null or shorter
            // data leaves SequenceNumber at 0.
            if (petData != null && petData.Length >= 18) SequenceNumber = (ushort)((petData[16] << 8) + petData[17]);
        }
    }
}

namespace ManageabilityStack.AmtTrapListener
{
    public delegate void AmtNetworkEventHandler(IPEndPoint endpoint, AmtAlert alert);
    public delegate void AmtNetworkEventDebugHandler(IPEndPoint endpoint, byte[] data);

    /// <summary>
    /// Receives SNMP traps from the devices on UDP port 162 and raises AmtNetworkEvent for each,
    /// with the PET data (the last OCTET STRING of the trap) as an AmtAlert.
    /// </summary>
    public static class TrapListener
    {
        /// <summary>
        /// Raised on the receive thread for each datagram that holds an OCTET STRING, so handlers
        /// run on that thread and not the caller's.
        /// </summary>
        public static event AmtNetworkEventHandler AmtNetworkEvent;
        /// <summary>
        /// Raised with the raw datagram before parsing, including datagrams that hold no OCTET
        /// STRING.
        /// </summary>
        public static event AmtNetworkEventDebugHandler AmtNetworkDebugEvent;

        /// <summary>
        /// The one shared socket: non-null means listening, and ReceiveLoop stops once this field
        /// no longer holds the socket it started with.
        /// </summary>
        private static UdpClient client = null;

        public static bool Start() { return Start(162); }

        public static bool Start(int port)
        {
            // A second Start while listening returns true without rebinding, even when a different
            // port is asked for.
            if (client != null) return true;
            // Binding throws SocketException when the port cannot be taken; the error is logged,
            // client stays null and Start reports false.
            try { client = new UdpClient(port); }
            catch (SocketException ex) { AmtDebugForm.LogException(null, ex); return false; }
            Thread thread = new Thread(new ThreadStart(ReceiveLoop));
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        public static void Stop()
        {
            // Closing makes the blocked Receive throw, and clearing client fails the loop test, so
            // the thread ends either way.
            if (client != null) client.Close();
            client = null;
        }

        private static void ReceiveLoop()
        {
            // Keeps its own reference so that after Stop and a new Start, this thread ends instead
            // of reading from the new socket.
            UdpClient c = client;
            while (c != null && client == c)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                // Any exception, including the one that closing the socket causes, ends the
                // thread.
                try { data = c.Receive(ref from); }
                catch (Exception) { return; }
                if (AmtNetworkDebugEvent != null) AmtNetworkDebugEvent(from, data);
                byte[] pet = LastOctetString(data);
                // The alert records only the sender's address and the PET bytes, not the whole
                // datagram.
                if (pet != null && AmtNetworkEvent != null) AmtNetworkEvent(from, new AmtAlert(from.Address, pet));
            }
        }

        /// <summary>
        /// Walks the BER encoding and returns the content of the last OCTET STRING (tag 4).
        /// </summary>
        private static byte[] LastOctetString(byte[] data)
        {
            byte[] last = null;
            int i = 0;
            // Each element needs at least a tag byte and a length byte to be read.
            while (i + 2 <= data.Length)
            {
                byte tag = data[i++];
                int len = data[i++];
                // Long form: the low seven bits count the length bytes that follow, e.g. 0x82 0x01
                // 0x00 gives a length of 256.
                if ((len & 0x80) != 0)
                {
                    int n = len & 0x7F; len = 0;
                    while (n-- > 0 && i < data.Length) len = (len << 8) + data[i++];
                }
                // A length that went negative or runs past the end stops the walk, keeping the
                // last OCTET STRING found so far.
                if (len < 0 || i + len > data.Length) break;
                // For a constructed element i already points at its content, so skipping the i +=
                // len step makes the walk descend into it.
                if ((tag & 0x20) != 0) continue; // constructed: walk into it
                // A later OCTET STRING replaces an earlier one; e.g. 04 02 0A 0B sets last to the
                // two bytes 0A 0B.
                if (tag == 0x04) { last = new byte[len]; Array.Copy(data, i, last, 0, len); }
                i += len;
            }
            // Null when the datagram holds no OCTET STRING.
            return last;
        }
    }
}
