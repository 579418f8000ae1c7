/*
 * Manages a device's remote-access setup through one of two transports: system.WsMan when it is
 * non-null, otherwise the RemoteAccessAdminService passed in, and each public method picks its
 * branch by that test. Servers, policies and the two user-initiated interface flags are read
 * lazily into private cache fields. Write methods set those fields back to null, or reset the
 * 'set' flags, so the next read fetches again. FetchCache fills all three caches and sets the
 * cached flag, and ClearCache drops them. The nested server and policy types carry data for both
 * transports and convert to and from the service's address, authentication and extended-data
 * shapes.
 */
using System;
using System.Net;

namespace ManageabilityStack
{
	public class AmtRemoteAccessAdmin
	{
		/// <summary>
		/// system supplies WsMan and LimitedFeatures, which steer every method; service is the
		/// fallback transport and is released by Dispose.
		/// </summary>
		AmtSystem system;
		RemoteAccessAdminService service;
		
		public bool IsCached() { return cached; } // Return true is cached services will not hit in the network.
		/// <summary>
		/// Only FetchCache sets this to true and only ClearCache sets it back; the write methods
		/// that null a cache field leave it unchanged.
		/// </summary>
		private bool cached = false;
		
		[Serializable]
		public class AmtRemoteAccessServer {
			/// <summary>
			/// On the WsMan path this is the numeric tail of the access point's name (see
			/// GetHandleFromString); AddRemoteServer's service path writes the new handle back here
			/// through out.
			/// </summary>
			public uint Handle;
			
			public string ServerName;
			public IPAddress ServerAddress;
			public string ServerCommonName;
			public ushort Port;
			
			public uint MutualAuthCertHandle;
			/// <summary>
			/// No constructor sets MutualAuthCert; AddRemoteServer on the WsMan path reads its
			/// Endpoint when Username is empty, so it must be filled before that call.
			/// </summary>
			public AmtSecurityAdmin.AmtStoredCert MutualAuthCert;
			
			public string Username;
			public string Password;
			
			/// <summary>
			/// Filled only by GetRemoteServers on the WsMan path: RemoveRemoteServer deletes by
			/// wsmanRef, and wsmanPassword, set only for username/password servers, is what
			/// SetRemoteServerPassword edits.
			/// </summary>
			public MOF_CLASSES.EndpointReferenceType wsmanRef;
			public MOF_CLASSES.AMT_MPSUsernamePasswordType wsmanPassword;
			
			public AmtRemoteAccessServer() {}
			
			public AmtRemoteAccessServer(uint handle, MpsAddressType address, ushort port, AuthType auth)
			{
				Handle = handle;
				// Exact type tests pick the branch: Item holds a string for a host name or an
				// IpAddressType for an address with common name; any other type leaves name and
				// address unset.
				if (address.Item.GetType() == typeof(string)) ServerName = (string)address.Item;
				if (address.Item.GetType() == typeof(IpAddressType)) {
					IpAddressType a = (IpAddressType)address.Item;
					ServerAddress = IPAddress.Parse(a.Ip.Item);
					ServerCommonName = a.CN;
				}
				// If auth.Item is neither type, the certificate handle and the credentials all
				// stay at their defaults.
				if (auth.Item.GetType() == typeof(MutualAuthType)) {
					MutualAuthType m = (MutualAuthType)auth.Item;
					MutualAuthCertHandle = m.TlsCertHandle;
				} else if (auth.Item.GetType() == typeof(UserNamePwdType)) {
					UserNamePwdType u = (UserNamePwdType)auth.Item;
					Username = u.UserName;
					Password = u.Password;
				}
				Port = port;
			}
			
			public AmtRemoteAccessServer(uint handle, string serverName, ushort port, string username, string password)
			{
				Handle = handle;
				ServerName = serverName;
				Port = port;
				Username = username;
				Password = password;
			}
			
			public AmtRemoteAccessServer(uint handle, IPAddress serverAddress, string commonName, ushort port, string username, string password)
			{
				Handle = handle;
				ServerAddress = serverAddress;
				ServerCommonName = commonName;
				Port = port;
				Username = username;
				Password = password;
			}
			
			public AmtRemoteAccessServer(uint handle, string serverName, ushort port, uint mutualAuthCertHandle)
			{
				Handle = handle;
				ServerName = serverName;
				Port = port;
				MutualAuthCertHandle = mutualAuthCertHandle;
			}
			
