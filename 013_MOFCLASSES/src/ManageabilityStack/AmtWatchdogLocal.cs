/*
 * Keeps a table of watchdog entries keyed by agent GUID and sends periodic heartbeats for them to
 * the firmware. When system.WsMan is set, the calls go through the WS-Management RegisterAgent,
 * AssertPresence and AssertShutdown methods; otherwise they go through the local service. Start
 * registers three reserved entries, sets up a processor-time counter and launches a thread that,
 * every two seconds, either heartbeats, re-registers or reports each due entry. Results reach
 * callers through the WatchdogHeartbeat event, and the Notification event is raised when the
 * notification entry registers again after a failed state. Callers and the timer thread share the
 * table: writers lock it, and the timer works on a snapshot.
 */
namespace ManageabilityStack {
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Net.Sockets;
using System.Web.Services;
using System.Security.Cryptography.X509Certificates;

using ManageabilityStack;

/// <summary>
/// AmtWatchdogLocal enables to use Intel AMT WatchDog Timer as a tool for notifying software agent states. 
/// A managed system initializes software watchdog objects and notifies the states of software agents 
/// to Intel AMT firmware by calling AgentWatchdog functions. This class is Intel AMT Watchdog Agent Calls wrapper
/// </summary>
public class AmtWatchdogLocal {
    //
    // Registered watchdogs
    //
    private Hashtable watchdogs = new Hashtable();
    //
    // Heartbeat timer thread
    //
    private Thread timerThread = null;
    /// <summary>
    /// Seconds taken off the firmware timeout when the next beat is scheduled, so the beat is sent
    /// before the timeout runs out; a timeout of 30 gives a next beat 25 seconds later.
    /// </summary>
    private const int HeartBeatLeadTime = 5;
    //
    // Watchdog's Guid's
    //
    private Guid OutpostAgentGuid = new Guid("C0770F68-9174-479b-87A5-A821FDFEF3C6");
    private Guid WatchdogNotificationGuid = new Guid("C0770F68-9174-479b-87A5-A821FDFEF3C7");
    /// <summary>
    /// Start registers entries for these three GUIDs and GetWatchdogs leaves them out. The CPU
    /// usage entry is beaten only while total processor time is at least 30 percent.
    /// </summary>
    private Guid CpuUsageNotificationGuid = new Guid("C0770F68-9174-479b-87A5-A821FDFEF3C8");

    //
    // Device variables
    //
    private AgentWatchdogLocalService agentWatchdogLocalService;
    /// <summary>
    /// Its WsMan property picks the transport on every call: non-null uses WS-Management, null uses
    /// the local service.
    /// </summary>
    private AmtSystem system;

    //
    // Performance counters
    //
    private System.Diagnostics.PerformanceCounter cpuCounter = null;

    //
    // Watchdog object
    //
    public class AmtWatchdog {
        public Guid agentID;
        public string name;
        /// <summary>
        /// When set, the entry beats only while a running process whose ProcessName compares equal
        /// to this text exists. ProcessName has no file extension. When null, the entry beats
        /// unconditionally, except for the CPU usage entry.
        /// </summary>
        public string processCondition;
        /// <summary>
        /// Filled by registration, raised by one after every heartbeat attempt whether it succeeds
        /// or not, and reset to 0 by RemoveWatchdog.
        /// </summary>
        public uint sessionSequenceNumber = 0;
        /// <summary>
        /// Firmware timeout in seconds taken from a successful registration; it goes back to 10
        /// after an INVALID_HANDLE result.
        /// </summary>
        public ushort agentHeartbeatTime = 10;
        /// <summary>
        /// When false, the timer reports CALL_SKIPPED on every tick instead of contacting the
        /// firmware.
        /// </summary>
        public bool beat;
        public bool Registered;
        /// <summary>
        /// Last result seen; the notification entry reads it to detect recovery after a failed
        /// state.
        /// </summary>
        public AmtCallStatus lastState;
        /// <summary>
        /// MinValue makes the entry due on the first timer tick.
        /// </summary>
        public DateTime nextBeat;

        /// <summary>
        /// Entries start unregistered with beating enabled; registration happens in AddWatchdog or
        /// on a later due tick.
        /// </summary>
        public AmtWatchdog(string agentname, Guid agentID) {
            this.agentID = agentID;
            this.name = agentname;
            this.beat = true;
            this.Registered = false;
            this.nextBeat = DateTime.MinValue;
            this.agentHeartbeatTime = 10;
        }
    
