using System;

namespace ManageabilityStack
{
    /// <summary>
    /// Result of a call to the device. The values up to 0x7FF are the status codes that the
    /// device's SOAP and WS-Man methods return (callers cast the returned uint to this type);
    /// the values from 0x10000 up are the stack's own outcomes for calls that never reached
    /// the device or got no answer.
    /// </summary>
    public enum AmtCallStatus
    {
        SUCCESS = 0,
        AMT_STATUS_SUCCESS = 0,
        NOT_PERMITTED = 0x10,
        INVALID_HANDLE = 0x809,
        FAILED_WEB_CALL = 0x10000,
        CALL_SKIPPED,
        NO_WSMAN,
        DATA_MISSING,
        NO_PROCESS,
        NOP,
    }

    /// <summary>
    /// Connection state of an AmtSystem.
    /// </summary>
    public enum AmtSystemObjState
    {
        Disconnected,
        Connecting,
        Connected,
        READY,
    }
}