			public AmtRemoteAccessServer(uint handle, IPAddress serverAddress, string commonName, ushort port, uint mutualAuthCertHandle)
			{
				Handle = handle;
				ServerAddress = serverAddress;
				ServerCommonName = commonName;
				Port = port;
				MutualAuthCertHandle = mutualAuthCertHandle;
			}
			
			public MpsAddressType Address
			{
				get {
					// An address takes precedence over a name: once ServerAddress is set,
					// ServerName is not sent.
					if (ServerAddress != null) {
						IpAddressType i = new IpAddressType();
						i.Ip = new NodeAddressType();
						i.Ip.Item = ServerAddress.ToString();
						i.Ip.ItemElementName = EventItemChoiceType.IPv4Address;
						i.CN = ServerCommonName;
						MpsAddressType m = new MpsAddressType();
						m.Item = i;
						return m;
					} else {
						MpsAddressType m = new MpsAddressType();
						m.Item = ServerName;
						return m;
					}
				}
			}
			
			public AuthType Authentication
			{
				get {
					// Username/password is chosen only when both are non-null; otherwise a
					// mutual-auth item is built from MutualAuthCertHandle, which is 0 if no
					// certificate constructor was used.
					if (Username != null && Password != null) {
						UserNamePwdType u = new UserNamePwdType();
						u.UserName = Username;
						u.Password = Password;
						AuthType a = new AuthType();
						a.Item = u;
						return a;
					} else {
						MutualAuthType m = new MutualAuthType();
						m.TlsCertHandle = MutualAuthCertHandle;
						AuthType a = new AuthType();
						a.Item = m;
						return a;
					}
				}
			}
		}
		
		/// <summary>
		/// Values cross the wire as plain numbers: AddRemoteAccessPolicy casts Trigger to ushort or
		/// uint and GetRemoteAccessPolicies casts the device's number back, so a value outside 0–2
		/// passes through without a name.
		/// </summary>
		public enum AmtRemoteAccessTrigger
		{
			USERINITIATED = 0,
			ALERT = 1,
			PERIODIC = 2
		}
		
		/// <summary>
		/// Links a trigger and tunnel lifetime to the handles of the servers it applies to; for
		/// PERIODIC triggers the interval travels as big-endian extended data.
		/// </summary>
		public class AmtRemoteAccessPolicy
		{
			/// <summary>
			/// On the WsMan path this equals the rule's trigger number, so that path builds at most
			/// one policy per trigger.
			/// </summary>
			public uint Handle;
			public uint TunnelLifeTime;
			public AmtRemoteAccessTrigger Trigger;
			public uint[] Servers;
			public uint PeriodicTimer;
			public MOF_CLASSES.AMT_RemoteAccessPolicyRuleType WsmanRef;
			
			public AmtRemoteAccessPolicy(uint handle, uint tunnelLifeTime, AmtRemoteAccessTrigger trigger, uint[] servers, byte[] data)
			{
				Handle = handle;
				TunnelLifeTime = tunnelLifeTime;
				Trigger = trigger;
				Servers = servers;
				
				// Extended data is read only for PERIODIC and only when it is exactly 4 or 8
				// bytes, as a big-endian integer; e.g. bytes 00 00 0E 10 give 3600. Any other
				// length leaves PeriodicTimer at 0.
				if (Trigger == AmtRemoteAccessTrigger.PERIODIC && data != null) {
					if (data.Length == 4) {
						PeriodicTimer = (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(data, 0));
					} else if (data.Length == 8) {
						PeriodicTimer = (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt64(data, 0));
					}
				}
			}
			
			public byte[] GetData() {
				// PERIODIC always yields 8 bytes, the timer widened to long in network order, so
				// 3600 becomes 00 00 00 00 00 00 0E 10; other triggers give an empty array, never
				// null.
				if (Trigger == AmtRemoteAccessTrigger.PERIODIC) return BitConverter.GetBytes(IPAddress.HostToNetworkOrder((long)PeriodicTimer));
				else return new byte[0];
			}
		}
		
		/// <summary>
		/// null means not loaded yet; an empty array is a valid loaded result, which the getters'
		/// null checks keep apart.
		/// </summary>
		private AmtRemoteAccessServer[] RemoteServersCache = null;
		private AmtRemoteAccessPolicy[] RemoteAccessPoliciesCache = null;
		/// <summary>
		/// Index 0 and 1 are the two interface sources; the Set array marks which entries hold a
		/// fetched value, since false in the value array is also a real state.
		/// </summary>
		private bool[] UserInitiatedInterfaceConfigurationCache = new bool[2];
		private bool[] UserInitiatedInterfaceConfigurationCacheSet = new bool[2];
		