        public override string ToString() {
            return name;
        }
    }

    //
    // Notification events
    //
    public delegate void WatchdogHeartbeatHandler(AmtSystem system, AmtWatchdogLocal localAgent, AmtWatchdog watchdog, uint sequenceNumber, AmtCallStatus result);
    /// <summary>
    /// At its only raise site, notificationCode carries the notification entry's heartbeat time in
    /// seconds.
    /// </summary>
    public delegate void NotificationHandler(AmtSystem system, int notificationCode);
    /// <summary>
    /// Raised on the timer thread, so handlers run on that thread.
    /// </summary>
    public event WatchdogHeartbeatHandler WatchdogHeartbeat;
    public event NotificationHandler Notification;

    /// <summary>
    /// Nothing runs until Start is called.
    /// </summary>
    public AmtWatchdogLocal(AmtSystem system, AgentWatchdogLocalService service) {
        this.system = system;
        this.agentWatchdogLocalService = service;
    }

    /// <summary>
    /// Stop only interrupts the timer thread and does not wait for it. Each entry still registered
    /// is then shut down with its current sequence number before the table is emptied and the local
    /// service is disposed.
    /// </summary>
    public void Dispose() {
        Stop();
        ArrayList watchdogs1;
        // The entries are copied under the lock so the shutdown calls happen outside it.
        lock (this.watchdogs) {
            watchdogs1 = new ArrayList(watchdogs.Values);
        }
        foreach (AmtWatchdog w in watchdogs1) {
            if (w.Registered) AgentWatchdogShutdown(w.agentID, w.sessionSequenceNumber);
        }
        watchdogs.Clear();
        agentWatchdogLocalService.Dispose();
        agentWatchdogLocalService = null;
    }

    //
    // Add and remove Watchdog entries
    //
    public void AddWatchdog(AmtWatchdog watchDog) {
        // The entry goes into the table before registration. If registration fails, it stays in
        // the table unregistered and the timer retries on its next due tick. An existing entry
        // with the same GUID is replaced, and the old object is not shut down here.
        lock (this.watchdogs) {
            watchdogs[watchDog.agentID] = watchDog;
        }
        ushort newHeartbeatTime;
        // The sequence number is written straight into the entry, so a failed call leaves whatever
        // the call set, 0 on a failed web call.
        AmtCallStatus status = AgentWatchdogRegister(watchDog.agentID, out watchDog.sessionSequenceNumber, out newHeartbeatTime);
        if (status == AmtCallStatus.SUCCESS) {
            watchDog.agentHeartbeatTime = newHeartbeatTime;
            watchDog.Registered = true;
        }
    }

    /// <summary>
    /// Shutdown is sent even for an entry that never registered; afterwards the entry is
    /// unregistered with sequence number 0.
    /// </summary>
    public void RemoveWatchdog(AmtWatchdog watchDog) {
        lock (this.watchdogs) {
            watchdogs.Remove(watchDog.agentID);
        }
        AgentWatchdogShutdown(watchDog.agentID, watchDog.sessionSequenceNumber);
        watchDog.sessionSequenceNumber = 0;
        watchDog.Registered = false;
    }

    public void RemoveWatchdog(Guid watchdogId) {
        // An unknown GUID yields null, and nothing happens.
        AmtWatchdog watchDog = (AmtWatchdog)watchdogs[watchdogId];
        if (watchDog != null) RemoveWatchdog(watchDog);
    }

    public AmtWatchdog GetWatchdog(Guid watchdogId) {
        return (AmtWatchdog)watchdogs[watchdogId];
    }

    /// <summary>
    /// Returns a snapshot of the table without the three reserved entries, possibly empty.
    /// </summary>
    public AmtWatchdog[] GetWatchdogs() {
        ArrayList ar = new ArrayList(watchdogs.Values);
        AmtWatchdog reservedWatchDog1 = null;
        AmtWatchdog reservedWatchDog2 = null;
        AmtWatchdog reservedWatchDog3 = null;
        foreach (AmtWatchdog watchDog in ar) {
            if (watchDog.agentID.Equals(OutpostAgentGuid)) reservedWatchDog1 = watchDog;
            if (watchDog.agentID.Equals(WatchdogNotificationGuid)) reservedWatchDog2 = watchDog;
            if (watchDog.agentID.Equals(CpuUsageNotificationGuid)) reservedWatchDog3 = watchDog;
        }
        //
        // Hide reserved watchdogs
        //
        if (reservedWatchDog1 != null) ar.Remove(reservedWatchDog1);
        if (reservedWatchDog2 != null) ar.Remove(reservedWatchDog2);
        if (reservedWatchDog3 != null) ar.Remove(reservedWatchDog3);
        return (AmtWatchdog[])ar.ToArray(typeof(AmtWatchdog));
    }

