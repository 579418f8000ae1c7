namespace ManageabilityStack
{
	using System;
	using MOF_CLASSES;
	using WOX_STRUCTS;

	/// <summary>
	/// Thin wrapper over WoxService that tracks one interface handle and casts every raw service
	/// result to WoxCallStatus. Only the version and capability replies are cached.
	/// </summary>
	public class AmtWakeOnEvent
	{
		private WoxService service;
		private AmtSystem system;
		public bool IsCached()
		{
			return true;
		}
		/// <summary>
		/// UInt32.MaxValue marks "not connected". Connect refuses to run unless the handle holds
		/// it, and Disconnect puts it back.
		/// </summary>
		private uint AppHandle = UInt32.MaxValue;
		/// <summary>
		/// Stays null until the first GetVersion. After that it is reused for the life of this
		/// object, because ClearCache leaves it alone.
		/// </summary>
		private VersionType VersionCache = null;
		private CapabilityType CapabilityCache = null;
		/**
		 * C-tor
		 * @param service The AMT service
		 * A note about the service paramater: Some services can be optimized to make a single call HTTP call to fetch the caches, in this case, the program will have to declare the services in the right order:
		 *	i.e AmtWakeOnEvent WoL = new AmtWakeOnEvent(new WoxService(),SystemService);
		 */
		public AmtWakeOnEvent(WoxService service, AmtSystem system)
		{
			// A null service is not stored, so the field keeps its default of null and later calls
			// through it will throw.
			if (service != null) this.service = service;
			this.system = system;
		}


		public void Dispose()
		{
			// Only the service reference is dropped. AppHandle is not reset, so an open connection
			// is not closed here.
			service = null;
		}
		public void ClearCache()
		{
		}
		public void FetchCache()
		{
		}

		public WoxCallStatus GetVersion(out VersionType version)
		{
			// Once a version has been fetched, later calls return the cached object with
			// STATUS_SUCCESS and never reach the service again.
			if (VersionCache != null)
			{
				version = VersionCache;
				return WoxCallStatus.STATUS_SUCCESS;
			}
			// The service writes straight into the cache field. If the call fails but still hands
			// back a non-null object, that object is cached and later calls report success.
			WoxCallStatus ret = (WoxCallStatus)service.GetVersion(out VersionCache);
			version = VersionCache;
			return ret;
		}

		/// <summary>
		/// Connect to wake on event interface
		/// </summary>
		/// <param name="hostPartitionID">The partition ID of the AMT where the WoL interface is</param>
		/// <param name="defaultPort">Default port to be used by all network agents. Value must be in the range 0xA000 - 0xFFFF</param>
		/// <returns>Wake on Event interface handle</returns>
		public WoxCallStatus Connect(UInt32 hostPartitionID, UInt16 defaultPort)
		{
			// A second Connect while a handle is held returns STATUS_FAILURE without calling the
			// service, which matches the meaning given for that code in the enum below.
			if (AppHandle != UInt32.MaxValue)
				return WoxCallStatus.STATUS_FAILURE;
			WoxCallStatus ret =
				(WoxCallStatus)service.Connect(hostPartitionID, defaultPort, defaultPort != 0, out AppHandle);
			return ret;

		}
		/// <summary>
		/// Disconnect from the wake on event interface
		/// </summary>
		/// <returns></returns>
		public WoxCallStatus Disconnect()
		{
			if (AppHandle == UInt32.MaxValue)
				return WoxCallStatus.STATUS_FAILURE;
			// The handle is reset whatever the service returns, so a failed disconnect still
			// leaves this object in the not-connected state.
			WoxCallStatus ret = (WoxCallStatus)service.Disconnect(AppHandle);
			AppHandle = UInt32.MaxValue;
			return ret;
		}
		/// <summary>
		/// Returns the maximum interface capability data
		/// </summary>
		/// <param name="capability"></param>
		/// <returns></returns>
		public WoxCallStatus GetCapability(out CapabilityType capability)
		{
			// The first answer is kept in CapabilityCache and returned from then on.
			if (CapabilityCache != null)
			{
				capability = CapabilityCache;
				return WoxCallStatus.STATUS_SUCCESS;
			}
			// AppHandle is not checked here. Before Connect the service receives UInt32.MaxValue
			// as the handle, and any result it returns is still cached.
			WoxCallStatus ret = (WoxCallStatus)service.GetCapability(AppHandle, out CapabilityCache);
			capability = CapabilityCache;
			return ret;
		}

		/// <summary>
		/// Returns individual agent capability data.
		/// </summary>
		/// <param name="AgentType">Refer to agent type definition macros.</param>
		/// <param name="CapabilityBuffer">
		/// Pointer to the pointer of the output buffer containing AGENT_CAPABILITY_TYPE
		/// structure. This structure is allocated and populated in this function.
		/// *CapabilityBuffer must be freed by the user after the call to prevent memory leaks.
		/// </param>
		/// <returns>
		/// STATUS_SUCCESS, STATUS_NOT_CONNECTED, STATUS_INVALID_AGENT_TYPE
		/// </returns>
		public WoxCallStatus GetNetAgentCapability(uint AgentType, out AgentCapabilityType CapabilityBuffer)
		{
			// No connection check is made here or in the pass-through methods that follow. They
			// forward AppHandle as it stands, so a not-connected state is reported only by the
			// service.
			WoxCallStatus ret = (WoxCallStatus)service.GetNetAgentCapability(AppHandle, AgentType, out CapabilityBuffer);
			return ret;
		}

		/// <summary>
		///  	Add documents.
		/// </summary>
		/// <param name="document">Reference to the user-allocated document buffer</param>
		/// <param name="documentid">output reference to store the generated document ID</param>
		/// <returns></returns>
		public WoxCallStatus AddDocument(DocumentBufferType document, out UInt32 documentid)
		{
			WoxCallStatus ret = (WoxCallStatus)service.AddDocument(AppHandle, document, out documentid);
			return ret;
		}

		/// <summary>
		/// This function deletes a document with the given document ID created using AddDocument.
		/// Since document is a common data structure used by many agents, a use counter is associated with a document.
		/// The use count is incremented whenever a generator or filter is created.
		/// Whenever a document is removed, the use count is decremented and the document is only deleted if its use count is 0.
		/// </summary>
		/// <param name="documentid">The document ID of a document obtained from a previous call to AddDocument. </param>
		/// <returns></returns>
		public WoxCallStatus RemoveDocument(uint documentid)
		{
			WoxCallStatus ret = (WoxCallStatus)service.RemoveDocument(AppHandle, documentid);
			return ret;
		}

		/// <summary>
		/// Add Network Agent.
		/// </summary>
		/// <param name="LocalPort">The port on which the Agent will listen for new connections. This parameter is used for HTTP and raw agents only.</param>
		/// <param name="AgentType">Macro values indicating which agent type is to be added.</param>
		/// <param name="StopMode">WOX_AGENT_MODE_RESET, WOX_AGENT_MODE_PRESERVE</param>
		/// <param name="AgentHandle">Numerically lowest available value is returned</param>
		/// <returns>
		/// STATUS_SUCCESS, STATUS_NOT_CONNECTED, STATUS_INVALID_AGENT_TYPE, STATUS_INVALID_STOP_MODE
		///	STATUS_MAX_NUM_OF_AGENT_REACHED
		///	STATUS_DOC_TOO_LONG
		///	STATUS_AGENT_RUNNING
		///	STATUS_DOC_IN_USE
		///	STATUS_PORT_IN_USE
		///	STATUS_FAILURE
		///	STATUS_LOW_RESOURCES
		///	STATUS_HARDWARE_ACCESS_ERROR
		///	STATUS_NOT_SUPPORTED
		/// </returns>
		public WoxCallStatus AddNetAgent(UInt16 LocalPort, uint AgentType, uint StopMode, out uint AgentHandle)
		{
			WoxCallStatus ret = (WoxCallStatus)service.AddNetAgent(AppHandle, LocalPort, AgentType, StopMode, out AgentHandle);
			return ret;
		}
		/// <summary>
		/// Despite the name, this overload starts an existing agent through service.StartAgent.
		/// Unlike most methods it does not pass AppHandle.
		/// </summary>
		public WoxCallStatus AddNetAgent(uint AgentHandle, uint StartMode)
		{
			WoxCallStatus ret = (WoxCallStatus)service.StartAgent(AgentHandle, StartMode);
			return ret;
		}
		public WoxCallStatus StopAgent(uint AgentHandle)
		{
			// Only the agent handle is sent. The interface handle is not part of a stop request.
			WoxCallStatus ret = (WoxCallStatus)service.StopAgent(AgentHandle);
			return ret;
		}

		public WoxCallStatus RemoveAgent(uint AgentHandle)
		{
			// Removal is scoped by AppHandle, unlike start and stop.
			WoxCallStatus ret = (WoxCallStatus)service.RemoveAgent(AppHandle, AgentHandle);
			return ret;
		}





		/**
		 *  DestAddress: Destination address
		 *  StunInfo: Only relevant for UDP and TCP.
		 *  Action: Action taken on a transmitted packet (WOX_ACTION_COUNT, WOX_ACTION_DROP, )
		 * 
	*/
		public WoxCallStatus AgentAddStunGenerator(NetAddressType DestAddress, StunInfoType StunInfo, uint Action, out uint GeneratorId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.AgentAddStunGenerator(AppHandle, DestAddress, StunInfo, Action, out GeneratorId);
			return ret;
		}

		/// <summary>
		/// Remove Network Generator.
		/// </summary>
		/// <param name="GeneratorId">The generator ID that is to be removed</param>
		/// <returns></returns>
		public WoxCallStatus NetAgentRemoveGenerator(uint GeneratorId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.NetAgentRemoveGenerator(AppHandle, GeneratorId);
			return ret;
		}

		/// <summary>
		/// Remove Network Filter.
		/// This function removes a filter with the given filter ID in the Wake on Event External interface. 
		/// </summary>
		/// <param name="FilterId">The filter ID that is to be removed</param>
		/// <returns></returns>
		public WoxCallStatus NetAgentRemoveFilter(uint FilterId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.NetAgentRemoveFilter(AppHandle, FilterId);
			return ret;
		}
		/// <summary>
		///  Returns the status of an agent.
		/// </summary>
		/// <param name="AgentStatus">StatusBuffer: Pointer to the pointer of the output buffer containing AGENT_STATUS_TYPE
		/// structure. This structure is allocated and populated in this function.
		/// *StatusBuffer must be freed by the user after the call to prevent memory leaks.</param>
		/// <returns></returns>
		public WoxCallStatus AgentGetStatus(out AgentStatusType AgentStatus)
		{
			WoxCallStatus ret = (WoxCallStatus)service.AgentGetStatus(AppHandle, out AgentStatus);
			return ret;
		}

		/// <summary>
		/// Returns the status of a filter
		///This function queries the filter status with the given filter ID in the Wake on Event External interface. 
		/// </summary>
		/// <param name="FilterId">The filter ID</param>
		/// <param name="FilterStatus">Pointer to the pointer of the output buffer containing FILTER_STATUS_TYPE_1 structure.
		/// This structure is allocated and populated in this function. *StatusBuffer must be freed by the user after the call to 
		/// prevent memory leaks.</param>
		/// <returns></returns>
		public WoxCallStatus NetAgentGetFilterStatus(uint FilterId, out FilterStatusType FilterStatus)
		{
			WoxCallStatus ret = (WoxCallStatus)service.NetAgentGetFilterStatus(AppHandle, FilterId, out FilterStatus);
			return ret;
		}
		/// <summary>
		/// Returns the status of a generator
		/// </summary>
		/// <param name="GeneratorId">The generator ID.</param>
		/// <param name="GeneratorStatus">
		///Pointer to the pointer of the output buffer containing GENERATOR_STATUS_TYPE_1 structure.
		///This structure is allocated and populated in this function.
		///*StatusBuffer must be freed by the user after the call to prevent memory leaks.
		///</param>
		///<returns></returns>
		public WoxCallStatus NetAgentGetGeneratorStatus(uint GeneratorId, out GeneratorStatusType GeneratorStatus)
		{
			WoxCallStatus ret = (WoxCallStatus)service.NetAgentGetGeneratorStatus(AppHandle, GeneratorId, out GeneratorStatus);
			return ret;
		}

		/// <summary>
		/// Ge the next packet buffered on one of the UDPs.
		/// This function gets a buffered packet and its info for one of the UDPs. 
		/// Since UDP is a receiver initiated protocol, packets received on UDPs must be buffered until the receiver retrieves it.
		/// </summary>
		/// <param name="Buffer">output Rx packet buffer</param>
		/// <param name="RxPacketInfo">Rx packet information indicating the local IP address, local port, and remote IP address.
		/// This buffer is allocated and populated in this function. *RxPacketInfo must be freed by the user after the call to 
		/// prevent memory leaks.</param>
		/// <param name="FilterId">The ID of the filter that caused the packet to be intercepted</param>
		/// <param name="TimePassed">Time lapsed since last packet was sent</param>
		/// <param name="NumUnReadPacket">Rx packet remaining to be consumed by host software.</param>
		/// <returns></returns>
		public WoxCallStatus NetAgentGetNextBufferedPacket(out byte[] Buffer,
			out PacketInfoType RxPacketInfo, out uint FilterId, out uint TimePassed, out uint NumUnReadPacket)
		{
			WoxCallStatus ret = (WoxCallStatus)service.NetAgentGetNextBufferedPacket(AppHandle, out Buffer, out RxPacketInfo,
				out FilterId, out TimePassed, out NumUnReadPacket);
			return ret;
		}

		/// <summary>
		/// Get the last generated packet info for a UDP given a generator ID.
		/// This function gets the last generated packet info given a generator ID of a UDP. 
		/// The application need not regenerate the same packet when the AMT FW is asleep, however last generated packet info is 
		/// still needed when sending wakeup response.
		/// </summary>
		/// <param name="GeneratorId"> The generator ID.</param>
		/// <param name="Buffer">output Tx packet buffer</param>
		/// <param name="TxPacketInfo">Tx packet info indicating the local IP address, local port, and remote IP address and port.
		/// This buffer is allocated and populated in this function. *TxPacketInfo must be freed by the user
		/// after the call to prevent memory leaks.</param>
		/// <param name="TimePassed">Time lapsed since last packet was sent</param>
		/// <returns></returns>
		public WoxCallStatus NetAgentGetLastGeneratedPacket(uint GeneratorId, out byte[] Buffer,
			out PacketInfoType TxPacketInfo, out uint TimePassed)
		{
			WoxCallStatus ret = (WoxCallStatus)service.NetAgentGetLastGeneratedPacket(AppHandle, GeneratorId, out Buffer,
				out TxPacketInfo, out TimePassed);
			return ret;
		}

		/// <summary>
		///Add credential information.
		/// </summary>
		/// <param name="Credential">Credential information</param>
		/// <param name="CredentialId">TThe output unique ID of the newly added credential. This ID is used by wakeOnEvents
		/// when a message with digest authentication is returned.</param>
		/// <returns></returns>
		public WoxCallStatus SipAgentAddCredential(CredentialDataType Credential, out uint CredentialId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.SipAgentAddCredential(AppHandle, Credential, out CredentialId);
			return ret;
		}

		/// <summary>
		/// This function removes a credential with the given credential ID. 
		/// </summary>
		/// <param name="CredentialId">The credential ID</param>
		/// <returns></returns>
		public WoxCallStatus SipAgentRemoveCredential(uint CredentialId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.SipAgentRemoveCredential(AppHandle, CredentialId);
			return ret;
		}
		/// <summary>
		/// Set unsupported method response
		/// This function sets the response document if received an unsupported SIP method. 
		/// By default, if unsupported SIP method is filtered, an empty 501 (not implemented) response is sent in response. 
		/// This behavior can be overwritten by this function.
		/// </summary>
		/// <param name="RespInfo">A document storing the response parameters with the following layout: Response code + null + 
		/// Response string + null</param>
		/// <returns></returns>
		public WoxCallStatus SipAgentSetUnsupportedMethodResponse(SipResponseInfoType RespInfo)
		{
			WoxCallStatus ret = (WoxCallStatus)service.SipAgentSetUnsupportedMethodResponse(AppHandle, RespInfo);
			return ret;
		}

		/// <summary>
		///  Add SIP filter
		///  This function adds a filter of a matching type with an associated predefined response. 
		/// A filter can be STATELESS or STATEFUL:
		///  - If a STATELESS filter is used, the predefined response will be returned when the matching string is received in the filtering packet.
		///  - If a STATEFUL filter is used, application needs to respond to the SIP filtering packet which wakes up the device. 
		///   By default, a STATEFUL filter first generates a RINGING response. 
		///   The application can override this behavior by providing a non-zero provisional response code in SipAgentAddFilter().
		/// For STATEFUL filter, application can explicitly terminate the SIP transaction by calling WoxSipFilterTerminateTransaction.
		/// By default, a 408 (Request Timeout) response is sent when the STATEFUL filter expires at interval determined by 
		///	WoxAgentAddStunGenerator. 
		/// This behavior can be overridden when a filter is added by using this function.
		/// </summary>
		/// <param name="Type">Macro indicating which SIP filter type is to be added</param>
		/// <param name="Action">Action taken on a transmitted packet (WOX_ACTION_COUNT, WOX_ACTION_DROP, WOX_ACTION_FWD,
		/// WOX_ACTION_DEL, WOX_AGENT_AMT_EXIT, WOX_ACTION_INT, WOX_ACTION_WAKEUP, WOX_ACTION_FWDINT)</param>
		/// <param name="RespInfo">The response document. This document may be empty. If the document is provided, the layout shall comply with: Response code + \0 + Response string + \0</param>
		/// <param name="StatefulProvisionalRespInfo">The provisional response used for STATEFUL filters. 
		/// If a zero document length is provided, the default RINGING response is sent. The layout shall comply with:
		/// Response code + \0 + Response string + \0</param>
		/// <param name="StringtoMatch">The string to match pointer. For WOX_FILTERTYPE_REGISTER_FROM_URI and WOX_FILTERTYPE_REGISTER_REQURI,
		/// this pointer must be a valid SIP URI and the AMT FW performs strict URI comparison. For WOX_FILTERTYPE_REGISTER_EXPIRES,
		/// WOX_FILTERTYPE_REGISTER_CONTACT_URI, and WOX_FILTERTYPE_REGISTER_CALLID, the full-pattern matching provided by regular
		/// expression is recommended.</param>
		/// <param name="FilterId">The assigned filter ID. If the filter is added successfully, WOX_STATUS_SUCCESS is returned and FilterId is
		/// populated accordingly. If FilterId is NULL, STATUS_INVALID_PARAMETER is returned.</param>
		/// <returns></returns>
		public WoxCallStatus SipAgentAddFilter(uint Type, uint Action, SipResponseInfoType RespInfo,
			SipResponseInfoType StatefulProvisionalRespInfo, string StringtoMatch, out uint FilterId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.SipAgentAddFilter(AppHandle, Type, Action, RespInfo, StatefulProvisionalRespInfo,
				StringtoMatch, out FilterId);
			return ret;
		}

		/// <summary>
		/// SIP filter terminate transaction.
		/// This function terminates a STATEFUL SIP transaction by transmitting a SIP final response.
		/// </summary>
		/// <param name="FilterId">The filter ID</param>
		/// <param name="FinalRespDoc">The final response document to be transmitted. The document contains the following: Response Code + null + Response String + null</param>
		/// <param name="SipRespOpt">As defined in the structure</param>
		/// <returns></returns>
		public WoxCallStatus SipStatefulFilterTerminateTransaction(uint FilterId, SipResponseDocumentType FinalRespDoc, uint SipRespOpt)
		{
			WoxCallStatus ret = (WoxCallStatus)service.SipStatefulFilterTerminateTransaction(AppHandle, FilterId, FinalRespDoc, SipRespOpt);
			return ret;
		}



		/// <summary>
		/// Returns the status of a STATEFUL filter. 
		/// </summary>
		/// <param name="FilterId">The filter ID</param>
		/// <param name="TransactionStatus">As defined in the structure</param>
		/// <returns></returns>
		public WoxCallStatus SipStatefulFilterGetStatus(uint FilterId, out uint TransactionStatus)
		{
			WoxCallStatus ret = (WoxCallStatus)service.SipStatefulFilterGetStatus(AppHandle, FilterId, out TransactionStatus);
			return ret;
		}

		/// <summary>
		/// Add SIP register generator
		/// </summary>
		/// <param name="DestAddress">DestAddress.IPV4_addr/DestAddress.IPV6_addr: In network byte order</param>
		/// <param name="RegisterInfo">The register information.</param>
		/// <param name="PersistentConnection">true to include a STUN keepalive and MS-STUN Keyring KA</param>
		/// <param name="StunInfo">Only relevant for UDP and TCP</param>
		/// <param name="NATKeepAliveInterval">The indication provided by the application as how soon a firewall/NAT binding timeout, when dealing with legacy UDP keepalive technology</param>
		/// <param name="Action">Action taken on a transmitted packet</param>
		/// <param name="GeneratorId">Numerically lowest available value is returned and populated in this argument. If GeneratorId
		/// argument is NULL, STATUS_INVALID_PARAMETER is returned</param>
		/// <returns></returns>
		public WoxCallStatus SipAgentAddRegisterGenerator(NetAddressType DestAddress, SipRegisterInfoType RegisterInfo,
			bool PersistentConnection, StunInfoType StunInfo, uint NATKeepAliveInterval, uint Action, out uint GeneratorId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.SipAgentAddRegisterGenerator(AppHandle, DestAddress, RegisterInfo,
				PersistentConnection, StunInfo, NATKeepAliveInterval, Action, out GeneratorId);
			return ret;
		}



		/// <summary>
		/// Add a UPnP root device.
		/// This function adds a root device specified by virtual IP and port to the WoL UPNP (SSDP) module.
		/// </summary>
		/// <param name="RootDevice">Information about the device to be created.
		/// Note: WoxUpnpAddRootDevice() causes a reboot of the AMT during S0ix.</param>
		/// <param name="AdditionalPort">Additional port that is used along with the virtual IP and Port in RootDevice. AdditionalPort can be zero.
		/// If AdditionalPort is non-zero, it has to be different from Virtual Port in RootDevice.
		/// Note: Only Port in RootDevice and AdditionalPort can be in the range from 0xA000 to 0xFFFF, and virtual IP address has to be fixed. For the root device, both Port and AdditionalPort, *RootDeviceType.NetAddressType.IP_addr has to be fixed.
		/// </param>
		/// <param name="DeviceId">Numerically lowest available value is returned</param>
		/// <returns></returns>
		public WoxCallStatus UpnpAddRootDevice(UpnpRootDeviceType RootDevice, ushort AdditionalPort, out uint DeviceId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.UpnpAddRootDevice(AppHandle, RootDevice, AdditionalPort, out DeviceId);
			return ret;
		}
		/// <summary>
		/// Remove a UPnP root device.
		/// This function removes a root device with the given device ID from the WoL UPNP (SSDP) module.
		/// </summary>
		/// <param name="DeviceId">The device ID</param>
		/// <returns></returns>
		public WoxCallStatus UpnpRemoveRootDevice(uint DeviceId)
		{
			WoxCallStatus ret = (WoxCallStatus)service.UpnpRemoveRootDevice(AppHandle, DeviceId);
			return ret;
		}





		/// <summary>
		/// Numeric values must match the codes the service returns, since every wrapper casts the
		/// raw value directly. Values other than 0 and 1 are consecutive from 8193 (0x2001) up to
		/// 8254.
		/// </summary>
		public enum WoxCallStatus
		{
			STATUS_SUCCESS = 0,									//Operation successfully completed
			STATUS_INTERNAL_ERROR = 1,							//General internal error: generated when OS does not reply to AMTNF Request
			STATUS_NOT_CONNECTED = 8193,						//	Host interface handle does not exist
			STATUS_INVALID_PARAMETER = 8194,					//	You didn't set all the IN parameters correctly
			STATUS_NOT_SUPPORTED = 8195,						//	This has never been returned since version 2612
			STATUS_BUFFER_SIZE_TOO_SMALL = 8196,				//	An internal amt buffer size is too small (less than 18)
			STATUS_FAILURE = 8197,								//	General Failure indication: WoxConnect called when already connected. WoxDisconnect called when not connected
			STATUS_LOW_RESOURCES = 8198,						//	No enough SIP contexts. Alternatively, the application can try adding the SIP agent when there's more available SIP contexts.
			STATUS_HARDWARE_ACCESS_ERROR = 8199,
			STATUS_INVALID_INTERFACE_HANDLE = 8200,				//	WoxConnect or WoxDisconnect with the wrong interface handle
			STATUS_INVALID_AGENT_HANDLE = 8201,					//	Agent with the provided agent handle does not exist
			STATUS_INVALID_GEN_ID = 8202,						//	Generator with the provided generator ID does not exist Or removing a generator from a running agent.
			STATUS_INVALID_FILTER_ID = 8203,					//	Filter with the provided filter ID does not exist
			STATUS_INVALID_DOC_ID = 8204,						//	Document with the provided document ID does not exist
			STATUS_PORT_IN_USE = 8205,							//	The same IpAddress/port is already in use by the same type agent
			STATUS_DOC_IN_USE = 8206,							//	Document is being used by a running WOX agent and, thus, cannot be removed.
			STATUS_INVALID_AGENT_TYPE = 8207,					//	Incorrect agent enum value is passed to AddNetAgent
			STATUS_INVALID_TRANSPORT_TYPE = 8208,
			STATUS_INVALID_ADDRESS = 8209,						//	The IP address provided to agents is invalid (the AMT FW can not detect what is wrong with it)
			STATUS_INVALID_DOC = 8210,							//	The Document is malformed or corrupted
			STATUS_INVALID_RESP_OPTION = 8211,					//	SipRespOpt is not valid
			STATUS_INVALID_ACTION = 8212,						//	Undefined action parameter value
			STATUS_INVALID_START_MODE = 8213,					//	Undefined StartMode parameter value
			STATUS_INVALID_STOP_MODE = 8214,					//	Undefined StopMode parameter value
			STATUS_MAX_NUM_OF_AGENT_REACHED = 8215,				//	The Maximum number of agents (10) has been reached for the whole AMT system
			STATUS_MAX_NUM_OF_GEN_REACHED = 8216,				//	The Maximum number of generators has been reached for the whole AMT system. The number of connects that can be supported by 1 tcp agent is 1 less than the generators. New generators (connects) that are managed by a tcp agent, beyond that limit, will fail
			STATUS_MAX_NUM_OF_FILTER_REACHED = 8217,			//	The Maximum number of filters (20) has been reached for the whole AMT system
			STATUS_MAX_NUM_OF_DOC_REACHED = 8218,				//	The Maximum number of documents (20) has been reached for the whole AMT system
			STATUS_TOO_MANY_REMOTE_ADDR_QUALIFIER = 8219,		//	You have added too many remote address qualifier to a filter. The maximum is 16.
			STATUS_RETRANSMISSION_INTERVAL_TOO_SHORT = 8220,	//	Retransmission interval is below minimum retransmission interval
			STATUS_DOC_TOO_LONG = 8221,							//	Document length is larger than the maximum
			STATUS_STRING_TOO_LONG = 8222,						//	StringToMatch too long
			STATUS_AGENT_RUNNING = 8223,						//	You can't call WOX_STOP, WOX_ADD_REMOTE_ADDR_QUALIFIER, WOX_REMOVE_REMOTE_ADDR_QUALIFIER or WOX_REMOVE_AGENT for when it's running
			STATUS_RX_BUFFER_EMPTY = 8224,						//	A filter was received, but the receive buffer is empty. This happens when host software has consumed all of the Rx packets, but the Rx buffer still contains some buffered filter packets that are pending to be retrieved. This can be resolved by abandoning the retrieval. This is because the packet(s) related to this filter hit are queued for retransmission and will arrive later.
			STATUS_UPNP_INVALID_DEVICE_ID = 8225,				//	no UPNP device in WoL with correct device id
			STATUS_SIP_REGISTER_MSG_TOO_LONG = 8226,			//	A REGISTER message with all the supported extension header will exceed the UDP MTU. AMT does not support REGISTER message fragmentation.
			STATUS_NO_PACKET_SENT = 8227,						//	Wake agent does not have Rx or Tx packet buffered or transmitted to host because all received filter packets have timed out or never been filtered. NetGetGeneratorStatus or NetAgentGetLastGeneratedPacket may return STATUS_NO_PACKET_SENT.
			STATUS_MAX_NUM_OF_APPS_REACHED = 8228,				//	The Maximum number of apps (8) has been reached for the whole AMT system
			STATUS_MAX_NUM_OF_CREDENTIALS_REACHED = 8229,		//	The Maximum number of credentials has been reached for the whole AMT system
			STATUS_INVALID_STATEFUL_FILTER_STATE = 8230,		//	Sn invalid state transition for a STATEFUL filter was specified
			STATUS_METHOD_FILTER_ALREADY_EXISTS = 8231,			//	When adding a unsupported method response to an existing filter to restore it to the initial condition
			STATUS_INVALID_CRED_ID = 8232,						//	CredId passed by SipAgentAddFilter() does not exist
			STATUS_AGENT_NOT_STARTED = 8233,					//	STATUS_AGENT_NOT_STARTED
			AGENT_NET_BINDING_FAILURE = 8234,					//	Failed to bind to Intel AMT external network interface when attempting to start agent
			GEN_UNKNOWN_ERROR = 8235,							//	GEN_UNKNOWN_ERROR
			GEN_DNS_ERROR = 8236,
			GEN_TRANSPORT_ERROR = 8237,							//	Generator transport error
			GEN_SIP_REGISTER_TIMEOUT = 8238,					//	SIP Server does not respond to the REGISTER messages
			GEN_SIP_REGISTER_REJECT = 8239,						//	Authentication by SIP Server fail
			GEN_SIP_REGISTER_UNKNOWN_CHALLENGE = 8240,			//	WWW Authenticate header in the response is not supported by Intel AMT
			GEN_SIP_REGISTER_MSG_TOO_LONG = 8241,				//	The generated REGISTER packet exceeds Intel AMT supporte MTU
			GEN_SIP_REGISTER_RETRANSMISSION_INTERVAL_TOO_SHORT = 8242,	//	sip register retransmission interval too short
			GEN_SIP_REGISTER_STUNKA_FLOW_LOST = 8243,			//	STUNKA flow lost. SIP REGISTER was re-transmitted and failed after multiple retries
			GEN_STUN_FAILURE = 8244,							//	STUN keep alive generation failure
			GEN_SIP_UNHANDLED_RESPONSE = 8245,					//	GEN_SIP_UNHANDLED_RESPONSE
			GEN_SIP_CHALLENGE_COUNT_EXCEEDED = 8246,			//	GEN_SIP_CHALLENGE_COUNT_EXCEEDED
			GEN_SIP_CHALLENGE_CREATE_FAILED = 8247,				//	GEN_SIP_CHALLENGE_CREATE_FAILED
			FILTER_UNKNOWN_ERROR = 8248,						//	FILTER_UNKNOWN_ERROR
			FILTER_PACKET_DROPPED = 8249,						//	The WoL filter agent received packet that matches filter criteria, but was dropped because T the Rx buffer was full (the host software crashed or has not finished retrieving all the packets that the Rx buffer holds), OR due to the exceeded maximum Rx rate to let AMT FW exit S0ix.
			FILTER_TRANSPORT_ERROR = 8250,						//	FILTER_TRANSPORT_ERROR
			FILTER_TIMEOUT = 8251,								//	FILTER_TIMEOUT
			STATUS_SHARED_PORT_ERROR = 8252,					//	Given port number is used by other agent and its file security option is different.
			EXCEEDED_PORT_LIMIT = 8253,							//	Unable to allocate anymore ports. No more ports available for a TCP/ UDP agent to allocate for outgoing use.
			AGENT_IP_ADDRESS_CHANGED = 8254,					//	AGENT has been to exit because of IP address changed
		}




	}
}