		public AmtRemoteAccessAdmin(AmtSystem system, RemoteAccessAdminService service)
		{
			this.system = system;
			this.service = service;
		}
		
		public void Dispose()
		{
			// service is nulled so a second Dispose does not dispose it again.
			if (service != null) service.Dispose();
			service = null;
		}
		
		public void ClearCache()
		{
			// Fresh all-false arrays replace the flag arrays rather than clearing them in place.
			cached = false;
			RemoteServersCache = null;
			RemoteAccessPoliciesCache = null;
			UserInitiatedInterfaceConfigurationCache = new bool[2];
			UserInitiatedInterfaceConfigurationCacheSet = new bool[2];
		}
		
		/// <summary>
		/// Each getter fills its own cache as a side effect; the returned statuses are not checked
		/// before cached is set.
		/// </summary>
		public void FetchCache()
		{
			AmtRemoteAccessServer[] remoteServers;
			GetRemoteServers(out remoteServers);
			AmtRemoteAccessPolicy[] remoteAccessPolicies;
			GetRemoteAccessPolicies(out remoteAccessPolicies);
			bool enabled;
			GetUserInitiatedInterfaceConfiguration(0, out enabled);
			GetUserInitiatedInterfaceConfiguration(1, out enabled);
			cached = true;
		}
		
		public AmtCallStatus GetRemoteServers(out AmtRemoteAccessServer[] remoteServers)
		{
			// The cached array itself is handed out, so every caller shares one instance and sees
			// changes made to its items.
			if (RemoteServersCache != null) { remoteServers = RemoteServersCache; return AmtCallStatus.SUCCESS; }
			remoteServers = null;
			
			if (system.WsMan != null) {
				MOF_CLASSES.AMT_RemoteAccessCredentialContextType[] remoteAccessCredentialContexts;
				// Credential contexts are enumerated without cache, and then each context's access
				// point and credential are read with Get.
				remoteAccessCredentialContexts = (MOF_CLASSES.AMT_RemoteAccessCredentialContextType[])system.WsMan.EnumerateNoCache(typeof(MOF_CLASSES.AMT_RemoteAccessCredentialContextType));
				
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				if (remoteAccessCredentialContexts != null && remoteAccessCredentialContexts.Length > 0) {
					
					foreach (MOF_CLASSES.AMT_RemoteAccessCredentialContextType c in remoteAccessCredentialContexts) {
						// A context ties an MPS access point (ElementProvidingContext) to its
						// credential (ElementInContext); contexts where either Get returns null
						// are dropped.
						MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType mpsSap = (MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType)system.WsMan.Get(c.ElementProvidingContext);
						object credential = system.WsMan.Get(c.ElementInContext);
						if (mpsSap != null && credential != null) {
							if (credential.GetType() == typeof(MOF_CLASSES.AMT_MPSUsernamePasswordType)) {
								MOF_CLASSES.AMT_MPSUsernamePasswordType m = (MOF_CLASSES.AMT_MPSUsernamePasswordType)credential;
								// Without a common name AccessInfo is kept as a host name; with
								// one it goes through IPAddress.Parse, which throws
								// FormatException if it is not an address.
								if ((mpsSap.CNSpecified == false) || (mpsSap.CN == null)) {
									AmtRemoteAccessServer s = new AmtRemoteAccessServer(GetHandleFromString(mpsSap.Name), mpsSap.AccessInfo, mpsSap.Port, m.RemoteID, m.Secret);
									s.wsmanRef = c.ElementProvidingContext;
									s.wsmanPassword = m;
									al.Add(s);
								} else {
									AmtRemoteAccessServer s = new AmtRemoteAccessServer(GetHandleFromString(mpsSap.Name), IPAddress.Parse(mpsSap.AccessInfo), mpsSap.CN, mpsSap.Port, m.RemoteID, m.Secret);
									s.wsmanRef = c.ElementProvidingContext;
									s.wsmanPassword = m;
									al.Add(s);
								}
							} else if (credential.GetType() == typeof(MOF_CLASSES.AMT_PublicKeyCertificateType)) {
								MOF_CLASSES.AMT_PublicKeyCertificateType p = (MOF_CLASSES.AMT_PublicKeyCertificateType)credential;
								if ((mpsSap.CNSpecified == false) || (mpsSap.CN == null)) {
									AmtRemoteAccessServer s = new AmtRemoteAccessServer(GetHandleFromString(mpsSap.Name), mpsSap.AccessInfo, mpsSap.Port, GetHandleFromString(p.InstanceID));
									s.wsmanRef = c.ElementProvidingContext;
									al.Add(s);
								} else {
									AmtRemoteAccessServer s = new AmtRemoteAccessServer(GetHandleFromString(mpsSap.Name), IPAddress.Parse(mpsSap.AccessInfo), mpsSap.CN, mpsSap.Port, GetHandleFromString(p.InstanceID));
									s.wsmanRef = c.ElementProvidingContext;
									al.Add(s);
								}
							}
						}
					}
				}
				// Even with no contexts the cache becomes an empty array, so the device is not
				// asked again until a write or ClearCache.
				RemoteServersCache = (AmtRemoteAccessServer[])al.ToArray(typeof(AmtRemoteAccessServer));
				remoteServers = RemoteServersCache;
				return AmtCallStatus.SUCCESS;
			} else {
				uint[] serverHandles;
				// A failed enumeration returns its status with remoteServers null and the cache
				// left unset.
				AmtCallStatus result = (AmtCallStatus)service.EnumerateMpServers(out serverHandles);
				if (result != AmtCallStatus.SUCCESS) return result;
				
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				if (serverHandles != null) {
					foreach (uint h in serverHandles) {
						MpsAddressType address;
						ushort port;
						AuthType auth;
						result = (AmtCallStatus)service.GetMpServer(h, out address, out port, out auth);
						// A server whose GetMpServer call fails is left out, and the method still
						// returns SUCCESS.
						if (result == AmtCallStatus.SUCCESS) al.Add(new AmtRemoteAccessServer(h, address, port, auth));
					}
				}
				RemoteServersCache = (AmtRemoteAccessServer[])al.ToArray(typeof(AmtRemoteAccessServer));
				remoteServers = RemoteServersCache;
				return AmtCallStatus.SUCCESS;
			}
		}
		
