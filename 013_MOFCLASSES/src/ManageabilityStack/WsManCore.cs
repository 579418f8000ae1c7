using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Reflection;

using MOF_CLASSES;

namespace ManageabilityStack
{
	/// <summary>
	/// Defines a class that controls all Intel AMT Web Services for Management (WSMAN) protocol
	/// communication between tools and the Intel AMT firmware
	/// </summary>
	public class WsManCore
	{
		private WsManDirectClient WsmanClient;
		private AmtSystem computer;

		/// <summary>
		/// Used to create a WSMAN object for a given computer, host, and credentials.
		/// </summary>
		/// <param name="computer">AmtSystem object that allows to display debug display information.</param>
		/// <param name="host">An IP address or DNS host name of an Intel AMT WSMAN target</param>
		/// <param name="user">Intel AMT WSMAN target Digest Login name</param>
		/// <param name="pass">Intel AMT WSMAN target Digest password</param>
		/// <param name="tls">TLS enabled on WSMAN connection</param>
		/// <param name="port">the port of the target Intel AMT WSMAN target to which to go</param>
		/// <param name="httpproxy">The proxy to use for outbound WSMAN connections</param>
		/// <param name="connectioncheck">Data type to attempt getter from the target</param>
		/// <returns>if exception, returns NULL, otherwise return new WsManCore object</returns>
		public static WsManCore CreateWsManCore(AmtSystem computer, string host, string user, string pass, bool tls, UInt16 port, WebProxy httpproxy, Type connectioncheck)
		{
			// A failed client setup turns WsManActive off for the whole process, so every later
			// call returns null here until something sets it back to true.
			if (WsManActive == false) return null;
			WsManDirectClient client = null;

			// Setup the WSMAN stack for this computer, this includes: remote debugging, login accounts, connect options...
			try
			{
				// Constructing the client is the only step that disables the stack on failure. A
				// failed connection check below returns null but leaves WsManActive set.
				client = new WsManDirectClient(host, user, pass, tls, port, httpproxy);
			}
			catch(Exception)
			{
				WsManActive = false;
				return null;
			}
			
			// Perform a connection check if desired
			if (connectioncheck != null)
			{
				try
				{
					// The check result is discarded, since only whether the request throws
					// matters. A non-null connectioncheck type therefore costs one round trip to
					// the target before the object exists.
					client.Get(connectioncheck, null);
				}
				catch(Exception)
				{
					return null;
				}
			}

			return new WsManCore(computer, client);
		}

		/// <summary>
		/// Both caches are keyed by the data class Type, so each type holds one result. The
		/// enumerate cache stores the array from ToArray, and the get cache stores the single
		/// object.
		/// </summary>
		private Hashtable WsManEnumCache = new Hashtable();
		private Hashtable WsManGetCache = new Hashtable();
		/// <summary>
		/// Non-null while a background fetch runs. FetchAllCache uses it to avoid starting a second
		/// fetch thread.
		/// </summary>
		private Thread CacheFetchThread = null;

		private WsManCore(AmtSystem computer, WsManDirectClient WsmanClient)
		{
			this.computer = computer;
			this.WsmanClient = WsmanClient;
		}

		/// <summary>
		/// Clear the WSMAN cache
		/// </summary>
		public void ClearCache()
		{
			WsManEnumCache.Clear();
			WsManGetCache.Clear();
		}

		/// <summary>
		/// Clear a specific entry in the WSMAN cache
		/// </summary>
		/// <param name="t">The entry to remove from the cache</param>
		public void ClearCache(Type t)
		{
			// Remove on a Hashtable with a key that is absent does nothing, so this is fine to
			// call for types that were never cached.
			WsManEnumCache.Remove(t);
			WsManGetCache.Remove(t);
		}

		/// <summary>
		/// Determine if a item is in the WSMAN cache
		/// </summary>
		public bool IsCached(Type t)
		{
			return (WsManEnumCache.ContainsKey(t) || WsManGetCache.ContainsKey(t));
		}

		/// <summary>
		/// Fectch all locaally understood WSMAN schema from the target device (it automatically detects what it knows)
		/// </summary>
		public void FetchAllCache()
		{
			// This check and the assignment below are not atomic. Two callers on different threads
			// can both see null and each start a fetch.
			if (CacheFetchThread != null) return;
			CacheFetchThread = new Thread(new ThreadStart(FetchAllCacheEx));
			CacheFetchThread.Start();
		}