    /// <summary>
    /// Only the entries from GetWatchdogs are removed, so the three reserved entries stay
    /// registered.
    /// </summary>
    public void RemoveAllWatchdogs() {
        AmtWatchdog[] wds = GetWatchdogs();
        foreach (AmtWatchdog w in wds) {
            RemoveWatchdog(w);
        }
    }

    //
    // Watchdog calls over DMTF WSMAN or local SOAP
    //
    public AmtCallStatus AgentWatchdogHeartbeat(Guid agentID, uint sessionSequenceNumber) {
        // A null WS-Management reply maps to FAILED_WEB_CALL, and a reply value is cast to
        // AmtCallStatus. Exceptions from WsMan.Invoke are not caught here; on the local path, any
        // exception becomes FAILED_WEB_CALL.
        if (system.WsMan != null) {
            MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertPresence_INPUT input = new MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertPresence_INPUT();
            input.SequenceNumber = sessionSequenceNumber;
            // The selector value is the Base64 of Guid.ToByteArray, whose first three fields are
            // little-endian, not of the GUID's text form.
            string dmtfRef =
                "<wsman:SelectorSet><wsman:Selector Name=\"DeviceID\">" + Convert.ToBase64String(agentID.ToByteArray()) + "</wsman:Selector></wsman:SelectorSet>";
            MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertPresence_OUTPUT ret = (MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertPresence_OUTPUT)system.WsMan.Invoke(input, dmtfRef);
            if (ret == null) return AmtCallStatus.FAILED_WEB_CALL;
            return (AmtCallStatus)(int)ret.ReturnValue;
        } else {
            try {
                return (AmtCallStatus)agentWatchdogLocalService.AgentWatchdogHeartbeat(agentID.ToByteArray(), sessionSequenceNumber);
            } catch (Exception) {
                return AmtCallStatus.FAILED_WEB_CALL;
            }
        }
    }

    /// <summary>
    /// On both paths, a failure sets both out values to 0 and returns FAILED_WEB_CALL.
    /// </summary>
    public AmtCallStatus AgentWatchdogRegister(Guid agentID, out uint sessionSequenceNumber, out ushort agentHeartbeatTime) {
        if (system.WsMan != null) {
            MOF_CLASSES.AMT_AgentPresenceWatchdogType.RegisterAgent_INPUT input = new MOF_CLASSES.AMT_AgentPresenceWatchdogType.RegisterAgent_INPUT();
            string dmtfRef =
                "<wsman:SelectorSet><wsman:Selector Name=\"DeviceID\">" + Convert.ToBase64String(agentID.ToByteArray()) + "</wsman:Selector></wsman:SelectorSet>";
            MOF_CLASSES.AMT_AgentPresenceWatchdogType.RegisterAgent_OUTPUT ret = (MOF_CLASSES.AMT_AgentPresenceWatchdogType.RegisterAgent_OUTPUT)system.WsMan.Invoke(input, dmtfRef);
            if (ret == null) {
                sessionSequenceNumber = 0;
                agentHeartbeatTime = 0;
                return AmtCallStatus.FAILED_WEB_CALL;
            }
            sessionSequenceNumber = ret.SessionSequenceNumber;
            agentHeartbeatTime = ret.TimeoutInterval;
            return (AmtCallStatus)(int)ret.ReturnValue;

        } else {
            try {
                // The local service fills both out values directly.
                AmtCallStatus netStatus = (AmtCallStatus)agentWatchdogLocalService.AgentWatchdogRegister(agentID.ToByteArray(), out sessionSequenceNumber, out agentHeartbeatTime);
                    return netStatus;
            } catch (Exception) {
                sessionSequenceNumber = 0;
                agentHeartbeatTime = 0;
                return AmtCallStatus.FAILED_WEB_CALL;
            }
        }
    }

