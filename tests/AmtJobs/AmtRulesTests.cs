/*
 * Checks three rules the AMT jobs depend on. A WS-Management endpoint reference built from an
 * object carries one selector per key field and skips the other fields. A watchdog registration
 * against a port with no listener returns the stack's failed-web-call status instead of throwing.
 * Terminal escape codes clamp the cursor, and the attribute codes set the colours stored for each
 * cell. Each test builds its own objects, and the terminal test reads private colour buffers by
 * reflection.
 */
using System;
using System.Reflection;
using IntelAmtControls;
using ManageabilityStack;
using MOF_CLASSES;
using Xunit;

namespace Tests.AmtJobs
{
    /// <summary>Rules the AMT jobs rest on: endpoint references from [CimKey] fields, the stack's own
    /// call status when the device can't be reached, and the terminal's escape codes.</summary>
    public class AmtRulesTests
    {
        [Fact]
        public void EndpointReferenceHasOneSelectorPerCimKeyField()
        {
            // No request is sent in this test; the client only supplies the host and port that
            // form the reference's Address as http, host and port.
            WsManDirectClient client = new WsManDirectClient("127.0.0.1", "admin", "P@ssw0rd", false, 16992, null);
            CIM_ComputerSystemType system = new CIM_ComputerSystemType();
            system.CreationClassName = "CIM_ComputerSystem";
            system.Name = "ManagedSystem";
            // ElementName is set to show that a non-key property yields no selector: only
            // CreationClassName and Name appear in the selector set below.
            system.ElementName = "not a key";
            EndpointReferenceType reference = client.GetEndpointReference(system);
            Assert.Equal("http://127.0.0.1:16992", reference.Address.Value);
            // Any[0] holds the resource URI, which is the schema base followed by the class name;
            // Any[1] holds the selector set in field order.
            Assert.Equal("http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ComputerSystem", reference.ReferenceParameters.Any[0].InnerText);
            Assert.Equal("<wsman:Selector Name=\"CreationClassName\" xmlns:wsman=\"http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd\">CIM_ComputerSystem</wsman:Selector>"
                + "<wsman:Selector Name=\"Name\" xmlns:wsman=\"http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd\">ManagedSystem</wsman:Selector>",
                reference.ReferenceParameters.Any[1].InnerXml);
        }

        [Fact]
        public void UnreachableDeviceGivesFailedWebCall()
        {
            // Port 1 on loopback has no listener, so the SOAP call fails inside the stack and
            // comes back as a status code.
            AmtWatchdogLocal local = new AmtWatchdogLocal(new AmtSystem("127.0.0.1", 1, "admin", "P@ssw0rd", false, false), new AgentWatchdogLocalService("127.0.0.1:1"));
            uint sequence; ushort timeout;
            Assert.Equal(AmtCallStatus.FAILED_WEB_CALL, local.AgentWatchdogRegister(Guid.NewGuid(), out sequence, out timeout));
        }

        [Fact]
        public void TerminalEscapeCodesMoveTheCursorAndSwapColoursInReverse()
        {
            TerminalControl terminal = new TerminalControl();
            // Row 30 is past the bottom of the screen, yet the cursor lands on row 24: the row is
            // clamped, not wrapped.
            terminal.ProcessEscapeCode(SerialHighDriver.EscCode.MoveCursor, new[] { 30, 0 });
            Assert.Equal(24, terminal.TermCursorY);
            Assert.Equal(0, terminal.TermCursorX);
            // Attribute codes 1, 33, 44 and 7 are applied together; the colour indexes stored for
            // the next written cell are checked below against the expected values 4 and 11.
            terminal.ProcessEscapeCode(SerialHighDriver.EscCode.ScreenAttribs, new[] { 1, 33, 44, 7 });
            terminal.WriteChar('A');
            terminal.WriteChar('B');
            // Char 8 is backspace: the cursor goes from 2 back to 1 and the cell it leaves is
            // cleared, so 'B' is gone while 'A' stays.
            terminal.WriteChar((char)8);
            // The colour arrays are private and are indexed like screen: row times 80 plus column.
            byte[] fore = (byte[])typeof(TerminalControl).GetField("screenFColor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(terminal);
            byte[] back = (byte[])typeof(TerminalControl).GetField("screenBColor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(terminal);
            Assert.Equal('A', terminal.screen[24 * 80]);
            Assert.Equal(4, fore[24 * 80]);
            Assert.Equal(11, back[24 * 80]);
            Assert.Equal('\0', terminal.screen[24 * 80 + 1]);
            Assert.Equal(1, terminal.TermCursorX);
        }
    }
}