		/// <summary>
		/// Runs on the fetch thread and fills WsManEnumCache through Enumerate while other threads
		/// may read or write the same Hashtables. The loop stops as soon as a known computer leaves
		/// the Connected state, and a null computer never stops it.
		/// </summary>
		private void FetchAllCacheEx()
		{
			Assembly MOFCLASSES = Assembly.GetAssembly(typeof(AMT_GeneralSettingsType));
			Type t;
			foreach(Type x in MOFCLASSES.GetTypes())
			{
				t = x;
				try
				{
					if ((computer != null) && (computer.State != AmtSystemObjState.Connected)) break;
					// Only types whose full name starts with MOF_CLASSES.CIM_ or MOF_CLASSES.AMT_
					// and ends with Type are enumerated. For example,
					// MOF_CLASSES.CIM_FilterCollectionType qualifies and ManageabilityStack.WsManCore does
					// not. Failures are swallowed so that one bad type does not stop the rest.
					if ((t.FullName.StartsWith("MOF_CLASSES.CIM_") || t.FullName.StartsWith("MOF_CLASSES.AMT_")) && (t.FullName.EndsWith("Type"))) Enumerate(t);
				}
				catch(Exception) {}
			}
			// Cleared only after the loop ends, including an early break, so a later FetchAllCache
			// call can start a new fetch.
			CacheFetchThread = null;
		}

		/// <summary>
		/// Execute a WSMAN enumerate request. This returns a collection of zero or more
		/// instances of the object specified. If in cache, data is returned from the cache.
		/// </summary>
		/// <param name="t">The object type to enumerate</param>
		/// <returns>Returns the object in a array of object types</returns>
		public object Enumerate(Type t)
		{
			object r = WsManEnumCache[t];
			// A null result is never stored, because failures return before the cache write. A
			// type whose enumeration failed is therefore retried on the next call.
			if (r != null) return WsManEnumCache[t];
			try
			{
				r = WsmanClient.Enumerate(t).ToArray(t);
			}
			catch(Exception e)
			{
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, "WSMAN Enumerate: " + t.ToString());
				AmtDebugForm.LogException(this, e);
				return null;
			}
			AmtDebugForm.LogWsManCall(this, "WSMAN Enumerate: " + t.ToString(), r);
			WsManEnumCache[t] = r;
			return r;
		}