		/// <summary>
		/// Keeps the text after the last colon, then after the last space, and parses the rest as
		/// an unsigned number; e.g. "a:b 12" becomes "b 12", then "12", giving 12. A non-numeric or
		/// out-of-range remainder makes UInt32.Parse throw.
		/// </summary>
		public uint GetHandleFromString(string str)
		{
			int i = str.IndexOf(':');
			while (i >= 0) {
				str = str.Substring(i + 1);
				i = str.IndexOf(':');
			}
			i = str.IndexOf(' ');
			while (i >= 0) {
				str = str.Substring(i + 1);
				i = str.IndexOf(' ');
			}
			return UInt32.Parse(str);
		}
		
		public AmtCallStatus SetRemoteServerPassword(AmtRemoteAccessServer server, string newID, string newpassword)
		{
			// Supported only on the WsMan path and only for servers read with a username/password
			// credential; otherwise NOT_PERMITTED is returned without any call.
			if (system.WsMan == null || server.wsmanPassword == null) return AmtCallStatus.NOT_PERMITTED;
			
			// The Specified flags follow nullness, so a null ID or password leaves that field out
			// of the Put request.
			server.wsmanPassword.RemoteID = newID;
			server.wsmanPassword.RemoteIDSpecified = (newID != null);
			server.wsmanPassword.Secret = newpassword;
			server.wsmanPassword.SecretSpecified = (newpassword != null);
			
			// The credential object is changed in place; if the server came from
			// RemoteServersCache, that cache already holds the new ID and secret.
			system.WsMan.Put(server.wsmanPassword);
			return AmtCallStatus.SUCCESS;
		}
		