    /// <summary>
    /// Follows the same reply and failure rules as the heartbeat call.
    /// </summary>
    public AmtCallStatus AgentWatchdogShutdown(Guid agentID, uint sessionSequenceNumber) {
        if (system.WsMan != null) {
            MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertShutdown_INPUT input = new MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertShutdown_INPUT();
            input.SequenceNumber = sessionSequenceNumber;
            string dmtfRef =
                "<wsman:SelectorSet><wsman:Selector Name=\"DeviceID\">" + Convert.ToBase64String(agentID.ToByteArray()) + "</wsman:Selector></wsman:SelectorSet>";
            MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertShutdown_OUTPUT ret = (MOF_CLASSES.AMT_AgentPresenceWatchdogType.AssertShutdown_OUTPUT)system.WsMan.Invoke(input, dmtfRef);
            if (ret == null) return AmtCallStatus.FAILED_WEB_CALL;
            return (AmtCallStatus)(int)ret.ReturnValue;
        } else {
            try {
                return (AmtCallStatus)agentWatchdogLocalService.AgentWatchdogShutdown(agentID.ToByteArray(), sessionSequenceNumber);
            } catch (Exception) {
                return AmtCallStatus.FAILED_WEB_CALL;
            }
        }
    }

    //
    // AmtWatchdogLocal normal operations
    //
    public void Start() {
        // Calling Stop first means a restart interrupts any earlier timer thread. The AddWatchdog
        // calls then replace the reserved entries with fresh objects.
        Stop();

        //
        // Add default watchdogs
        //
        AddWatchdog(new AmtWatchdog(Properties.Resources.IntelAmtOutpostWatchdogName, OutpostAgentGuid));
        AddWatchdog(new AmtWatchdog(Properties.Resources.NotificationWatchdogName, WatchdogNotificationGuid));
        AddWatchdog(new AmtWatchdog(Properties.Resources.CpuUsageWatchdogName, CpuUsageNotificationGuid));

        //
        // Start system counters
        //
        cpuCounter = new System.Diagnostics.PerformanceCounter();
        // For this counter, the first NextValue call normally returns 0, so the CPU usage entry
        // first becomes present on a later tick.
        cpuCounter.CategoryName = "Processor";
        cpuCounter.CounterName = "% Processor Time";
        cpuCounter.InstanceName = "_Total";

        // The loop keeps running while this field is non-null.
        timerThread = new Thread(new ThreadStart(timerThread_run));
        timerThread.Start();
    }

    public void Stop() {
        // Nulling the field ends the loop at its next check; Interrupt ends the thread sooner if
        // it is sleeping.
        if (timerThread != null) {
            timerThread.Interrupt();
            timerThread = null;
        }
    }

