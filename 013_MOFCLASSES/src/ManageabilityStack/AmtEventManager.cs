/*
 * Manages a remote system's event services: incoming network alerts, the event log and its clock,
 * sensors, alert subscriptions and event filters. Most public calls first check
 * parent.LimitedFeatures and the local flag. They then use the parent's WS-Management connection
 * when parent.WsMan is set, and otherwise the EventManagerService object, branching on
 * parent.CoreVersion for subscriptions. Results are kept in private cache fields that mutating
 * calls reset to null, and on the WS-Management path the connection's per-type caches are cleared
 * as well. Network alerts arrive through a static trap listener hooked in the constructor and
 * released in Dispose, are de-duplicated by sequence number and raised through OnAlert.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Xml.Serialization;
using ManageabilityStack.Properties;

namespace ManageabilityStack
{
	public class AmtEventManager
	{
		/// <summary>
		/// Handlers receive the manager that raised the alert, that manager's parent system and the
		/// alert itself.
		/// </summary>
		public delegate void AmtNetworkEventHandler(AmtEventManager source, AmtSystem system, AmtAlert alert);
		/// <summary>
		/// Raised only for alerts not already in AlertList, after the lock is released, on the
		/// thread that delivered the trap.
		/// </summary>
		public event AmtNetworkEventHandler OnAlert;

		/// <summary>
		/// Dispose sets this to null; GetEventLog, GetAlertSubscriptions and GetEventFilters check
		/// for that before using it.
		/// </summary>
		private EventManagerService service;
		private AmtSystem parent = null;
		/// <summary>
		/// When true, sensors, subscriptions and filters come back as empty arrays, and IsCached
		/// considers only the event log.
		/// </summary>
		private bool local = false;
		public bool LocalAccessOnly { get { return local; } }

		/// <summary>
		/// The handler is added to a static event, so every manager receives every trap whatever
		/// its source endpoint, and the listener keeps this instance reachable until Dispose
		/// removes the handler.
		/// </summary>
		public AmtEventManager(EventManagerService service, AmtSystem parent, bool local)
		{
			this.service = service;
			this.parent = parent;
			this.local = local;
			AmtTrapListener.TrapListener.AmtNetworkEvent += AmtNetworkEventSink;
		}

		public void Dispose()
		{
			AmtTrapListener.TrapListener.AmtNetworkEvent -= AmtNetworkEventSink;
			service = null;
		}
  
		
		
		// 
		// Cache
		//

		public void ClearCache()
		{
      // Drops the local event log, subscription and filter caches and the connection's log entry
      // and filter setting caches; SensorsCache and the connection's subscriber cache are left as
      // they are.
      EventLogCache = null;
      if (parent.WsMan != null) { parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_EventLogEntryType)); }
      SubscriptionsCache = null;
      EventFiltersCache = null;
      if (parent.WsMan != null) { parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_PETFilterSettingType)); }
		}

		public bool IsCached()
		{
			// Limited systems report as cached so callers skip fetching. In local mode only the
			// event log counts. Otherwise all four local caches must be filled, or, on the
			// WS-Management path, the connection must hold both log entries and filter settings.
			if (parent.LimitedFeatures) return true;
			if (local)
			{ if (parent.WsMan == null) { return ((EventLogCache != null)); } else { return parent.WsMan.IsCached(typeof(MOF_CLASSES.AMT_EventLogEntryType)); } }
      else { if (parent.WsMan == null) { return ((SensorsCache != null) && (EventLogCache != null) && (SubscriptionsCache != null) && (EventFiltersCache != null)); } else { return parent.WsMan.IsCached(typeof(MOF_CLASSES.AMT_EventLogEntryType)) && parent.WsMan.IsCached(typeof(MOF_CLASSES.AMT_PETFilterSettingType)); } }
		}

    public void ClearSubscriptionsCache() { SubscriptionsCache = null; if (parent.WsMan != null) { parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_SNMPEventSubscriberType)); } }
    public void ClearFiltersCache() { EventFiltersCache = null; if (parent.WsMan != null) { parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_PETFilterSettingType)); } }
    /// <summary>
    /// Each getter fills its own cache, and the getters that honour local mode return empty arrays
    /// there without calling out.
    /// </summary>
    public void FetchCache() { GetSensors(); GetEventLog(); GetAlertSubscriptions(); GetEventFilters(); }
    
		
		// 
		// Alert
		//

		public ArrayList AlertList = new ArrayList();

		private void AmtNetworkEventSink(IPEndPoint endpoint, AmtAlert alert)
		{
			// The check and insert share one lock, so two deliveries of the same sequence number
			// cannot both be added. For example, a repeat of an alert with sequence number 5
			// returns here and raises nothing. New alerts go to index 0, keeping the list newest
			// first.
			lock (AlertList)
			{
				foreach (AmtAlert a in AlertList) { if (a.SequenceNumber == alert.SequenceNumber) return; }
				AlertList.Insert(0, alert);
			}
			if (OnAlert != null) OnAlert(this, parent, alert);
		}

		public AmtAlert[] GetAlerts()
		{
			// Returns a copy, so later inserts or ClearAlerts do not change the returned array.
			return (AmtAlert[])AlertList.ToArray(typeof(AmtAlert));
		}

		public void ClearAlerts()
		{
			lock (AlertList) { AlertList.Clear(); }
		}

		public AmtCallStatus ClearLog()
		{
      // On this path both caches are cleared before the invoke, whatever the invoke returns, and
      // the method's ReturnValue is mapped to AmtCallStatus through int.
      if (parent.WsMan != null) {
        EventLogCache = null;
        parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_EventLogEntryType));
        MOF_CLASSES.CIM_RecordLogType.ClearLog_INPUT input = new MOF_CLASSES.CIM_RecordLogType.ClearLog_INPUT();
        MOF_CLASSES.CIM_RecordLogType.ClearLog_OUTPUT output = (MOF_CLASSES.CIM_RecordLogType.ClearLog_OUTPUT)parent.WsMan.Invoke(input);
        return (AmtCallStatus)(int)output.ReturnValue;
      }

      // On the service path the cache is cleared only when the service reports SUCCESS.
      AmtCallStatus result = (AmtCallStatus)(int)service.ClearEventLog();
			if (result == AmtCallStatus.SUCCESS) EventLogCache = null;
			return result;
		}

		public AmtCallStatus SetAlertCommunityString(string str)
		{
			// Limited systems report SUCCESS without storing anything.
			if (parent.LimitedFeatures) return AmtCallStatus.SUCCESS;
			// Reset first so the next GetAlertCommunityString reads the value back.
			AlertCommunityStringCache = null;
			if (parent.WsMan != null)
			{
				// Read-modify-write: the current instance is fetched, its community string
				// replaced and the whole instance put back. The Specified flag follows the
				// XmlSerializer convention, which omits the field unless the flag is true.
				MOF_CLASSES.AMT_EventManagerServiceType i = (MOF_CLASSES.AMT_EventManagerServiceType)parent.WsMan.Get(typeof(MOF_CLASSES.AMT_EventManagerServiceType));
				i.DefaultCommunityString = str;
				i.DefaultCommunityStringSpecified = true;
				try { parent.WsMan.Put(i); } catch (Exception) { return AmtCallStatus.FAILED_WEB_CALL; }
				return AmtCallStatus.SUCCESS;
			}
			else
			{
				// At most 200 characters are encoded, and the byte count of the UTF-8 result is
				// sent as the length.
				byte[] d = System.Text.Encoding.UTF8.GetBytes(str.Length > 200 ? str.Substring(0, 200) : str);
				return (AmtCallStatus)(int)service.SetAlertCommunityString((byte)d.Length, d); 
			}
		}

		private string AlertCommunityStringCache = null;

		public string GetAlertCommunityString()
		{
			// Only the WS-Management branch fills this cache, and SetAlertCommunityString clears
			// it.
			if (AlertCommunityStringCache != null) return AlertCommunityStringCache;
			// Limited systems always report "public" without a call.
			if (parent.LimitedFeatures) return "public";
			if (parent.WsMan != null)
			{
				MOF_CLASSES.AMT_EventManagerServiceType i = (MOF_CLASSES.AMT_EventManagerServiceType)parent.WsMan.Get(typeof(MOF_CLASSES.AMT_EventManagerServiceType));
				AlertCommunityStringCache = i.DefaultCommunityString;
				return AlertCommunityStringCache;
			}
			byte[] value; byte count;
			AmtCallStatus status = (AmtCallStatus)(int)service.GetAlertCommunityString(out count, out value);
			// The bytes returned by the service are decoded as UTF-8 on every call, since this
			// branch does not fill the cache.
			return System.Text.Encoding.UTF8.GetString(value);
		}

		/// <summary>
		/// Uses the service only, returning the raw handle bytes from one enumeration; the total
		/// and the count are discarded.
		/// </summary>
		public byte[] GetAlertPolicieHandles()
		{
			if (parent.LimitedFeatures) return new byte[0];
			uint totalCount, count; byte[] handles;
			service.EnumerateAlertPolicies(0, out totalCount, out count, out handles);
			return handles;
		}

		/// <summary>
		/// Limited systems get an empty array; otherwise the handles from a single service
		/// enumeration are returned.
		/// </summary>
		public uint[] GetAlertSubscriptionHandles()
		{
			if (parent.LimitedFeatures) return new uint[0];
			uint totalCount, count; uint[] handles;
			service.EnumerateAlertSubscriptions(0, 0, false, out totalCount, out count, out handles);
			return handles;
		}



		// 
		// Sensors
		//

		private AmtEventSensor[] SensorsCache = null;

		/// <summary>
		/// Local and limited systems get an empty array before the cache is consulted.
		/// WS-Management results are mapped from CIM sensors and are not stored in SensorsCache.
		/// The service path enumerates handles and then makes one attribute call per handle.
		/// </summary>
		public AmtEventSensor[] GetSensors()
		{
			if (local || parent.LimitedFeatures) return new AmtEventSensor[0];
			if (SensorsCache != null) return SensorsCache;
			if (parent.WsMan != null)
			{
				MOF_CLASSES.CIM_SensorType[] sensors = (MOF_CLASSES.CIM_SensorType[])parent.WsMan.Enumerate(typeof(MOF_CLASSES.CIM_SensorType));
				// A null enumeration gives an empty array, not null.
				if (sensors == null) return new AmtEventSensor[0];
				ArrayList results = new ArrayList();
				foreach (MOF_CLASSES.CIM_SensorType sensor in sensors) { results.Add(new AmtEventSensor(sensor)); }
				return (AmtEventSensor[])results.ToArray(typeof(AmtEventSensor));
			}
			uint totalCount, count; uint[] handles;
			// A single enumeration call is made, so only the handles it returns are read.
			service.EnumerateSensors(1, out totalCount, out count, out handles);
			AmtEventSensor[] results2 = new AmtEventSensor[handles.Length];
			for (int i = 0; i < handles.Length; i++)
			{
				SensorAttributesType sa;
				service.GetSensorAttributes(handles[i], out sa);
				results2[i] = new AmtEventSensor(sa);
			}
			SensorsCache = results2;
			return SensorsCache;
		}


		// 
		// Event Log
		//

		private AmtEvent[] EventLogCache = null;

		public AmtCallStatus FreezeEventLog(bool state)
		{
			if (parent.LimitedFeatures) return AmtCallStatus.SUCCESS; // Must return SUCCESS to avoid breaking anything else.
			return (AmtCallStatus)(int)service.FreezeEventLog(state);
		}

		public AmtCallStatus GetEventLogStatus(out uint numberOfFreeRecords, out uint numberOfRecords, out uint time, out bool isFrozen)
		{
			// Limited systems get zero counts, zero time and an unfrozen log, with SUCCESS, so
			// callers need no special case.
			if (parent.LimitedFeatures) { numberOfFreeRecords = 0; numberOfRecords = 0; time = 0; isFrozen = false; return AmtCallStatus.SUCCESS; }
			return (AmtCallStatus)(int)service.GetEventLogStatus(out numberOfFreeRecords, out numberOfRecords, out time, out isFrozen);
		}

		public AmtEvent[] GetEventLog() { return GetEventLog(false); }

    /// <summary>
    /// forceupdate bypasses the cache. The WS-Management path returns null when the enumeration
    /// fails and sorts entries newest first. The service path keeps the service's record order.
    /// </summary>
    public AmtEvent[] GetEventLog(bool forceupdate)
    {
      if ((EventLogCache != null) && (!forceupdate)) return EventLogCache;
      if (parent.WsMan != null)
      {
        MOF_CLASSES.AMT_EventLogEntryType[] entries = (MOF_CLASSES.AMT_EventLogEntryType[])parent.WsMan.Enumerate(typeof(MOF_CLASSES.AMT_EventLogEntryType));
        // Returns before touching EventLogCache, so a failed enumeration leaves any earlier cached
        // log in place even though the caller gets null.
        if (entries == null) { return null; }
        ArrayList results = new ArrayList();
        for (int i = 0; i < entries.Length; i++) results.Add(new AmtEvent(entries[i]));
        // AmtEventComparerClass orders by TimeStamp descending.
        results.Sort(new AmtEventComparerClass());
        EventLogCache = (AmtEvent[])results.ToArray(typeof(AmtEvent));
      }
      else
      {
        uint totalCount, count;
        // Example: with 250 records delivered 100 at a time, reads start at 1, 101 and 201, then
        // the index reaches 301 and the loop stops.
        uint pullIndex = 1;
        ArrayList results = new ArrayList();
        do
        {
          // Checked on every page because Dispose may null the service between calls.
          if (service == null) return new AmtEvent[0];
          EventLogRecordType[] values;
          // Either exception returns an empty array, discarding pages already read and leaving the
          // cache unchanged.
          try { service.ReadEventLogRecords(pullIndex, out totalCount, out count, out values); }
          catch (System.Net.WebException) { return new AmtEvent[0]; }
          catch (System.InvalidOperationException) { return new AmtEvent[0]; }
          foreach (EventLogRecordType value in values) { results.Add(new AmtEvent(value)); }
          // Records are pulled in pages starting at index 1; the next page starts after the
          // records just returned, and the loop ends once the index passes the total the firmware
          // reports.
          pullIndex += count;
        } while (pullIndex <= totalCount);
        EventLogCache = (AmtEvent[])results.ToArray(typeof(AmtEvent));
      }
      return EventLogCache;
    }

		public DateTime GetClock()
		{
			// Reads the clock through the service only, with no WS-Management or limited-features
			// branch.
			uint time; service.GetEventLogTimestampClock(out time);
			// The firmware clock counts seconds from 1970-01-01, so the value is added as seconds
			// to that date. A clock value of 86400 reads back as 1970-01-02.
			return new DateTime(1970, 1, 1).AddSeconds(time);
		}

		/// <summary>
		/// Example: a time 1.5 days after the start point is 1,296,000,000,000 ticks, which divides
		/// to 129600 seconds and is sent through the service.
		/// </summary>
		public AmtCallStatus SetClock(DateTime time)
		{
			// Inverse of GetClock: the time since 1970-01-01 in ticks divided by 10,000,000 gives
			// whole seconds, dropping any fraction. Dates before 1970 give a wrapped value once
			// cast to uint.
			uint newtime = (uint)((time - new DateTime(1970, 1, 1)).Ticks / 10000000);
			return (AmtCallStatus)(int)service.SetEventLogTimestampClock(newtime);
		}





		// 
		// Alert Subscriptions
		//

		private AmtCallStatus SubscribeForAlert(AlertSubscriptionGeneralType subscription, out uint subscriptionHandle)
		{
			// Set first because an out parameter must be assigned on every return path, including
			// the early ones below.
			subscriptionHandle = 0;
			if (parent.LimitedFeatures) return AmtCallStatus.SUCCESS;
			// At core version 3.0 or later the general subscription is passed through unchanged.
			if ((double)parent.CoreVersion >= 3.0)
			{
				return (AmtCallStatus)(int)service.SubscribeForGeneralAlert(subscription, out subscriptionHandle);
			}
			// If we are talking to AMT 2.x, translate the alert subscription into older format
			AlertSubscriptionType subscription2 = new AlertSubscriptionType();
			subscription2.AlertSubscriptionPolicyID = subscription.PolicyID;
			// Only SNMP subscriptions with an IPv4 address fit the older format; anything else
			// returns CALL_SKIPPED without a call.
			if (subscription.Item.GetType() != typeof(global::ManageabilityStack.AlertSubscriptionSNMPType)) return AmtCallStatus.CALL_SKIPPED;
			AlertSubscriptionSNMPType n1 = (AlertSubscriptionSNMPType)subscription.Item;
			if (n1.Address.ItemElementName != EventItemChoiceType.IPv4Address) return AmtCallStatus.CALL_SKIPPED; // The only allowed address in AMT 2.x
			IPAddress address = IPAddress.Parse(n1.Address.Item);
			byte[] ipbytes = address.GetAddressBytes();
			subscription2.DestinationAddress = ((uint)ipbytes[0] << 24) + ((uint)ipbytes[1] << 16) + ((uint)ipbytes[2] << 8) + (uint)ipbytes[3];
			SubscriptionsCache = null;
			return (AmtCallStatus)(int)service.SubscribeForAlert(subscription2, out subscriptionHandle);
		}

		public bool CancelAlertSubscription(uint handle)
		{
			if (parent.LimitedFeatures) return true;
			if (parent.WsMan != null)
			{
				AmtAlertSubscription[] subscriptions = GetAlertSubscriptions();
				if (subscriptions == null) return false;
				foreach (AmtAlertSubscription subscription in subscriptions) CancelAlertSubscription(subscription);
				return true;
			}
			// Cleared before the cancel so the next GetAlertSubscriptions reads the list again
			// from the service.
			SubscriptionsCache = null;
			service.CancelAlertSubscription(handle);
			return true;
		}

		/// <summary>
		/// hostname may be a literal IP address or a host name. Limited systems, service failures
		/// and names that the older format cannot hold all return null.
		/// </summary>
		public AmtAlertSubscription SubscribeForAlerts(string hostname, byte policyId)
		{
			if (parent.LimitedFeatures) return null;
			IPAddress address = null;
			// TryParse leaves address null for anything that is not a literal IP address, and
			// later branches test that null.
			IPAddress.TryParse(hostname, out address);

			if (parent.WsMan != null)
			{
				MOF_CLASSES.AMT_SNMPEventSubscriberType subscription = new MOF_CLASSES.AMT_SNMPEventSubscriberType();
				subscription.AccessInfo = hostname;
				subscription.CommunityString = "public";
				subscription.CreationClassName = "AMT_SNMPEventSubscriber";
				subscription.Name = "Intel(r) AMT PET Receiver";
				subscription.PolicyID = policyId;
				subscription.SystemCreationClassName = "CIM_ComputerSystem";
				subscription.SystemName = "Intel(r) AMT";
				// The returned object carries Handle 0 and no Wsman reference.
				// CancelAlertSubscription on this path needs the Wsman instance, so callers cancel
				// through objects from GetAlertSubscriptions.
				string name = parent.WsMan.Create(subscription);
				SubscriptionsCache = null; parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_SNMPEventSubscriberType));
				if (address != null) return new AmtAlertSubscription(0, address, policyId);
				return new AmtAlertSubscription(0, hostname, policyId);
			}

			if ((double)parent.CoreVersion >= 3.0)
			{
				// AMT 3.0 or better
				AlertSubscriptionGeneralType subscription = new AlertSubscriptionGeneralType();
				subscription.PolicyID = policyId;
				AlertSubscriptionSNMPType n1 = new AlertSubscriptionSNMPType();
				n1.Address = new NodeAddressType();
				// The address family picks the IPv4 or IPv6 element, and anything unparsed is sent
				// as a host name.
				if (address != null) {
					// IP address
					if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) n1.Address.ItemElementName = EventItemChoiceType.IPv4Address;
					if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6) n1.Address.ItemElementName = EventItemChoiceType.IPv6Address;
					n1.Address.Item = address.ToString();
				} else {
					// Host name
					n1.Address.ItemElementName = EventItemChoiceType.HostName;
					n1.Address.Item = hostname;
				}
				n1.CommunityString = "Public";
				subscription.Item = n1;
				uint subscriptionHandle;
				AmtCallStatus status = (AmtCallStatus)(int)service.SubscribeForGeneralAlert(subscription, out subscriptionHandle);
				if (status != AmtCallStatus.SUCCESS) return null;
				SubscriptionsCache = null;
				return new AmtAlertSubscription(subscriptionHandle, address, policyId);
			}
			else
			{
				// AMT 2.x or before
				if (address == null) return null;
				AlertSubscriptionType subscription = new AlertSubscriptionType();
				subscription.AlertSubscriptionPolicyID = policyId;
				byte[] ipbytes = address.GetAddressBytes();
				// The older format holds one 32-bit value, so IPv6 addresses, which have 16 bytes,
				// are rejected here.
				if (ipbytes.Length != 4) return null;
				subscription.DestinationAddress = ((uint)ipbytes[0] << 24) + ((uint)ipbytes[1] << 16) + ((uint)ipbytes[2] << 8) + (uint)ipbytes[3];
				SubscriptionsCache = null;
				uint subscriptionHandle;
				AmtCallStatus status = (AmtCallStatus)(int)service.SubscribeForAlert(subscription, out subscriptionHandle);
				if (status != AmtCallStatus.SUCCESS) return null;
				SubscriptionsCache = null;
				return new AmtAlertSubscription(subscriptionHandle, address, policyId);
			}
		}

		/// <summary>
		/// The WS-Management path deletes subscription.Wsman, which only GetAlertSubscriptions
		/// fills in. The service path cancels by Handle.
		/// </summary>
		public AmtCallStatus CancelAlertSubscription(AmtAlertSubscription subscription)
		{
			if (parent.LimitedFeatures) return AmtCallStatus.SUCCESS;
			if (parent.WsMan != null)
			{
        if (parent.WsMan.Delete(subscription.Wsman))
        {
          SubscriptionsCache = null; parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_SNMPEventSubscriberType));
          return AmtCallStatus.SUCCESS;
        }
        else return AmtCallStatus.FAILED_WEB_CALL;
			}
			SubscriptionsCache = null;
			return (AmtCallStatus)(int)service.CancelAlertSubscription(subscription.Handle);
		}

		private AmtAlertSubscription[] SubscriptionsCache = null;

		public AmtAlertSubscription[] GetAlertSubscriptions()
		{
			if (local || parent.LimitedFeatures) return new AmtAlertSubscription[0];
			// A disposed manager returns null here, whereas local or limited managers get an empty
			// array.
			if (service == null) return null;
			if (SubscriptionsCache != null) return SubscriptionsCache;
			if (parent.WsMan != null)
			{
				MOF_CLASSES.AMT_SNMPEventSubscriberType[] subs = (MOF_CLASSES.AMT_SNMPEventSubscriberType[])parent.WsMan.Enumerate(typeof(MOF_CLASSES.AMT_SNMPEventSubscriberType));
				if ((subs == null) || (subs.Length == 0)) return new AmtAlertSubscription[0];
				ArrayList results = new ArrayList();
				// AccessInfo becomes an Address when it parses as an IP address and a Hostname
				// otherwise. The raw instance is kept in Wsman so the subscription can be deleted
				// later. These results are not stored in SubscriptionsCache.
				foreach (MOF_CLASSES.AMT_SNMPEventSubscriberType sub in subs) { IPAddress addr = null; IPAddress.TryParse(sub.AccessInfo, out addr); AmtAlertSubscription subobj; if (addr != null) subobj = new AmtAlertSubscription(0, addr, sub.PolicyID); else subobj = new AmtAlertSubscription(0, sub.AccessInfo, sub.PolicyID); subobj.Wsman = sub; results.Add(subobj); }
				return (AmtAlertSubscription[])results.ToArray(typeof(AmtAlertSubscription));
			}
			uint subscriptionHandlesLength = 0, subscriptionCount = 0; uint[] subscriptionHandles = null;
			AmtCallStatus status;
			// The general enumeration returns handles only, so both counts are taken from the
			// array length. The older call reports them itself.
			if ((double)parent.CoreVersion >= 3.0)
			{
				status = (AmtCallStatus)(int)service.EnumerateGeneralAlertSubscriptions(0, false, out subscriptionHandles);
				if (subscriptionHandles != null) { subscriptionHandlesLength = (uint)(subscriptionHandles.Length); subscriptionCount = (uint)(subscriptionHandles.Length); }
			}
			else
			{
				status = (AmtCallStatus)(int)service.EnumerateAlertSubscriptions(1, 0, false, out subscriptionHandlesLength, out subscriptionCount, out subscriptionHandles);
			}
			// A null handle list is treated as empty, giving an empty cached array.
			if (subscriptionHandles == null) subscriptionHandles = new uint[0];
			ArrayList results2 = new ArrayList();
			foreach (uint subscriptionHandle in subscriptionHandles)
			{
				if ((double)parent.CoreVersion >= 3.0)
				{
					AlertSubscriptionGeneralType subscription;
					service.GetGeneralAlertSubscription(subscriptionHandle, out subscription);
					// Only SNMP subscriptions produce entries; the Soap type branch adds none.
					if (subscription.Item.GetType() == typeof(global::ManageabilityStack.AlertSubscriptionSNMPType))
					{
						AlertSubscriptionSNMPType s = (AlertSubscriptionSNMPType)subscription.Item;
						// IP elements are parsed into an IPAddress, and host names are kept as
						// text in Hostname.
						if (s.Address.ItemElementName == EventItemChoiceType.IPv4Address || s.Address.ItemElementName == EventItemChoiceType.IPv6Address)
						{
							results2.Add(new AmtAlertSubscription(subscriptionHandle, IPAddress.Parse(s.Address.Item), subscription.PolicyID));
						}
						else
						{
							results2.Add(new AmtAlertSubscription(subscriptionHandle, s.Address.Item, subscription.PolicyID));
						}
					}
					else if (subscription.Item.GetType() == typeof(global::ManageabilityStack.AlertSubscriptionSoapType))
					{
					}
				}
				else
				{
					AlertSubscriptionType subscription;
					service.GetAlertSubscription(subscriptionHandle, out subscription);
					uint ipuint = subscription.DestinationAddress;
					// The stored value is big-endian, so it is swapped to host order before the
					// IPAddress(long) constructor reads it. On a little-endian host, 0xC0A8010A
					// swaps to 0x0A01A8C0, which reads back as 192.168.1.10.
					ipuint = (uint)IPAddress.NetworkToHostOrder((Int32)ipuint);
					results2.Add(new AmtAlertSubscription(subscriptionHandle, new IPAddress(ipuint), subscription.AlertSubscriptionPolicyID));
				}
			}
			SubscriptionsCache = (AmtAlertSubscription[])results2.ToArray(typeof(AmtAlertSubscription));
			return SubscriptionsCache;
		}

		/// <summary>
		/// Compares y to x, so a later TimeStamp sorts first.
		/// </summary>
		private class AmtEventComparerClass : IComparer
		{
			int IComparer.Compare(Object x, Object y)
			{
				AmtEvent xx = (AmtEvent)x;
				AmtEvent yy = (AmtEvent)y;
				return yy.TimeStamp.CompareTo(xx.TimeStamp);
			}
		}


		// 
		// Event Filter
		//

		private AmtEventFilter[] EventFiltersCache = null;

		/// <summary>
		/// Local mode returns an empty array. The WS-Management path is checked before the cache,
		/// is never cached, returns null on a failed enumeration, uses each PolicyID as the handle
		/// and sorts by policy ID. The service path enumerates from index 1, then fetches each
		/// filter by handle.
		/// </summary>
		public AmtEventFilter[] GetEventFilters()
		{
			if (local) return new AmtEventFilter[0];
			if (parent.WsMan != null)
			{
				MOF_CLASSES.AMT_PETFilterSettingType[] entries = (MOF_CLASSES.AMT_PETFilterSettingType[])parent.WsMan.Enumerate(typeof(MOF_CLASSES.AMT_PETFilterSettingType));
				if (entries == null) { return null; }
				ArrayList results = new ArrayList();
				foreach (MOF_CLASSES.AMT_PETFilterSettingType entry in entries) results.Add(new AmtEventFilter((uint)entry.PolicyID, entry));
				results.Sort(new AmtEventFilterComparerClass());
				return (AmtEventFilter[])results.ToArray(typeof(AmtEventFilter));
			}
			if (EventFiltersCache != null) return EventFiltersCache;
			if (service == null) return new AmtEventFilter[0];
			uint handleCount = 0, count = 0; uint[] handles = null;
			AmtCallStatus status = (AmtCallStatus)(int)service.EnumerateEventFilters(1, 0, false, out handleCount, out count, out handles);
			AmtEventFilter[] results2 = new AmtEventFilter[count];
			int j = 0;
			foreach (uint i in handles)
			{
				// Rechecked on each filter because Dispose may null the service during the loop.
				if (service == null) return new AmtEventFilter[0];
				EventFilterType filter;
				service.GetEventFilter(i, out filter);
				results2[j++] = new AmtEventFilter(i, filter);
			}
			EventFiltersCache = results2;
			return EventFiltersCache;
		}

		/// <summary>
		/// Sorts filters in ascending order of policy ID.
		/// </summary>
		private class AmtEventFilterComparerClass : IComparer
		{
			int IComparer.Compare(Object x, Object y)
			{
				AmtEventFilter xx = (AmtEventFilter)x;
				AmtEventFilter yy = (AmtEventFilter)y;
				return xx.Filter.AlertSubscriptionPolicyID.CompareTo(yy.Filter.AlertSubscriptionPolicyID);
			}
		}

		/// <summary>
		/// Maps the bitmaps onto flags: FilterAction bit 0x01 is SendAlert and 0x80 is LogOnEvent,
		/// while FilterConfiguration 0x80 is EnableFilter and 0x40 is OEMFilter. For example,
		/// FilterAction 0x81 sets both SendAlert and LogOnEvent.
		/// </summary>
		public AmtCallStatus AddEventFilter(EventFilterType filter)
		{
      // Cleared up front on both paths, whether or not the add succeeds.
      EventFiltersCache = null;
			if (parent.WsMan != null) {
        parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_PETFilterSettingType));
        MOF_CLASSES.AMT_PETFilterSettingType instance = new MOF_CLASSES.AMT_PETFilterSettingType();
        instance.PolicyID = filter.AlertSubscriptionPolicyID;
        instance.DeviceAddress = filter.DeviceAddress;
        instance.Entity = filter.Entity;
        instance.EntityInstance = filter.EntityInstance;
        instance.EventOffset = filter.EventOffset;
        instance.EventSensorType = filter.EventSensorType;
        instance.EventSeverity = filter.EventSeverity;
        instance.EventSourceType = filter.EventSourceType;
        instance.EventType = filter.EventType;
        if ((filter.FilterAction & 1) != 0) { instance.SendAlert = true; }
        if ((filter.FilterAction & 128) != 0) { instance.LogOnEvent = true; }
        if ((filter.FilterConfiguration & 128) != 0) { instance.EnableFilter = true; }
        if ((filter.FilterConfiguration & 64) != 0) { instance.OEMFilter = true; }
        instance.SensorNumber = filter.SensorNumber;
        instance.ElementName = "Intel(r) AMT PET Filter " + instance.PolicyID;
        // Both names derive from the policy ID; policy 3 gives InstanceID "3".
        instance.InstanceID = instance.PolicyID.ToString();
        try { parent.WsMan.Create(instance); } catch (Exception) { return AmtCallStatus.FAILED_WEB_CALL; }
        return AmtCallStatus.SUCCESS;
      }
      uint eventFilterHandle;
      return (AmtCallStatus)(int)service.AddEventFilter(filter, out eventFilterHandle);
		}

		/// <summary>
		/// The WS-Management path needs filter.Wsman, which only the WS-Management constructor
		/// sets. A false result from Delete and any exception both map to FAILED_WEB_CALL.
		/// </summary>
		public AmtCallStatus RemoveEventFilter(AmtEventFilter filter)
		{
      EventFiltersCache = null;
			if (parent.WsMan != null) {
        parent.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_PETFilterSettingType));
        try { if (!parent.WsMan.Delete(filter.Wsman)) return AmtCallStatus.FAILED_WEB_CALL; } catch (Exception) { return AmtCallStatus.FAILED_WEB_CALL; }
        return AmtCallStatus.SUCCESS;
      }
      return (AmtCallStatus)(int)service.RemoveEventFilter(filter.Handle);
		}
  }

	/// <summary>
	/// Wsman is marked NonSerialized, so a serialized copy keeps Handle and Filter but loses the
	/// instance needed for WS-Management deletion.
	/// </summary>
	[Serializable]
	public class AmtEventFilter
	{
		public uint Handle;
		public EventFilterType Filter;
		[NonSerialized] public MOF_CLASSES.AMT_PETFilterSettingType Wsman;

		public AmtEventFilter()
		{
		}

		public AmtEventFilter(uint handle, EventFilterType filter)
		{
			Handle = handle; Filter = filter; Wsman = null;
		}

		/// <summary>
		/// Reverses the flag mapping in AddEventFilter and also sets 0x20 when OEMFilter is false.
		/// For example, SendAlert plus EnableFilter with no log and no OEM gives FilterAction 0x01
		/// and FilterConfiguration 0xA0.
		/// </summary>
		public AmtEventFilter(uint handle, MOF_CLASSES.AMT_PETFilterSettingType filter)
		{
			Handle = handle; Wsman = filter;
			Filter = new EventFilterType();

			// Fill in Filter object using WSMan data
			Filter.AlertSubscriptionPolicyID = filter.PolicyID;
			Filter.DeviceAddress = filter.DeviceAddress;
			Filter.Entity = filter.Entity;
			Filter.EntityInstance = filter.EntityInstance;
			Filter.EventOffset = filter.EventOffset;
			Filter.EventSensorType = filter.EventSensorType;
			Filter.EventSeverity = filter.EventSeverity;
			Filter.EventSourceType = filter.EventSourceType;
			Filter.EventType = filter.EventType;

			// Decode the FilterAction and FilterConfiguration bitmaps
			Filter.FilterAction = 0;
			if (filter.SendAlert) Filter.FilterAction += 0x01;
			if (filter.LogOnEvent) Filter.FilterAction += 0x80;
			Filter.FilterConfiguration = 0;
			if (filter.EnableFilter) Filter.FilterConfiguration += 0x80;
			if (filter.OEMFilter) Filter.FilterConfiguration += 0x40;
			else Filter.FilterConfiguration += 0x20;

			Filter.SensorNumber = filter.SensorNumber;
		}

		/// <summary>
		/// Entity 0 and type or sensor value 255 mean any, and their resource text is appended
		/// without the ", " used before specific names. An offset above 127 is a deassertion, so
		/// 131 shows as offset 3 with the deassert text. Offset 15 adds no offset text.
		/// </summary>
		public string GetFilterString()
		{
			string str = "";
			if (Filter.Entity == 0) { str += Resources.EventManager_ANYENTITY; }
			else { str += AmtEventData.GetEntityTypeStr(Filter.Entity); }
			if (Filter.EventType == 255) { str += Resources.EventManager_ANYTYPE; }
			else { str += ", " + AmtEventData.GetEventTypeStr(Filter.EventType); }
			if (Filter.EventSensorType == 255) { str += Resources.EventManager_ANYSENSOR; }
			else
			{
				str += ", " + AmtEventData.GetEventSensorTypeStr(Filter.EventSensorType);
				if (Filter.EventOffset > 127) { str += string.Format(" (Offset {0}, {1})", Filter.EventOffset - 128, Resources.Deassert); }
				else if (Filter.EventOffset != 15) { str += string.Format(" (Offset {0})", Filter.EventOffset); }
			}
			return str;
		}

		/// <summary>
		/// A filter whose configuration lacks bit 0x80 reads as disabled. Otherwise the four
		/// combinations of the log bit 0x80 and the alert bit 0x01 each select one text.
		/// </summary>
		public string GetActionString()
		{
			string s = "";
			if ((Filter.FilterConfiguration & 0x80) == 0) { s = Resources.EventManager_DISABLEDFLT; }
			else
			{
				if (((Filter.FilterAction & 0x80) == 0) & ((Filter.FilterAction & 0x01) == 0)) s = Resources.EventManager_DONOTHING;
				if (((Filter.FilterAction & 0x80) != 0) & ((Filter.FilterAction & 0x01) == 0)) s = Resources.EventManager_LOGEVT;
				if (((Filter.FilterAction & 0x80) == 0) & ((Filter.FilterAction & 0x01) != 0)) s = Resources.EventManager_ALTEVT;
				if (((Filter.FilterAction & 0x80) != 0) & ((Filter.FilterAction & 0x01) != 0)) s = Resources.EventManager_LOGALTEVT;
			}
			return s;
		}

	}

	/// <summary>
	/// Exactly one of Address and Hostname is set, depending on the constructor. WS-Management
	/// entries have Handle 0 and are identified by Wsman instead.
	/// </summary>
	public class AmtAlertSubscription
	{
		public uint Handle;
		public IPAddress Address;
		public string Hostname;
		public byte FilterPolicyID;
		public MOF_CLASSES.AMT_SNMPEventSubscriberType Wsman;

		public AmtAlertSubscription(uint handle, IPAddress address, byte filterPolicyID)
		{
			Handle = handle; Address = address; FilterPolicyID = filterPolicyID;
		}

		public AmtAlertSubscription(uint handle, string hostname, byte filterPolicyID)
		{
			Handle = handle; Hostname = hostname; FilterPolicyID = filterPolicyID;
		}
	}
}
