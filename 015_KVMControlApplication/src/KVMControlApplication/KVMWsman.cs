/*
 * Reads and writes KVM redirection settings on an Intel AMT device over WS-Management, using the
 * client held by the WsmanOperation instance. Each method builds fresh CIM objects and calls Get
 * to load current device values; setters change fields and call Put to write them back.
 * EnableKVMPorts first turns the KVM redirection access point on or off, then sets port 5900 and
 * the redirection listener to match the requested KVM_STATE. IsPortsKVMEnable folds the MEBx flag,
 * redirection service state and both port settings back into one KVM_STATE, which the query
 * methods and GetCapabilities build on.
 */
using System;
using static Intel.Manageability.KVM.Configuration;
using System.Windows.Forms;
using Intel.Manageability.Cim;
using Intel.Manageability.Cim.Typed;

namespace KVMControlApplication
{
	public static class KVMWsman
	{
		#region Enums

		/// <summary>
		/// Result of EnableKVMPorts; both failure codes come from the access point step, which
		/// returns before any port setting is changed.
		/// </summary>
		public enum WSMAN_STATUS_CODE
		{
			OK = 0,
			KVM_DISABLED_IN_MEBX = 1,
			KVM_REQUEST_STATE_CHANGE_FAILED = 2,
			KVM_ERROR = 3
		}
		#endregion Enums

		#region Constants

		//CIM EnabledState values
		private const ushort ENABLED_STATE_ENABLED = 2;
		/// <summary>
		/// IsPortsKVMEnable treats any redirection service EnabledState other than 2 as disabled.
		/// </summary>
		private const ushort ENABLED_STATE_DISABLED = 3;

		#endregion Constants

		#region KVM

		//Enable/Disable the KVM redirection service
		private static WSMAN_STATUS_CODE EnableKVMCommonPart(bool enable, IPS_KVMRedirectionSettingData kvm)
		{
			// When KVM is off in MEBx nothing is requested, so the port settings stay untouched.
			if (!kvm.EnabledByMEBx)
				return WSMAN_STATUS_CODE.KVM_DISABLED_IN_MEBX;


			//If we would set default port state in a state that already there no need to call the request state api.
			ushort reqState = enable ? ENABLED_STATE_ENABLED : ENABLED_STATE_DISABLED;
			// The state change is requested only when the KVM access point is not already in the wanted
			// state, so repeated calls make no extra requests.
			CIM_KVMRedirectionSAP rsap = new CIM_KVMRedirectionSAP(WsmanOperation.GetInstance().WsmanClient);
			rsap.Get();
			if (rsap.EnabledState != reqState)
			{
				//Perform Request State Change
				CimReference job;
				// A nonzero return counts as failure; the returned job reference is not read here.
				uint result = rsap.RequestStateChange(reqState, null, out job);
				if (result != 0)
					return WSMAN_STATUS_CODE.KVM_REQUEST_STATE_CHANGE_FAILED;
			}

			return WSMAN_STATUS_CODE.OK;
		}

		/// <summary>
		/// Any state other than KVM_STATE_DISABLED enables the access point; the ports are then set
		/// per state, e.g. KVM_DEFAULT_PORT_ENABLE_ONLY gives port 5900 on and the listener off.
		/// </summary>
		public static WSMAN_STATUS_CODE EnableKVMPorts(Intel.Manageability.KVM.Configuration.KVM_STATE state)
		{
			
			bool enable = (state != KVM_STATE.KVM_STATE_DISABLED);

			IPS_KVMRedirectionSettingData kvm = new IPS_KVMRedirectionSettingData(WsmanOperation.GetInstance().WsmanClient);
			// Loaded once and reused: the MEBx check reads it, then port 5900 is written through
			// it.
			kvm.Get();
			WSMAN_STATUS_CODE res = WSMAN_STATUS_CODE.OK;

			//First enable/disable KVM
			if ((res = EnableKVMCommonPart(enable, kvm)) != WSMAN_STATUS_CODE.OK)
				return res;

			bool commonPortNewState = (state == KVM_STATE.KVM_STATE_ENABLE || state == KVM_STATE.KVM_DEFAULT_PORT_ENABLE_ONLY) ? true : false;
			bool redirectionPortNewState = (state == KVM_STATE.KVM_STATE_ENABLE || state == KVM_STATE.KVM_REDIRECTION_ENABLE_ONLY) ? true : false;

			//Set KVM port 5900 state
			if (kvm.Is5900PortEnabled != commonPortNewState)
			{
				// Put runs only when the value differs, so an unchanged setting causes no write.
				kvm.Is5900PortEnabled = commonPortNewState;
				kvm.Put();
			}

			//Enable/Disable redirection port
			AMT_RedirectionService ras = new AMT_RedirectionService(WsmanOperation.GetInstance().WsmanClient);
			ras.Get();
			if (ras.ListenerEnabled != redirectionPortNewState)
			{
				// Same rule as port 5900: the listener is written only when it must change.
				ras.ListenerEnabled = redirectionPortNewState;
				ras.Put();
			}

			// res still holds OK from the access point step here.
			return res;
		}

		public static bool IsDefaultPortKVMEnable()
		{
			KVM_STATE curState = IsPortsKVMEnable();
			// True only for KVM_STATE_ENABLE or KVM_DEFAULT_PORT_ENABLE_ONLY, so port 5900 counts
			// as on only when MEBx and the redirection service also allow KVM.
			return (curState == KVM_STATE.KVM_STATE_ENABLE || curState == KVM_STATE.KVM_DEFAULT_PORT_ENABLE_ONLY) ? true : false;
		}