		public AmtCallStatus RemoveRemoteServer(AmtRemoteAccessServer server)
		{
			if (system.WsMan != null) {
				// Deletes the access point the server came from, then drops the three WsMan type
				// caches describing servers and credentials, plus the local server list.
				if (system.WsMan.DeleteByRef(server.wsmanRef)) {
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType));
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_MPSUsernamePasswordType));
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_RemoteAccessCredentialContextType));
					RemoteServersCache = null;
					return AmtCallStatus.SUCCESS;
				} else {
					return AmtCallStatus.FAILED_WEB_CALL;
				}
			}
			
			// On the service path the local list is dropped only on success, so a failed removal
			// keeps the old list.
			AmtCallStatus r = (AmtCallStatus)service.RemoveMpServer(server.Handle);
			if (r == AmtCallStatus.SUCCESS) RemoteServersCache = null;
			return r;
		}
		
		public AmtCallStatus AddRemoteServer(AmtRemoteAccessServer server)
		{
			if (system.WsMan != null) {
				MOF_CLASSES.AMT_RemoteAccessServiceType.AddMpServer_INPUT input = new MOF_CLASSES.AMT_RemoteAccessServiceType.AddMpServer_INPUT();
				
				// An empty common name counts as none, and CN is then left unspecified.
				if (server.ServerCommonName != null && server.ServerCommonName.Length > 0) {
					input.CN = server.ServerCommonName;
					input.CNSpecified = true;
				}
				
				// Username alone decides the method; Password is sent as it is, even if null.
				if (server.Username != null && server.Username.Length > 0) {
					input.AuthMethod = 2; // Username and password
					input.Username = server.Username;
					input.UsernameSpecified = true;
					input.Password = server.Password;
					input.PasswordSpecified = true;
				} else {
					input.AuthMethod = 1; // Mutual TLS
					// Mutual TLS requires MutualAuthCert to be set, since its Endpoint is read
					// directly.
					input.Certificate = server.MutualAuthCert.Endpoint;
					input.CertificateSpecified = true;
				}
				
				input.Port = server.Port;
				
				// An address wins over ServerName, as in the Address getter; format 3 is used for
				// IPv4 and 4 for IPv6.
				if (server.ServerAddress != null) {
					// IP Address
					input.InfoFormat = 3;
					if (server.ServerAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6) input.InfoFormat = 4;
					input.AccessInfo = server.ServerAddress.ToString();
				} else {
					// Hostname
					input.InfoFormat = 201; // FQDN
					input.AccessInfo = server.ServerName;
				}
				
				MOF_CLASSES.AMT_RemoteAccessServiceType.AddMpServer_OUTPUT r = (MOF_CLASSES.AMT_RemoteAccessServiceType.AddMpServer_OUTPUT)system.WsMan.Invoke(input);
				// A null output means the call itself failed; otherwise caches are cleared and the
				// device's return code is passed back, even when that code is an error.
				if (r != null) {
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType));
					RemoteServersCache = null;
					return (AmtCallStatus)r.ReturnValue;
				} else return AmtCallStatus.FAILED_WEB_CALL;
			}
			
			// The service writes the new handle into server.Handle, and the cache is dropped
			// whatever the status.
			AmtCallStatus s = (AmtCallStatus)service.AddMpServer(server.Address, server.Port, server.Authentication, out server.Handle);
			RemoteServersCache = null;
			return s;
		}
		
		public AmtCallStatus UpdateRemoteServer(AmtRemoteAccessServer server)
		{
			// Calls the service directly without testing system.WsMan, sending the address and
			// authentication rebuilt by the getters; on success the server list reloads on the
			// next read.
			AmtCallStatus r = (AmtCallStatus)service.UpdateMpServer(server.Handle, server.Address, server.Port, server.Authentication);
			if (r == AmtCallStatus.SUCCESS) RemoteServersCache = null;
			return r;
		}
		
		public AmtCallStatus GetRemoteAccessPolicies(out AmtRemoteAccessPolicy[] remotePolicies)
		{
			if (RemoteAccessPoliciesCache != null) { remotePolicies = RemoteAccessPoliciesCache; return AmtCallStatus.SUCCESS; }
			
			// With LimitedFeatures the policy list is cached as an empty array and no call is
			// made.
			if (system.LimitedFeatures) {
				remotePolicies = RemoteAccessPoliciesCache = new AmtRemoteAccessPolicy[0];
				return AmtCallStatus.SUCCESS;
			}
			
			remotePolicies = null;
			
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			if (system.WsMan != null) {
				MOF_CLASSES.AMT_RemoteAccessPolicyAppliesToMPSType[] policyAppliesTo;
				policyAppliesTo = (MOF_CLASSES.AMT_RemoteAccessPolicyAppliesToMPSType[])system.WsMan.EnumerateNoCache(typeof(MOF_CLASSES.AMT_RemoteAccessPolicyAppliesToMPSType));
				if (policyAppliesTo != null && policyAppliesTo.Length > 0) {
					// Each link pairs one rule with one MPS access point, and links sharing a
					// trigger merge into one policy whose Servers grows by one per link; e.g. two
					// trigger-1 links to servers named "x:2" and "x:5" give one policy with Handle
					// 1 and Servers {2, 5}.
					foreach (MOF_CLASSES.AMT_RemoteAccessPolicyAppliesToMPSType p in policyAppliesTo) {
						MOF_CLASSES.AMT_RemoteAccessPolicyRuleType rule = (MOF_CLASSES.AMT_RemoteAccessPolicyRuleType)system.WsMan.Get(p.PolicySet);
						MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType mpsSAP = (MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType)system.WsMan.Get(p.ManagedElement);
						if (rule == null || mpsSAP == null) continue;
						int index = -1;
						// Linear search keeping the last match; because at most one entry per
						// trigger is added, it is the only match.
						for (int i = 0; i < al.Count; i++) {
							if (((AmtRemoteAccessPolicy)al[i]).Handle == rule.Trigger) index = i;
						}
						if (index >= 0) {
							AmtRemoteAccessPolicy policy = (AmtRemoteAccessPolicy)al[index];
							uint[] serversArr = new uint[policy.Servers.Length + 1];
							policy.Servers.CopyTo(serversArr, 0);
							serversArr[serversArr.Length - 1] = GetHandleFromString(mpsSAP.Name);
							policy.Servers = serversArr;
						} else {
							// The first link for a trigger creates the policy, with the trigger as
							// handle and its ExtendedData decoded; WsmanRef keeps this first rule
							// for later deletion.
							AmtRemoteAccessPolicy policy = new AmtRemoteAccessPolicy(rule.Trigger, rule.TunnelLifeTime, (AmtRemoteAccessTrigger)rule.Trigger, new uint[] { GetHandleFromString(mpsSAP.Name) }, rule.ExtendedData);
							policy.WsmanRef = rule;
							al.Add(policy);
						}
					}
				}
			} else {
				uint[] policieHandles;
				AmtCallStatus result = (AmtCallStatus)service.EnumerateRemoteAccessPolicies(out policieHandles);
				// On failure the status is returned with remotePolicies null and no cache set.
				if (result != AmtCallStatus.SUCCESS) return result;
				// Policies whose GetRemoteAccessPolicy call fails are skipped, and the method
				// still reports SUCCESS.
				foreach (uint h in policieHandles) {
					uint tunnelLifeTime;
					uint trigger;
					uint[] servers;
					byte[] extendedData;
					result = (AmtCallStatus)service.GetRemoteAccessPolicy(h, out tunnelLifeTime, out trigger, out servers, out extendedData);
					if (result == AmtCallStatus.SUCCESS) al.Add(new AmtRemoteAccessPolicy(h, tunnelLifeTime, (AmtRemoteAccessTrigger)trigger, servers, extendedData));
				}
			}
			
			RemoteAccessPoliciesCache = (AmtRemoteAccessPolicy[])al.ToArray(typeof(AmtRemoteAccessPolicy));
			remotePolicies = RemoteAccessPoliciesCache;
			return AmtCallStatus.SUCCESS;
		}
		
		public AmtCallStatus RemoveRemoteAccessPolicy(AmtRemoteAccessPolicy policy)
		{
			if (system.WsMan != null) {
				// Deletes the rule held in WsmanRef, then drops the WsMan caches for rules, links
				// and access points so later enumerations fetch them again.
				if (system.WsMan.Delete(policy.WsmanRef)) {
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_RemoteAccessPolicyRuleType));
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_RemoteAccessPolicyAppliesToMPSType));
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType));
					RemoteAccessPoliciesCache = null;
					return AmtCallStatus.SUCCESS;
				} else return AmtCallStatus.FAILED_WEB_CALL;
			}
			
			AmtCallStatus r = (AmtCallStatus)service.RemoveRemoteAccessPolicy(policy.Handle);
			if (r == AmtCallStatus.SUCCESS) RemoteAccessPoliciesCache = null;
			return r;
		}
		
		public AmtCallStatus AddRemoteAccessPolicy(AmtRemoteAccessPolicy policy)
		{
			if (system.WsMan != null) {
				MOF_CLASSES.AMT_RemoteAccessServiceType.AddRemoteAccessPolicyRule_INPUT input = new MOF_CLASSES.AMT_RemoteAccessServiceType.AddRemoteAccessPolicyRule_INPUT();
				
				// ExtendedData is always marked specified; for non-PERIODIC triggers it is an
				// empty array.
				input.ExtendedData = policy.GetData();
				input.ExtendedDataSpecified = true;
				input.Trigger = (ushort)policy.Trigger;
				input.TunnelLifeTime = policy.TunnelLifeTime;
				
				AmtRemoteAccessServer[] remoteServers;
				// Server handles are mapped to endpoint references through GetRemoteServers, which
				// asks the device if its cache is empty.
				AmtCallStatus s = GetRemoteServers(out remoteServers);
				if (s != AmtCallStatus.SUCCESS) return s;
				
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				// Handles with no matching server are skipped without error, and a handle listed
				// twice yields two references.
				foreach (uint server in policy.Servers) {
					foreach (AmtRemoteAccessServer r in remoteServers) {
						if (r.Handle == server) al.Add(r.wsmanRef);
					}
				}
				input.MpServer = (MOF_CLASSES.EndpointReferenceType[])al.ToArray(typeof(MOF_CLASSES.EndpointReferenceType));
				
				MOF_CLASSES.AMT_RemoteAccessServiceType.AddRemoteAccessPolicyRule_OUTPUT output = (MOF_CLASSES.AMT_RemoteAccessServiceType.AddRemoteAccessPolicyRule_OUTPUT)system.WsMan.Invoke(input);
				if (output == null) return AmtCallStatus.FAILED_WEB_CALL;
				
				// Caches are cleared only on a zero return code, unlike AddRemoteServer, which
				// clears them on any non-null output.
				if (output.ReturnValue == 0) {
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_RemoteAccessPolicyRuleType));
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_RemoteAccessPolicyAppliesToMPSType));
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_ManagementPresenceRemoteSAPType));
					RemoteAccessPoliciesCache = null;
				}
				
				return (AmtCallStatus)output.ReturnValue;
			}
			
			// The service writes the new handle into policy.Handle through out.
			AmtCallStatus t = (AmtCallStatus)service.AddRemoteAccessPolicy((uint)policy.Trigger, policy.TunnelLifeTime, policy.Servers, policy.GetData(), out policy.Handle);
			if (t == AmtCallStatus.SUCCESS) RemoteAccessPoliciesCache = null;
			return t;
		}
		
		public AmtCallStatus UpdateRemoteAccessPolicy(AmtRemoteAccessPolicy policy)
		{
			if (system.WsMan != null) {
				// Removal runs first and stops the sequence on failure, so an error there leaves
				// the existing rule in place.
				AmtCallStatus r = RemoveRemoteAccessPolicy(policy);
				if (r != AmtCallStatus.SUCCESS) return r;
				r = AddRemoteAccessPolicy(policy);
				return r;
			}
			
			// The cache is dropped whatever status the service returns.
			AmtCallStatus s = (AmtCallStatus)service.UpdateRemoteAccessPolicy(policy.Handle, policy.TunnelLifeTime, policy.Servers, policy.GetData());
			RemoteAccessPoliciesCache = null;
			return s;
		}
		
		/// <summary>
		/// Close all active remote access connections to the Management Presence Server.
		/// </summary>
		public AmtCallStatus CloseRemoteAccessConnection()
		{
			// A null output maps to FAILED_WEB_CALL; otherwise the device's return code is passed
			// through.
			if (system.WsMan != null) {
				MOF_CLASSES.AMT_RemoteAccessServiceType.CloseRemoteAccessConnection_INPUT m = new MOF_CLASSES.AMT_RemoteAccessServiceType.CloseRemoteAccessConnection_INPUT();
				MOF_CLASSES.AMT_RemoteAccessServiceType.CloseRemoteAccessConnection_OUTPUT r = (MOF_CLASSES.AMT_RemoteAccessServiceType.CloseRemoteAccessConnection_OUTPUT)system.WsMan.Invoke(m);
				if (r == null) return AmtCallStatus.FAILED_WEB_CALL;
				return (AmtCallStatus)r.ReturnValue;
			}
			
			AmtCallStatus result = (AmtCallStatus)service.CloseRemoteAccessConnection();
			return result;
		}
		
		public AmtCallStatus EnableUserInitiatedInterface(uint source, bool enabled)
		{
			// Only sources 0 and 1 exist, and LimitedFeatures blocks every change.
			if (source >= 2 || system.LimitedFeatures) return AmtCallStatus.NOT_PERMITTED;
			
			if (system.WsMan != null) {
				bool enalaw, enaled;
				// WsMan sets both sources in one state value, so the other source's current
				// setting is read first, from cache or the device.
				if (source == 0) enalaw = enabled; else GetUserInitiatedInterfaceConfiguration(0, out enalaw);
				if (source == 1) enaled = enabled; else GetUserInitiatedInterfaceConfiguration(1, out enaled);
				// Bit 0 carries source 0 and bit 1 carries source 1 above 0x8000; e.g. source 0
				// off and source 1 on gives 0x8002.
				ushort requestedState = (ushort)0x8000;
				if (enalaw == true && enaled == false) requestedState = (ushort)0x8001;
				if (enalaw == false && enaled == true) requestedState = (ushort)0x8002;
				if (enalaw == true && enaled == true) requestedState = (ushort)0x8003;
				
				MOF_CLASSES.AMT_UserInitiatedConnectionServiceType.RequestStateChange_INPUT input = new MOF_CLASSES.AMT_UserInitiatedConnectionServiceType.RequestStateChange_INPUT();
				input.RequestedState = requestedState;
				input.RequestedStateSpecified = true;
				MOF_CLASSES.AMT_UserInitiatedConnectionServiceType.RequestStateChange_OUTPUT r = (MOF_CLASSES.AMT_UserInitiatedConnectionServiceType.RequestStateChange_OUTPUT)system.WsMan.Invoke(input);
				if (r == null) return AmtCallStatus.FAILED_WEB_CALL;
				// On success the Set flags are reset so the next read enumerates again; the value
				// array is left as it was.
				if (r.ReturnValue == 0) {
					system.WsMan.ClearCache(typeof(MOF_CLASSES.AMT_UserInitiatedConnectionServiceType));
					UserInitiatedInterfaceConfigurationCacheSet = new bool[2];
				}
				return (AmtCallStatus)r.ReturnValue;
			}
			
			// On the service path only the changed source's entry is cached, and only on success.
			AmtCallStatus result = (AmtCallStatus)service.EnableUserInitiatedInterface(source, enabled);
			if (result == AmtCallStatus.SUCCESS) {
				UserInitiatedInterfaceConfigurationCache[source] = enabled;
				UserInitiatedInterfaceConfigurationCacheSet[source] = true;
			}
			return result;
		}
		
		public AmtCallStatus GetUserInitiatedInterfaceConfiguration(uint source, out bool enabled)
		{
			// A cached value is returned before LimitedFeatures is checked.
			if (UserInitiatedInterfaceConfigurationCacheSet[source]) { enabled = UserInitiatedInterfaceConfigurationCache[source]; return AmtCallStatus.SUCCESS; }
			// Under LimitedFeatures every source reads as enabled without any call.
			if (system.LimitedFeatures) { enabled = true; return AmtCallStatus.SUCCESS; }
			enabled = false;
			
			if (system.WsMan != null) {
				// Enumerate, not EnumerateNoCache, is used here, so WsMan may answer from its own
				// cache; EnableUserInitiatedInterface clears that cache after a change.
				MOF_CLASSES.AMT_UserInitiatedConnectionServiceType[] r = (MOF_CLASSES.AMT_UserInitiatedConnectionServiceType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.AMT_UserInitiatedConnectionServiceType));
				if (r != null && r.Length > 0) {
					// One state fills both sources at once, the reverse of the mapping in
					// EnableUserInitiatedInterface; a state outside 0x8000–0x8003 leaves both
					// arrays unchanged.
					if(r[0].EnabledState == 0x8000) {
						UserInitiatedInterfaceConfigurationCache = new bool[2];
						UserInitiatedInterfaceConfigurationCacheSet = new bool[2] { true, true };
					} else if(r[0].EnabledState == 0x8001) {
						UserInitiatedInterfaceConfigurationCache = new bool[2] { true, false };
						UserInitiatedInterfaceConfigurationCacheSet = new bool[2] { true, true };
					} else if(r[0].EnabledState == 0x8002) {
						UserInitiatedInterfaceConfigurationCache = new bool[2] { false, true };
						UserInitiatedInterfaceConfigurationCacheSet = new bool[2] { true, true };
					} else if(r[0].EnabledState == 0x8003) {
						UserInitiatedInterfaceConfigurationCache = new bool[2] { true, true };
						UserInitiatedInterfaceConfigurationCacheSet = new bool[2] { true, true };
					}
					enabled = UserInitiatedInterfaceConfigurationCache[source];
					return AmtCallStatus.SUCCESS;
				} else return AmtCallStatus.FAILED_WEB_CALL;
			}
			
			if (source >= 2) return AmtCallStatus.NOT_PERMITTED;
			
			// The service is asked for this one source, and only that source's entry is cached on
			// success.
			AmtCallStatus ret = (AmtCallStatus)service.GetUserInitiatedInterfaceConfiguration(source, out enabled);
			if (ret == AmtCallStatus.SUCCESS) {
				UserInitiatedInterfaceConfigurationCache[source] = enabled;
				UserInitiatedInterfaceConfigurationCacheSet[source] = true;
			}
			return ret;
		}
	}
}