    // Local Watchdog timer that ticks every 2 seconds
    void timerThread_run() {
        try {
            for (; timerThread != null; Thread.Sleep(2000)) {
                //
                // Get the process list
                //
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();

                //
                // if another AmtWatchdog is added or removed in the beat
                //
                ArrayList watchdogs1;
                // A snapshot lets Add and Remove run on other threads during a tick; an entry
                // removed after the copy can still be handled in this tick.
                lock (this.watchdogs) {
                    watchdogs1 = new ArrayList(watchdogs.Values);
                }
                foreach (AmtWatchdog watchdog in watchdogs1) {
                    //
                    // if this watchdog is present
                    //
                    if (watchdog.beat) {
                        //
                        // if time for next beat
                        //
                        if (watchdog.nextBeat.CompareTo(DateTime.Now) <= 0) {
                            //
                            // is there an associated process?
                            //
                            bool present = false;
                            if (watchdog.processCondition != null) {
                                //
                                // search for the associated process
                                //
                                foreach (System.Diagnostics.Process p in processes) {
                                    // Matching stops at the first process found.
                                    if (p.ProcessName.CompareTo(watchdog.processCondition) == 0) {
                                        present = true;
                                        break;
                                    }
                                }
                            }
                            //
                            // is this a process independent watchdog?
                            //
                            if (watchdog.agentID == CpuUsageNotificationGuid) {
                                // 45 percent makes the entry present, while 12 percent does not;
                                // because its processCondition is null, no NO_PROCESS event
                                // follows either. An access or missing-category error drops the
                                // counter, and the entry then stays absent until Start creates a
                                // new counter.
                                try {
                                    present = cpuCounter != null && cpuCounter.NextValue() >= 30;
                                }
                                catch (UnauthorizedAccessException) {
                                    cpuCounter = null;
                                    present = false;
                                }
                                catch (InvalidOperationException) {
                                    cpuCounter = null;
                                    present = false;
                                }
                            }
                            // Plain entries always proceed, process entries only when their
                            // process was found, and the CPU usage entry only above the threshold.
                            if ((watchdog.processCondition == null && watchdog.agentID != CpuUsageNotificationGuid) || present) {
                                if (watchdog.Registered) {
                                    // An INVALID_HANDLE reply unregisters the entry and restores
                                    // the 10-second default, so the next due tick registers it
                                    // again about 5 seconds later.
                                    AmtCallStatus ret = AgentWatchdogHeartbeat(watchdog.agentID, watchdog.sessionSequenceNumber);
                                    watchdog.lastState = ret;
                                    if (WatchdogHeartbeat != null) WatchdogHeartbeat(system, this, watchdog, watchdog.sessionSequenceNumber, ret);
                                    if (ret == AmtCallStatus.INVALID_HANDLE) {
                                        watchdog.Registered = false;
                                        watchdog.agentHeartbeatTime = 10;
                                    }
                                    watchdog.sessionSequenceNumber = watchdog.sessionSequenceNumber + 1;
                                    // A timeout of 5 seconds or less makes the entry due again on
                                    // the very next tick.
                                    watchdog.nextBeat = DateTime.Now.AddSeconds(watchdog.agentHeartbeatTime - HeartBeatLeadTime);
                                } else {
                                    ushort heartBeatTime;
                                    // On failure, the entry keeps its previous heartbeat time, so
                                    // the retry waits that time minus the lead time.
                                    AmtCallStatus ret = AgentWatchdogRegister(watchdog.agentID, out watchdog.sessionSequenceNumber, out heartBeatTime);
                                    if (ret == AmtCallStatus.SUCCESS) watchdog.agentHeartbeatTime = heartBeatTime;

                                    // The notification entry reports nothing through
                                    // WatchdogHeartbeat. It raises Notification only when a
                                    // registration succeeds after an INVALID_HANDLE or
                                    // FAILED_WEB_CALL state.
                                    if (watchdog.agentID.Equals(WatchdogNotificationGuid)) {
                                        //
                                        // Special case for communications recovery detection
                                        //
                                        if ((watchdog.lastState == AmtCallStatus.INVALID_HANDLE || watchdog.lastState == AmtCallStatus.FAILED_WEB_CALL) && ret == AmtCallStatus.SUCCESS) {
                                            if (this.Notification != null) this.Notification(system, watchdog.agentHeartbeatTime);
                                        }
                                        watchdog.lastState = ret;
                                        if (ret == AmtCallStatus.SUCCESS) watchdog.Registered = true;
                                    }
                                    else {
                                        // Other entries report the registration result through the
                                        // heartbeat event.
                                        watchdog.lastState = ret;
                                        if (WatchdogHeartbeat != null) WatchdogHeartbeat(system, this, watchdog, watchdog.sessionSequenceNumber, ret);
                                        if (ret == AmtCallStatus.SUCCESS) watchdog.Registered = true;
                                    }
                                    watchdog.nextBeat = DateTime.Now.AddSeconds(watchdog.agentHeartbeatTime - HeartBeatLeadTime);
                                }
                            }
                            // nextBeat is not advanced here, so NO_PROCESS is reported on every
                            // two-second tick while the process is missing.
                            if (watchdog.processCondition != null && !present) {
                                watchdog.lastState = AmtCallStatus.NO_PROCESS;
                                if (WatchdogHeartbeat != null) WatchdogHeartbeat(system, this, watchdog, watchdog.sessionSequenceNumber, AmtCallStatus.NO_PROCESS);
                            }
                        }
                    } else {
                        // This is reported on every tick, whatever nextBeat says.
                        watchdog.lastState = AmtCallStatus.CALL_SKIPPED;
                        if (WatchdogHeartbeat != null) WatchdogHeartbeat(system, this, watchdog, watchdog.sessionSequenceNumber, AmtCallStatus.CALL_SKIPPED);
                    }
                }
            }
        }
        catch (ThreadInterruptedException) { }

        // The field is cleared only if it still points at this thread, so a thread started by a
        // later Start keeps its reference.
        Interlocked.CompareExchange(ref timerThread, null, Thread.CurrentThread);
    }
}
}