		/// <summary>
		/// Execute a WSMAN enumerate request. This returns a collection of zero or more
		/// instances of the object specified. No cache is used.
		/// </summary>
		/// <param name="t">The object type to enumerate</param>
		/// <returns>Returns the object in a array of object types</returns>
		public object EnumerateNoCache(Type t)
		{
			object r;
			try
			{
				r = WsmanClient.Enumerate(t).ToArray(t);
			}
			catch(Exception e)
			{
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, "WSMAN Enumerate: " + t.ToString());
				AmtDebugForm.LogException(this, e);
				return null;
			}
			AmtDebugForm.LogWsManCall(this, "WSMAN Enumerate: " + t.ToString(), r);
			// Bypasses the cache for reading but still stores the fresh result, so later Enumerate
			// calls return this newer array.
			WsManEnumCache[t] = r;
			return r;
		}

		/// <summary>
		/// Request a resource from the Intel AMT WSMAN target.
		/// </summary>
		/// <param name="endpoint">Endpoint reference of the data to retrieve</param>
		/// <returns>If successful, returns a object, otherwise returns NULL</returns>
		public object Get(EndpointReferenceType endpoint)
		{
			object r;
			try
			{
				// Only ArgumentNullException is caught here, so any other failure from the client
				// reaches the caller, unlike the typed Get overloads.
				r = WsmanClient.Get(endpoint);
			}
			catch(ArgumentNullException)
			{
				// Calling ToString on a null endpoint throws NullReferenceException from inside
				// this handler.
				AmtDebugForm.LogWsManCall(this, "WSMAN GetEndpoint: " + endpoint.ToString() + " - NULL ARG", null);
				return null;
			}
			AmtDebugForm.LogWsManCall(this, "WSMAN GetEndpoint: " + endpoint.ToString(), r);
			return r;
		}

		/// <summary>
		/// Request a resource from the Intel AMT WSMAN target. Cached if possible.
		/// </summary>
		/// <param name="t">Type of data to retrieve</param>
		/// <returns>If successful, returns a object, otherwise returns NULL</returns>
		public object Get(Type t)
		{
			object r = WsManGetCache[t];
			// A cached entry is returned without contacting the target. Put clears the entry for
			// its content type on success, and ClearCache clears it on request.
			if (r != null) return WsManGetCache[t];
			try
			{
				r = WsmanClient.Get(t, null);
			}
			catch(Exception e)
			{
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, "WSMAN Get: " + t.ToString());
				AmtDebugForm.LogException(this, e);
				return null;
			}
			AmtDebugForm.LogWsManCall(this, "WSMAN Get: " + t.ToString(), r);
			WsManGetCache[t] = r;
			return r;
		}

		/// <summary>
		/// Request a resource from the Intel AMT WSMAN target.
		/// </summary>
		/// <param name="t">Type of data to retrieve</param>
		/// <returns>If successful, returns a object, otherwise returns NULL</returns>
		public object GetNoCache(Type t)
		{
			return GetNoCache(t, null);
		}

		/// <summary>
		/// Request a resource from the Intel AMT WSMAN target.
		/// </summary>
		/// <param name="t">Type of data to retrieve</param>
		/// <param name="extraHeader">Extra WSMAN header element to supply</param>
		/// <returns>If successful, returns a object, otherwise returns NULL</returns>
		public object GetNoCache(Type t, String extraHeader)
		{
			object r;
			try
			{
				r = WsmanClient.Get(t, extraHeader);
			}
			catch(Exception e)
			{
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, "WSMAN Get: " + t.ToString());
				AmtDebugForm.LogException(this, e);
				return null;
			}
			AmtDebugForm.LogWsManCall(this, "WSMAN Get: " + t.ToString(), r);
			// Bypasses the cache for reading but overwrites the cached entry, including results
			// fetched with an extraHeader.
			WsManGetCache[t] = r;
			return r;
		}

		/// <summary>
		/// Invokes a action on a WSMAN target
		/// </summary>
		/// <param name="o">Action and action parameters</param>
		/// <returns>If successful, returns a object, otherwise returns NULL</returns>
		public object Invoke(object o)
		{
			return Invoke(o, null);
		}

		/// <summary>
		/// Invokes a action on a WSMAN target
		/// </summary>
		/// <param name="o">Action and action parameters</param>
		/// <param name="extraHeader">Extra WSMAN header element to supply</param>
		/// <returns>If successful, returns a object, otherwise returns NULL</returns>
		public object Invoke(object o, string extraHeader)
		{
			object r;
			try
			{
				r = WsmanClient.Invoke(o, extraHeader);
			}
			catch(Exception e)
			{
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, "WSMAN Invoke: " + o.GetType().ToString());
				AmtDebugForm.LogException(this, e);
				return null;
			}
			// The log records the request object o and not the result r.
			AmtDebugForm.LogWsManCall(this, "WSMAN Invoke: " + o.GetType().ToString(), o);
			return r;
		}

		/// <summary>
		/// Get a endpoint reference object required to preform certain WSMAN operations. The result is not cached.
		/// </summary>
		/// <param name="resource">Object to get the endpoint reference of</param>
		/// <returns>Returns the endpoint reference</returns>
		public EndpointReferenceType GetEndPoint(object resource)
		{
			// Any exception from the client reaches the caller, and a null resource throws on
			// GetType before any request is made.
			AmtDebugForm.LogWsManCall(this, "WSMAN GetEndpoint: " + resource.GetType().ToString(), resource);
			return WsmanClient.GetEndpointReference(resource);
		}

		/// <summary>
		/// Update a resource in the Intel AMT WSMAN target
		/// </summary>
		/// <param name="content">The object to write to the WSMAN target</param>
		/// <returns>Returns TRUE on success, FALSE on failute</returns>
		public bool Put(object content)
		{
			bool status = false;
			try
			{
				status = WsmanClient.Put(content);
			}
			catch(Exception e)
			{
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.CallFailed, "WSMAN Put: " + content.GetType().ToString());
				AmtDebugForm.LogException(this, e);
				return false;
			}
			AmtDebugForm.LogWsManCall(this, "WSMAN Put: " + content.GetType().ToString(), content);
			// Only the cache entry for the exact runtime type of content is dropped. Cached
			// results for other types that may reflect the change stay in place.
			if (status) ClearCache(content.GetType());
			return status;
		}

		/// <summary>
		/// Delete a item by a reference object. The deletion happens directly. Use only with "yes" warnings to customer.
		/// </summary>
		/// <returns>Return TRUE on success, FALSE on failure</returns>
		public bool Delete(object res)
		{
			// Unlike Get, Put and Invoke, the delete and create calls are not wrapped, so
			// exceptions from the client reach the caller. They also leave the cache untouched,
			// and removed items can still be returned from it.
			return WsmanClient.Delete(res);
		}

		/// <summary>
		/// Delete a item by using a InstanceID. The deletion happens directly. Use only with "yes" warnings to customer.
		/// </summary>
		/// <param name="resource">type of resource to delete</param>
		/// <param name="instanceid">The InstanceID of the item to delete</param>
		/// <returns>Return TRUE on success, FALSE on failure</returns>
		public bool Delete(Type resource, string instanceid)
		{
			// The item is selected by the InstanceID key property. Types whose CimKey is a
			// different property, such as CreationClassName and Name or Antecedent and Dependent,
			// need Delete(object) or DeleteByRef instead.
			return WsmanClient.Delete(resource, "InstanceID", instanceid);
		}

		/// <summary>
		/// Delete a item by a reference object. The deletion happens directly. Use only with "yes" warnings to customer.
		/// </summary>
		/// <returns>Return TRUE on success, FALSE on failure</returns>
		public bool DeleteByRef(EndpointReferenceType resource)
		{
			return WsmanClient.DeleleByRef(resource);
		}

		/// <summary>
		/// Create a new object on a WSMAN target. Only supported for some objects.
		/// </summary>
		/// <returns>Returns the result object on success, NULL on failure</returns>
		public string Create(object o)
		{
			return WsmanClient.Create(o);
		}

		// This internal boolean is used to disable the WSMAN stack.
		// This is because when remote debugging is done over the emulated serial
		// port, the IDE tools still access the serial port, even if we are not using it.
		// This can cause a performance problem if a WSMAN connection is attemped, the lockout timeout
		// kicks in and traffic access becomes very slow. To disable, do this:
		// WsManActive = false;
		public static bool WsManActive = true;
	}
}