		public static bool IsRedirectionPortsKVMEnable()
		{
			KVM_STATE curState = IsPortsKVMEnable();
			return (curState == KVM_STATE.KVM_STATE_ENABLE || curState == KVM_STATE.KVM_REDIRECTION_ENABLE_ONLY) ? true : false;
		}

		/// <summary>
		/// The MEBx flag and the redirection service are checked first; either one off gives
		/// KVM_STATE_DISABLED before the ports are read.
		/// </summary>
		private static KVM_STATE IsPortsKVMEnable()
		{
			//Check KVM global state in MEBX
			IPS_KVMRedirectionSettingData kvm = new IPS_KVMRedirectionSettingData(WsmanOperation.GetInstance().WsmanClient);
			kvm.Get();
			if (!kvm.EnabledByMEBx)
				return KVM_STATE.KVM_STATE_DISABLED;

			//If the redirection service is not enabled, KVM is disabled
			CIM_RedirectionService cimRedirectionService = new CIM_RedirectionService(WsmanOperation.GetInstance().WsmanClient);
			cimRedirectionService.Get();
			if (cimRedirectionService.EnabledState != ENABLED_STATE_ENABLED)
				return KVM_STATE.KVM_STATE_DISABLED;

			//Get common ports state
			bool ports5900Enabled = false;
			if (kvm.Is5900PortEnabled == true)
			{
				ports5900Enabled = true;
			}

			//Get redirection ports state
			bool portsRedirectionEnabled = false;
			AMT_RedirectionService ras = new AMT_RedirectionService(WsmanOperation.GetInstance().WsmanClient);
			ras.Get();
			if (ras.ListenerEnabled == true)
			{
				portsRedirectionEnabled = true;
			}

			// Example: port 5900 on and listener off gives KVM_DEFAULT_PORT_ENABLE_ONLY; both off
			// falls through to KVM_STATE_DISABLED.
			if (ports5900Enabled && portsRedirectionEnabled)
				return KVM_STATE.KVM_STATE_ENABLE;
			else if (ports5900Enabled && !portsRedirectionEnabled)
				return KVM_STATE.KVM_DEFAULT_PORT_ENABLE_ONLY;
			else if (!ports5900Enabled && portsRedirectionEnabled)
				return KVM_STATE.KVM_REDIRECTION_ENABLE_ONLY;

			return KVM_STATE.KVM_STATE_DISABLED;

		}

		public static int ChangeDefaultScreen(VISIBLE_SCREEN defaultScreen)
		{
			IPS_KVMRedirectionSettingData kvm = new IPS_KVMRedirectionSettingData(WsmanOperation.GetInstance().WsmanClient);
			kvm.Get();
			// The enum value is stored as a byte; this method returns 0 on every path.
			kvm.DefaultScreen = (byte)defaultScreen;
			kvm.Put();
			return 0;
		}

		#endregion KVM

		#region KVM Configuration Service

				#region Capabilities
		public static int GetCapabilities(out KVMCapabilities capabilitiesOUT)
		{

			//Get KVM settings
			IPS_KVMRedirectionSettingData kvm = new IPS_KVMRedirectionSettingData(WsmanOperation.GetInstance().WsmanClient);
			kvm.Get();

			//Get other settings
			AMT_RedirectionService amt = new AMT_RedirectionService(WsmanOperation.GetInstance().WsmanClient);
			amt.Get();

			capabilitiesOUT = new KVMCapabilities();
			capabilitiesOUT.visibleScreen = (VISIBLE_SCREEN)kvm.DefaultScreen;
			capabilitiesOUT.tcpSessionTimeout = kvm.SessionTimeout;
			// The opt-in timeout is copied only when opt-in is on, otherwise it keeps its
			// KVMCapabilities default.
			if (kvm.OptInPolicy)
				capabilitiesOUT.optInPolicyTimeout = kvm.OptInPolicyTimeout;
			capabilitiesOUT.optInPolicyEnable = kvm.OptInPolicy;

			// This makes its own Get calls, separate from the objects read above.
			KVM_STATE state = IsPortsKVMEnable();
			capabilitiesOUT.kvmState = state;

			return 0;
		}

		public static int SetCapabilities(KVMCapabilities capabilitiesIN)
		{

			int res = 0;

			IPS_KVMRedirectionSettingData kvm = new IPS_KVMRedirectionSettingData(WsmanOperation.GetInstance().WsmanClient);
			kvm.Get();

			kvm.DefaultScreen = (byte)capabilitiesIN.visibleScreen;
			kvm.OptInPolicy = capabilitiesIN.optInPolicyEnable;
			// With opt-in off the timeout is removed rather than set.
			if (kvm.OptInPolicy == true)
				kvm.OptInPolicyTimeout = (ushort)capabilitiesIN.optInPolicyTimeout;
			else
				kvm.RemoveOptInPolicyTimeout();
			// Cast to ushort, so the timeout must fit 0 to 65535.
			kvm.SessionTimeout = (ushort)capabilitiesIN.tcpSessionTimeout;
			// A null or empty password leaves the stored RFB password unchanged.
			if (!String.IsNullOrEmpty(capabilitiesIN.rfbPassword))
				kvm.RFBPassword = capabilitiesIN.rfbPassword;

			// One Put writes every field set above together.
			kvm.Put();

			return res;
		}
		#endregion Capabilities
		#endregion KVM Configuration Service
	}
}
