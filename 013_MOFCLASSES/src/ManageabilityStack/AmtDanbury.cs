/*
 * Builds, sends and decodes the binary command messages of a disk-encryption management interface,
 * with one public method per command. Each command method fills a request struct with version
 * 0x0101, the stored session id, a category and an operation number. It marshals that struct into
 * a byte array and passes it to ExecuteCommand, which sends it over the transport set up by the
 * chosen constructor: a local HECI wrapper, a DanburyService object, or a TCP socket to hostname
 * and port. The reply is accepted only at the exact response-struct size, then unmarshalled,
 * logged, and its status returned. OpenSession stores the session id that later requests carry,
 * and the user, remote-user and device lists are cached in fields until particular calls clear
 * them. The last two methods turn policy ids and values into display strings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using DanburyTypes;

namespace ManageabilityStack
{
	/// <summary>
	/// Each instance talks over one transport, fixed by its constructor. The session id, the
	/// Connected flag and the three list caches belong to the instance, so two instances never
	/// share a session or a cached list.
	/// </summary>
	public class AmtDanbury
	{
		AmtSystem system;
		/// <summary>
		/// When non-null and heci is null, ExecuteCommand sends commands through its QuerySes or
		/// ManageSes methods. Dispose releases it and sets it to null, and after that this instance
		/// has no transport left.
		/// </summary>
		DanburyService service;

		/// <summary>
		/// Target host for TCPCommunication2. ExecuteCommand only uses TCP when both heci and
		/// service are null and this is non-null.
		/// </summary>
		private string hostname;
		private int port;
		/// <summary>
		/// Set true only by a successful OpenSession. CloseSession sets it false once it gets a
		/// correctly sized reply, whatever that reply's status; a transport failure in CloseSession
		/// leaves it true.
		/// </summary>
		private bool Connected = false;
		/// <summary>
		/// Copied into every request header except OpenSession's. It stays null until an
		/// OpenSession succeeds, and CloseSession does not reset it.
		/// </summary>
		private byte[] sessionid = null;
		/// <summary>
		/// Created only by the parameterless constructor. When set, it takes priority over every
		/// other transport in ExecuteCommand.
		/// </summary>
		private DanburyHeciWrapper heci;
		/// <summary>
		/// Filled by a completed GetUserList and cleared by SetUserCredential and
		/// DeleteUserCredential. While it is non-null, GetUserList returns it with a success status
		/// and sends nothing.
		/// </summary>
		private DanburyUser[] GetUserListCache = null;
		/// <summary>
		/// Filled by GetDeviceList and cleared only by ClearCache. No command method here resets
		/// it, so device changes made through this object do not appear in GetDeviceList until
		/// ClearCache is called.
		/// </summary>
		private DanburyDrive[] GetDeviceListCache = null;
		/// <summary>
		/// Filled by GetRemoteUserList and cleared by SetRemoteUser and DeleteRemoteUserCredential,
		/// so a later GetRemoteUserList asks the engine again after either change.
		/// </summary>
		private DHCI_RemoteUserInfo[] GetRemoteUserListCache = null;
		/// <summary>
		/// Passed to ComputeHash and sent as a single byte in the request's HashAlgorithm field.
		/// </summary>
		public enum HashAlgorithm : int
		{
			DHCI_KeyStrength_Default = 0,
			DHCI_KeyStrength_128bit = 1,
			DHCI_KeyStrength_256bit = 2,
			DHCI_KeyStrength_384bit = 3
		}
		/// <summary>
		/// GetPlatformError casts the reply's ErrorCode into this enum with no range check. A value
		/// outside the listed ones still casts, and it then shows as its number.
		/// </summary>
		public enum DeviceErrCodes : int
		{
			DHCI_ERR_NO_ERROR = 0,
			DHCI_ERR_DEVICE_METADATA_ICV_CHECK_FAILED = 1,
			DHCI_ERR_RECOVERY_REQUIRED = 2,
			DHCI_ERR_DEVICE_FAILURE = 3,
			DHCI_ERR_INELIGIBLE_HDD_LOCKED = 4,
			DHCI_ERR_DEVICE_METADATA_TAMPER_DETECTED = 5,
			DHCI_ERR_DEVICE_UNKNOWN_STATE_DETECTED = 6,
			DHCI_ERR_DEVICE_LIMIT_EXCEEDED = 7
		}

		/// <summary>
		/// Selects the HECI transport. Service and hostname stay null, so ExecuteCommand always
		/// takes the HECI branch for an instance built this way.
		/// </summary>
		public AmtDanbury()
		{
			system = null;
			service = null;

			heci = new DanburyHeciWrapper();
		}
		/// <summary>
		/// Selects the service transport. Heci and hostname stay null, so commands go through the
		/// service's QuerySes or ManageSes.
		/// </summary>
		public AmtDanbury(AmtSystem system, DanburyService service)
		{
			this.system = system;
			this.service = service;
		}
		/// <summary>
		/// Selects the TCP transport. Nothing connects here: each command opens, uses and closes
		/// its own connection inside TCPCommunication2.
		/// </summary>
		public AmtDanbury(string hostname, int port)
		{
			this.hostname = hostname;
			this.port = port;
		}
		/// <summary>
		/// Releases only the service transport and leaves a HECI wrapper or the TCP settings alone.
		/// On a service-based instance, later commands find no transport, get a null reply and
		/// return DHCI_STATUS_INTERNAL_FAILURE.
		/// </summary>
		public void Dispose()
		{
			if (service != null) service.Dispose();
			service = null;
		}
		/// <summary>
		/// Drops only the device list cache; the user and remote user caches are untouched.
		/// </summary>
		public void ClearCache()
		{
			GetDeviceListCache = null;
		}
		/// <summary>
		/// Refills the device cache by running GetDeviceList and discards both the status and the
		/// list. If the cache is already set this returns at once, so call ClearCache first to
		/// force a fresh query.
		/// </summary>
		public void FetchCache()
		{
			DanburyDrive[] tmp1;
			GetDeviceList(out tmp1);
		}
		/// <summary>
		/// Reports the Connected flag. That flag follows OpenSession and CloseSession results; it
		/// is not a live check of the engine.
		/// </summary>
		public bool IsLoggedIn()
		{
			return Connected;
		}

		// Show an error message
		public static void ShowErrorMessage(string call, DanburyTypes.DHCI_CommandStatus r)
		{
			// Blocks the calling thread until the user closes the modal box. The status is shown
			// by its enum name.
			MessageBox.Show(string.Format("Call {0} failed: {1}.", call, r.ToString()), "Disk Security", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Sends one request buffer and returns the raw reply, or null when the transport gave
		/// nothing back or no transport is set. Transports are checked in a fixed order: heci, then
		/// service, then hostname. Since each constructor sets only one of them, an instance only
		/// ever uses its own constructor's transport.
		/// </summary>
		public byte[] ExecuteCommand(byte[] Buf, uint SendBufLng, uint ReceiveBufLng)
		{
			byte[] ret = null;

			if (heci != null)
				ret = HECICommunication2(Buf, SendBufLng, ReceiveBufLng);
			else if (service != null)
			{
				uint ret2;
				DHCI_Header Header;
				// Parses the request's own header to choose the service call. A buffer shorter
				// than the header leaves Header at its default, which then falls through to
				// ManageSes.
				GetRequestHeader(Buf, (int)SendBufLng, out Header);

				// Two specific command codes go through QuerySes, which returns a separate reply
				// buffer. Every other command goes through ManageSes, which overwrites the buffer
				// passed by reference.
				if (Header.Command.val == 0x02000002u || Header.Command.val == 0x04000009u)
				{
					ret2 = service.QuerySes(Buf, out ret);
				}
				else
				{
					// ret starts as the request itself so that ManageSes can replace it in place
					// with the reply.
					ret = Buf;
					ret2 = service.ManageSes(ref ret);
				}
			}
			else if (hostname != null)
				ret = TCPCommunication2(Buf, SendBufLng, ReceiveBufLng);

			// A null reply is only logged here. Callers then report DHCI_STATUS_INTERNAL_FAILURE
			// through their own null checks.
			if (ret == null)
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Error, string.Format("DT received no data"), null);

			return ret;
		}

		/// <summary>
		/// Opens a fresh TCP connection for each command and sends the request. It then reads until
		/// the reply is complete, the peer stops sending, a receive fails, or ReceiveBufLng bytes
		/// have arrived. A failed connect returns null. Otherwise a buffer is returned, trimmed to
		/// the reply's declared size when that size was reached.
		/// </summary>
		private byte[] TCPCommunication2(byte[] Buf, uint SendBufLng, uint ReceiveBufLng)
		{
			// Sized to the caller's expected reply size, and reads never go past it, so a longer
			// reply is cut at ReceiveBufLng bytes.
			byte[] pbBufRcv = new byte[ReceiveBufLng];

			TcpClient tcp = new TcpClient();
			try
			{
				tcp.Connect(hostname, port);
			}
			catch (SocketException)
			{
				return null;
			}
			// Each Receive waits at most 1000 ms. A timeout raises an exception, which the loop
			// below swallows.
			tcp.Client.ReceiveTimeout = 1000;
			tcp.Client.Send(Buf, (int)SendBufLng, SocketFlags.None);

			int r = -1;
			int rr = 0;
			do
			{
				try
				{
					// Resetting r before the call means a receive that throws leaves r at -1, and
					// the while check then ends the loop.
					r = -1;
					r = tcp.Client.Receive(pbBufRcv, rr, (int)(ReceiveBufLng - rr), SocketFlags.None);
					rr += r;
				}
				catch (Exception)
				{
				}

				// Check if we got the full response
				if (rr >= GetResponseHeaderSize())
				{
					DanburyTypes.DHCI_Header h;
					// The Length field is read from the received bytes through the request-header
					// layout. The reply counts as complete once rr covers the response header size
					// plus that Length.
					if (AmtDanbury.GetRequestHeader(pbBufRcv, rr, out h))
					{
						if (rr >= (h.Length + GetResponseHeaderSize()))
						{
							// Example: with a response header of H bytes and a Length of 20, the
							// loop stops once rr reaches H + 20. The buffer is then cut to H + 20
							// bytes, dropping the unused tail of the ReceiveBufLng-sized array.
							int newbufsize = (int)(h.Length + GetResponseHeaderSize());
							if (pbBufRcv.Length != newbufsize)
							{
								byte[] tmp = new byte[newbufsize];
								Array.Copy(pbBufRcv, tmp, newbufsize);
								pbBufRcv = tmp;
							}
							break;
						}
					}
				}
			}
			while (r > 0 && rr < ReceiveBufLng);

			// Closing here ends the connection opened for this command; nothing is kept between
			// calls.
			tcp.Close();

			return pbBufRcv;
		}

		/// <summary>
		/// Sends the request through the HECI wrapper with a 4000 ms timeout, then receives into an
		/// unmanaged buffer of the wrapper's maximum message length, also with a 4000 ms timeout. A
		/// receive result of zero or less returns null. Otherwise exactly r bytes are copied out,
		/// so the reply is as long as what the engine sent.
		/// </summary>
		private byte[] HECICommunication2(byte[] Buf, uint SendBufLng, uint ReceiveBufLng)
		{
			int r = heci.SendHeciMessage(Buf, 4000);
			IntPtr pbBufRcv = Marshal.AllocHGlobal((int)heci.maxMessageLength);
			r = heci.ReceiveMessage(pbBufRcv, heci.maxMessageLength, 4000);
			// The unmanaged buffer is freed on both the failure path and the success path.
			if (r <= 0) { Marshal.FreeHGlobal(pbBufRcv); return null; }
			byte[] pbRespBuf = new byte[r];
			Marshal.Copy(pbBufRcv, pbRespBuf, 0, r);
			Marshal.FreeHGlobal(pbBufRcv);
			return pbRespBuf;
		}

		/// <summary>
		/// These three wrappers call the service directly and cast its result to AmtCallStatus; all
		/// three need a non-null service.
		/// </summary>
		private AmtCallStatus QuerySes(ref byte[] blob)
		{
			byte[] blob2;
			// QuerySes returns the reply in a separate out buffer, which is then passed back to
			// the caller through blob.
			AmtCallStatus status = (AmtCallStatus)service.QuerySes(blob, out blob2);
			blob = blob2;
			return status;
		}

		private AmtCallStatus ConfigSes(ref byte[] blob)
		{
			AmtCallStatus status = (AmtCallStatus)service.ConfigSes(ref blob);
			return status;
		}

		private AmtCallStatus ManageSes(ref byte[] blob)
		{
			AmtCallStatus status = (AmtCallStatus)service.ManageSes(ref blob);
			return status;
		}

		/// <summary>
		/// Size of the marshalled request header, taken from its struct layout.
		/// </summary>
		public static int GetRequestHeaderSize()
		{
			return Marshal.SizeOf(typeof(DHCI_Header));
		}
		/// <summary>
		/// Reads a DHCI_Header from the start of buffer. When bufsize is below the header size it
		/// returns false with a default header. Otherwise the whole buffer is copied into unmanaged
		/// memory so that PtrToStructure can read the leading struct from it.
		/// </summary>
		public static bool GetRequestHeader(byte[] buffer, int bufsize, out DanburyTypes.DHCI_Header header)
		{
			int s = Marshal.SizeOf(typeof(DanburyTypes.DHCI_Header));
			if (bufsize < s) { header = new DanburyTypes.DHCI_Header(); return false; }

			IntPtr p = Marshal.AllocHGlobal(buffer.Length);
			Marshal.Copy(buffer, 0, p, buffer.Length);
			header = (DanburyTypes.DHCI_Header)Marshal.PtrToStructure(p, typeof(DanburyTypes.DHCI_Header));
			Marshal.FreeHGlobal(p);

			return true;
		}
		/// <summary>
		/// TCPCommunication2 uses this to know how many bytes come before the reply body.
		/// </summary>
		public static int GetResponseHeaderSize()
		{
			return Marshal.SizeOf(typeof(DHCI_ResponseHeader));
		}
		/// <summary>
		/// Same steps as GetRequestHeader but with the response header layout; it returns false and
		/// a default header when bufsize is too small.
		/// </summary>
		public static bool GetResponseHeader(byte[] buffer, int bufsize, out DanburyTypes.DHCI_ResponseHeader header)
		{
			int s = Marshal.SizeOf(typeof(DanburyTypes.DHCI_ResponseHeader));
			if (bufsize < s) { header = new DanburyTypes.DHCI_ResponseHeader(); return false; }

			IntPtr p = Marshal.AllocHGlobal(buffer.Length);
			Marshal.Copy(buffer, 0, p, buffer.Length);
			header = (DanburyTypes.DHCI_ResponseHeader)Marshal.PtrToStructure(p, typeof(DanburyTypes.DHCI_ResponseHeader));
			Marshal.FreeHGlobal(p);

			return true;
		}

		/// <summary>
		/// Hashes with the default key strength and returns the engine's output. It returns null
		/// whenever the status is not success, so callers cannot tell which failure happened.
		/// </summary>
		public byte[] ComputeHash(byte[] inbuffer)
		{
			byte[] outbuffer;
			DHCI_CommandStatus r = ComputeHash(inbuffer, HashAlgorithm.DHCI_KeyStrength_Default, out outbuffer);

			if (r != DHCI_CommandStatus.DHCI_STATUS_SUCCESS) return null;
			return outbuffer;
		}

		/// <summary>
		/// Every command method below follows the pattern used here. Out values are first set to
		/// defaults, then the request is built, marshalled and sent through ExecuteCommand. The
		/// reply is accepted only if its length equals the marshalled response struct; any other
		/// length, or no reply, gives DHCI_STATUS_INTERNAL_FAILURE with the defaults left in the
		/// out values. Out values taken from an accepted reply are set even when its status is not
		/// success.
		/// </summary>
		public DHCI_CommandStatus GetConfigOperationalContext(out DHCI_ConfigurationContext config_context)
		{
			config_context = new DHCI_ConfigurationContext();

			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetConfigOperationalContext);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetConfigOperationalContext);

			DanburyTypes.DHCI_REQ_GetConfigOperationalContext msg;
			msg = new DanburyTypes.DHCI_REQ_GetConfigOperationalContext();
			// Every request header built in this class carries version 0x0101.
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_StateManagement;
			msg.Header.Command.Operation = 2;
			// This request declares a body length of 0. The other commands compute it as the
			// request struct size minus the header size.
			msg.Header.Length = 0;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			// Pinning keeps the array at a fixed address while StructureToPtr writes the struct's
			// bytes into it. The handle is freed straight after, because a pinned array cannot be
			// moved by the garbage collector.
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			// Logs the request struct by introspection. Commands that carry credentials, seeds or
			// packages call LogEvent with no object instead, so those contents are not written to
			// the debug log.
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(typeof(DHCI_RESP_GetConfigOperationalContext)));
			// The exact-size check rejects short TCP reads, HECI replies of another length, and
			// any reply whose layout differs from the response struct.
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			// PtrToStructure reads from unmanaged memory, so the reply is copied into a temporary
			// global block that is freed right after.
			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetConfigOperationalContext resp = (DanburyTypes.DHCI_RESP_GetConfigOperationalContext)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			// The log title is the response type name followed by the status name, which makes
			// failing replies easy to spot in the debug form.
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			config_context = resp.Context;
			return resp.Header.Status;
		}

		public DHCI_CommandStatus GetPlatformError(out DeviceErrCodes errorCode)
		{
			errorCode = DeviceErrCodes.DHCI_ERR_NO_ERROR;

			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetPlatformError);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetPlatformError);

			DanburyTypes.DHCI_REQ_GetPlatformError msg;
			msg = new DanburyTypes.DHCI_REQ_GetPlatformError();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_StateManagement;
			msg.Header.Command.Operation = 3;
			// The body length is the request struct size minus the header size. For example, a
			// 40-byte request with a 32-byte header declares 8.
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetPlatformError resp = (DanburyTypes.DHCI_RESP_GetPlatformError)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			// The reply's ErrorCode is cast straight to DeviceErrCodes with no range check.
			errorCode = (DeviceErrCodes)resp.ErrorCode;
			return resp.Header.Status;
		}

		/// <summary>
		/// bytesRequested is a byte, so one call can ask for at most 255 bytes. The result is the
		/// reply's RandomNumber field as unmarshalled.
		/// </summary>
		public DHCI_CommandStatus GenerateRandomNumber(byte bytesRequested, out byte[] randomNumber)
		{
			randomNumber = new byte[0];
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GenerateRandomNumber);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GenerateRandomNumber);

			DanburyTypes.DHCI_REQ_GenerateRandomNumber msg;
			msg = new DanburyTypes.DHCI_REQ_GenerateRandomNumber();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_StateManagement;
			msg.Header.Command.Operation = 4;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.NumberOfBytes = bytesRequested;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GenerateRandomNumber resp = (DanburyTypes.DHCI_RESP_GenerateRandomNumber)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			randomNumber = resp.RandomNumber;
			return resp.Header.Status;
		}

		public DHCI_CommandStatus ComputeHash(byte[] inbuffer, HashAlgorithm hashAlsorithm, out byte[] outbuffer)
		{
			// outbuffer starts empty and is replaced by the reply's OutBuffer field only after a
			// correctly sized reply.
			outbuffer = new byte[0];
			Type REQ = typeof(DanburyTypes.DHCI_REQ_ComputeHash);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_ComputeHash);

			DanburyTypes.DHCI_REQ_ComputeHash msg;
			msg = new DanburyTypes.DHCI_REQ_ComputeHash();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_StateManagement;
			msg.Header.Command.Operation = 5;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.HashAlgorithm = (byte)hashAlsorithm;
			msg.InBuffer = inbuffer;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_ComputeHash resp = (DanburyTypes.DHCI_RESP_ComputeHash)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			outbuffer = resp.OutBuffer;
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends only a command code and returns the reply's status; no other reply field is read.
		/// </summary>
		public DHCI_CommandStatus PollStatus(uint CommandCode)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_PollStatus);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_PollStatus);

			DanburyTypes.DHCI_REQ_PollStatus msg;
			msg = new DanburyTypes.DHCI_REQ_PollStatus();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_StateManagement;
			msg.Header.Command.Operation = 6;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			// The (byte) cast keeps only the low 8 bits in the default unchecked context, so a
			// code of 261 is sent as 5.
			msg.CommandCode = (byte)CommandCode;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_PollStatus resp = (DanburyTypes.DHCI_RESP_PollStatus)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Opens the session used by all later commands. The request carries the admin credential
		/// and no session id. On a success status the reply's SessionID is stored and Connected is
		/// set; on any other status both keep their previous values.
		/// </summary>
		public DHCI_CommandStatus OpenSession(DHCI_Credential admin)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_OpenSession);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_OpenSession);

			DanburyTypes.DHCI_REQ_OpenSession msg;
			msg = new DanburyTypes.DHCI_REQ_OpenSession();
			msg.Header.Version = 0x0101;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 1;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.AdminCredential = admin;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			// Logged without the struct so the admin credential is not dumped.
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_OpenSession resp = (DanburyTypes.DHCI_RESP_OpenSession)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			if (resp.Header.Status == DHCI_CommandStatus.DHCI_STATUS_SUCCESS)
			{
				Connected = true;
				sessionid = resp.SessionID;
			}
			return resp.Header.Status;
		}

		/// <summary>
		/// Closes the current session using the stored session id. Connected is cleared whenever a
		/// correctly sized reply arrives, even if its status is a failure, and the stored session
		/// id is kept.
		/// </summary>
		public DHCI_CommandStatus CloseSession()
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_CloseSession);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_CloseSession);

			DanburyTypes.DHCI_REQ_CloseSession msg;
			msg = new DanburyTypes.DHCI_REQ_CloseSession();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 2;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_CloseSession resp = (DanburyTypes.DHCI_RESP_CloseSession)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			Connected = false;
			return resp.Header.Status;
		}

		/// <summary>
		/// Fetches one policy and builds a DHCI_PolicyDataItem from the reply's attributes, options
		/// mask and value, plus the requested id. ValidationResult is set to 0 rather than taken
		/// from the reply.
		/// </summary>
		public DHCI_CommandStatus GetPolicy(ushort policyID, out DHCI_PolicyDataItem policy)
		{
			policy = new DHCI_PolicyDataItem();
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetPolicy);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetPolicy);

			DanburyTypes.DHCI_REQ_GetPolicy msg;
			msg = new DanburyTypes.DHCI_REQ_GetPolicy();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 3;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.PolicyId = policyID;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetPolicy resp = (DanburyTypes.DHCI_RESP_GetPolicy)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			policy.PolicyAttributes = resp.PolicyAttributes;
			policy.PolicyId = policyID;
			policy.PolicyOptionsMask = resp.PolicyOptionsMask;
			policy.PolicyValue = resp.PolicyValue;
			policy.ValidationResult = 0;
			return resp.Header.Status;
		}

		/// <summary>
		/// Builds the 16-bit policy id from a group id in the high byte and a data id in the low
		/// byte, then sends it with a one-byte value.
		/// </summary>
		public DHCI_CommandStatus SetPolicy(byte gid, byte pdid, byte policyValue)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_SetPolicy);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_SetPolicy);

			DanburyTypes.DHCI_REQ_SetPolicy msg;
			msg = new DanburyTypes.DHCI_REQ_SetPolicy();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 4;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			// Example: gid 3 and pdid 5 give (3 << 8) + 5 = 0x0305 = 773. GetPolicyNameByPolicyID
			// splits the id the same way.
			msg.PolicyId = (ushort)((gid << 8) + pdid);
			msg.PolicyValue = policyValue;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_SetPolicy resp = (DanburyTypes.DHCI_RESP_SetPolicy)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends one setting byte and returns the status; nothing else in the reply is read.
		/// </summary>
		public DHCI_CommandStatus DisableEncryption(byte DeviceSetting)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_DisableEncryption);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_DisableEncryption);

			DanburyTypes.DHCI_REQ_DisableEncryption msg;
			msg = new DanburyTypes.DHCI_REQ_DisableEncryption();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 6;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.DeviceSetting = DeviceSetting;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_DisableEncryption resp = (DanburyTypes.DHCI_RESP_DisableEncryption)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends the migration credential under the current session. It is logged without the
		/// struct so the credential is not dumped.
		/// </summary>
		public DHCI_CommandStatus ResetRCK(DHCI_Credential migration)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_ResetRCK);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_ResetRCK);

			DanburyTypes.DHCI_REQ_ResetRCK msg;
			msg = new DanburyTypes.DHCI_REQ_ResetRCK();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 7;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.MigrationCredential = migration;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_ResetRCK resp = (DanburyTypes.DHCI_RESP_ResetRCK)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// NumPolicies is taken from inPolicies.Length, so inPolicies must not be null. outPolicies
		/// is always returned empty; the reply's status is the only result read.
		/// </summary>
		public DHCI_CommandStatus SetPolicyList(DHCI_PolicyDataItem[] inPolicies, out DHCI_PolicyDataItem[] outPolicies)
		{
			outPolicies = new DHCI_PolicyDataItem[0];
			Type REQ = typeof(DanburyTypes.DHCI_REQ_SetPolicyList);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_SetPolicyList);

			DanburyTypes.DHCI_REQ_SetPolicyList msg;
			msg = new DanburyTypes.DHCI_REQ_SetPolicyList();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 8;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			// In the default unchecked context, a count above 65535 wraps when cast to ushort.
			msg.NumPolicies = (ushort)inPolicies.Length;
			msg.PolicyList = inPolicies;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_SetPolicyList resp = (DanburyTypes.DHCI_RESP_SetPolicyList)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Unlike the other commands, this one accepts a reply shorter than the response struct.
		/// Any reply of at least a request header plus two bytes is padded to the full response
		/// size before unmarshalling.
		/// </summary>
		public DHCI_CommandStatus GetPolicyList(out DHCI_PolicyDataItem[] policies)
		{
			policies = new DHCI_PolicyDataItem[0];
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetPolicyList);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetPolicyList);

			DanburyTypes.DHCI_REQ_GetPolicyList msg;
			msg = new DanburyTypes.DHCI_REQ_GetPolicyList();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_PlatformConfiguration;
			msg.Header.Command.Operation = 9;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));

			// The minimum length is the request header size plus two bytes. Anything shorter, or
			// no reply at all, is reported as an internal failure.
			if (buf == null || buf.Length < AmtDanbury.GetRequestHeaderSize() + 2) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;
			// tmp1 is zero-filled, so entries of PolicyList past the received bytes unmarshal as
			// zeros. The reply must not be longer than the response struct, because the copy
			// targets a buffer of exactly that size.
			byte[] tmp1 = new byte[Marshal.SizeOf(RESP)];
			Array.Copy(buf, 0, tmp1, 0, buf.Length);
			buf = tmp1;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetPolicyList resp = (DanburyTypes.DHCI_RESP_GetPolicyList)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			// policies is the struct's whole PolicyList array, including any trailing entries that
			// were zero-filled by the padding above.
			policies = resp.PolicyList;
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends the admin, admin recovery and migration credentials with a user name in one
		/// request; the user name goes into UserId.UserName.DataStr. It is logged without the
		/// struct so none of the credentials are dumped.
		/// </summary>
		public DHCI_CommandStatus AssignOwner(string username, DHCI_Credential admin, DHCI_Credential recovery, DHCI_Credential migration)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_AssignOwner);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_AssignOwner);

			DanburyTypes.DHCI_REQ_AssignOwner msg;
			msg = new DanburyTypes.DHCI_REQ_AssignOwner();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_OwnershipManagement;
			msg.Header.Command.Operation = 1;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.AdminCredential = admin;
			msg.AdminRecoveryCredential = recovery;
			msg.MigrationCredential = migration;
			msg.UserId.UserName.DataStr = username;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_AssignOwner resp = (DanburyTypes.DHCI_RESP_AssignOwner)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Creates a user credential and returns the user handle from the reply. The user list
		/// cache is cleared after any correctly sized reply, whatever its status, so the next
		/// GetUserList queries the engine again.
		/// </summary>
		public DHCI_CommandStatus SetUserCredential(DHCI_UserId user, DHCI_Credential userCredential, out byte handle)
		{
			handle = 0;
			Type REQ = typeof(DanburyTypes.DHCI_REQ_SetUserCredential);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_SetUserCredential);

			DanburyTypes.DHCI_REQ_SetUserCredential msg;
			msg = new DanburyTypes.DHCI_REQ_SetUserCredential();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_OwnershipManagement;
			msg.Header.Command.Operation = 2;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.UserId = user;
			msg.UserCredential = userCredential;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_SetUserCredential resp = (DanburyTypes.DHCI_RESP_SetUserCredential)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			this.GetUserListCache = null;
			handle = resp.UserHandle;
			return resp.Header.Status;
		}

		/// <summary>
		/// The credential type enum is sent as a 16-bit value. The user list cache is cleared after
		/// any correctly sized reply.
		/// </summary>
		public DHCI_CommandStatus DeleteUserCredential(byte userHandle, DHCI_CredentialType credentialType)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_DeleteUserCredential);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_DeleteUserCredential);

			DanburyTypes.DHCI_REQ_DeleteUserCredential msg;
			msg = new DanburyTypes.DHCI_REQ_DeleteUserCredential();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_OwnershipManagement;
			msg.Header.Command.Operation = 4;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.UserHandle = userHandle;
			msg.CredentialType = (ushort)credentialType;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_DeleteUserCredential resp = (DanburyTypes.DHCI_RESP_DeleteUserCredential)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			this.GetUserListCache = null;
			return resp.Header.Status;
		}

		/// <summary>
		/// Returns the cached list when one exists, without contacting the engine. Otherwise it
		/// fetches the handle list and calls GetUserInfo once per handle, so n users cost n + 1
		/// round trips. The first failing GetUserInfo returns its status at once, with userlist
		/// left null and nothing cached.
		/// </summary>
		public DHCI_CommandStatus GetUserList(out DanburyUser[] userlist)
		{
			if (GetUserListCache != null)
			{
				userlist = GetUserListCache;
				return DHCI_CommandStatus.DHCI_STATUS_SUCCESS;
			}

			userlist = null;
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetUserList);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetUserList);

			DanburyTypes.DHCI_REQ_GetUserList msg;
			msg = new DanburyTypes.DHCI_REQ_GetUserList();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_OwnershipManagement;
			msg.Header.Command.Operation = 5;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetUserList resp = (DanburyTypes.DHCI_RESP_GetUserList)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);

			// Get all user detail
			ArrayList ul = new ArrayList();
			// Example: handles {3, 0, 7, 0} lead to two GetUserInfo calls, for 3 and 7, and a
			// two-element list in that order.
			foreach (byte handle in resp.Handles)
			{
				if (handle == 0) continue; // an unused slot of the fixed-size handle list
				DanburyTypes.DHCI_UserInfo info;
				DHCI_CommandStatus ret = GetUserInfo(handle, out info);
				if (ret != DHCI_CommandStatus.DHCI_STATUS_SUCCESS) return ret;
				ul.Add(new DanburyUser(handle, info));
			}
			// The array is cached whatever resp.Header.Status is. The same array instance goes to
			// the caller, so any change a caller makes to it also changes the cache.
			userlist = GetUserListCache = (DanburyUser[])ul.ToArray(typeof(DanburyUser));

			return resp.Header.Status;
		}
		/// <summary>
		/// Pairs a user handle from the list reply with the info returned for it. The handle is
		/// what GetUserInfo and DeleteUserCredential take.
		/// </summary>
		public class DanburyUser
		{
			public byte handle;
			public DHCI_UserInfo info;
			public DanburyUser(byte handle, DHCI_UserInfo info)
			{
				this.handle = handle;
				this.info = info;
			}
		}

		/// <summary>
		/// Fetches the info struct for one user handle. On a missing or wrongly sized reply the out
		/// value stays a default struct.
		/// </summary>
		public DHCI_CommandStatus GetUserInfo(byte handle, out DHCI_UserInfo userinfo)
		{
			userinfo = new DHCI_UserInfo();
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetUserInfo);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetUserInfo);

			DanburyTypes.DHCI_REQ_GetUserInfo msg;
			msg = new DanburyTypes.DHCI_REQ_GetUserInfo();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_OwnershipManagement;
			msg.Header.Command.Operation = 6;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.UserHandle = handle;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetUserInfo resp = (DanburyTypes.DHCI_RESP_GetUserInfo)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			userinfo = resp.UserInfo;
			return resp.Header.Status;
		}

		/// <summary>
		/// Copies up to three strings into the three question fields. Entries past the third are
		/// ignored, and missing ones leave their field at its default. questions must not be null,
		/// since its Length is read.
		/// </summary>
		public DHCI_CommandStatus SetAdminSecurityQuestionSet(string[] questions)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_SetAdminSecurityQuestionSet);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_SetAdminSecurityQuestionSet);

			DanburyTypes.DHCI_REQ_SetAdminSecurityQuestionSet msg;
			msg = new DanburyTypes.DHCI_REQ_SetAdminSecurityQuestionSet();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_OwnershipManagement;
			msg.Header.Command.Operation = 7;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			if (questions.Length > 0) msg.QuestionSet1.DataStr = questions[0];
			if (questions.Length > 1) msg.QuestionSet2.DataStr = questions[1];
			if (questions.Length > 2) msg.QuestionSet3.DataStr = questions[2];

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_SetAdminSecurityQuestionSet resp = (DanburyTypes.DHCI_RESP_SetAdminSecurityQuestionSet)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Fetches the security questions for one user and returns only the non-empty ones, in slot
		/// order.
		/// </summary>
		public DHCI_CommandStatus GetSecurityQuestionSet(DHCI_UserId user, out string[] questions)
		{
			questions = new string[0];
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetSecurityQuestionSet);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetSecurityQuestionSet);

			DanburyTypes.DHCI_REQ_GetSecurityQuestionSet msg;
			msg = new DanburyTypes.DHCI_REQ_GetSecurityQuestionSet();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_OwnershipManagement;
			msg.Header.Command.Operation = 9;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.UserId = user;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetSecurityQuestionSet resp = (DanburyTypes.DHCI_RESP_GetSecurityQuestionSet)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);

			// Let's try to setup questions
			int n = 0;
			// The first pass counts the slots that hold text so the array can be sized exactly,
			// and the second pass fills it in the same order. Example: if only QuestionSet2 is
			// empty, questions becomes {QuestionSet1, QuestionSet3}, so array indexes no longer
			// match slot numbers.
			if (resp.QuestionSet1.DataStr != null && resp.QuestionSet1.DataStr.Length > 0) n++;
			if (resp.QuestionSet2.DataStr != null && resp.QuestionSet2.DataStr.Length > 0) n++;
			if (resp.QuestionSet3.DataStr != null && resp.QuestionSet3.DataStr.Length > 0) n++;
			questions = new string[n];
			n = 0;
			if (resp.QuestionSet1.DataStr != null && resp.QuestionSet1.DataStr.Length > 0) questions[n++] = resp.QuestionSet1.DataStr;
			if (resp.QuestionSet2.DataStr != null && resp.QuestionSet2.DataStr.Length > 0) questions[n++] = resp.QuestionSet2.DataStr;
			if (resp.QuestionSet3.DataStr != null && resp.QuestionSet3.DataStr.Length > 0) questions[n++] = resp.QuestionSet3.DataStr;

			return resp.Header.Status;
		}

		/// <summary>
		/// Works like GetUserList: it returns the cached list if there is one. Otherwise it fetches
		/// the handle list and calls GetDeviceInfo once per non-zero handle, returning the first
		/// failure immediately with nothing cached. devices starts as an empty array rather than
		/// null.
		/// </summary>
		public DHCI_CommandStatus GetDeviceList(out DanburyDrive[] devices)
		{
			if (GetDeviceListCache != null)
			{
				devices = GetDeviceListCache;
				return DHCI_CommandStatus.DHCI_STATUS_SUCCESS;
			}

			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetDeviceList);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetDeviceList);

			devices = new DanburyDrive[0];
			DanburyTypes.DHCI_REQ_GetDeviceList msg;
			msg = new DanburyTypes.DHCI_REQ_GetDeviceList();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 1;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetDeviceList resp = (DanburyTypes.DHCI_RESP_GetDeviceList)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);

			// Get all device detail
			ArrayList ul = new ArrayList();
			foreach (byte handle in resp.ListOfHandles)
			{
				if (handle == 0) continue; // an unused slot of the fixed-size handle list
				DanburyTypes.DHCI_DeviceInfo info;
				DHCI_CommandStatus ret = GetDeviceInfo(handle, out info);
				if (ret != DHCI_CommandStatus.DHCI_STATUS_SUCCESS) return ret;
				ul.Add(new DanburyDrive(handle, info));
			}
			// Cached whatever the list status is, and shared with the caller. It stays until
			// ClearCache.
			devices = GetDeviceListCache = (DanburyDrive[])ul.ToArray(typeof(DanburyDrive));

			return resp.Header.Status;
		}
		/// <summary>
		/// Pairs a device handle with the info the engine returned for it. Device commands such as
		/// GetDeviceInfo, the encryption calls and the migration calls take this handle.
		/// </summary>
		public class DanburyDrive
		{
			public byte Handle;
			public DHCI_DeviceInfo Info;
			public DanburyDrive(byte handle, DHCI_DeviceInfo info)
			{
				this.Handle = handle;
				this.Info = info;
			}
		}

		/// <summary>
		/// Fetches the info struct for one device handle. On a missing or wrongly sized reply the
		/// out value stays a default struct.
		/// </summary>
		public DHCI_CommandStatus GetDeviceInfo(byte handle, out DHCI_DeviceInfo deviceInfo)
		{
			deviceInfo = new DHCI_DeviceInfo();
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetDeviceInfo);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetDeviceInfo);

			DanburyTypes.DHCI_REQ_GetDeviceInfo msg;
			msg = new DanburyTypes.DHCI_REQ_GetDeviceInfo();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 2;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.DeviceHandle = handle;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(typeof(DanburyTypes.DHCI_RESP_GetDeviceInfo))) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetDeviceInfo resp = (DanburyTypes.DHCI_RESP_GetDeviceInfo)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			deviceInfo = resp.DeviceInfo;
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends the handle, the key strength as a byte, the seed array, and the conversion flag as
		/// 1 or 0. It is logged without the struct so the seed is not dumped. The device cache is
		/// not cleared, so GetDeviceList keeps returning the earlier list until ClearCache is
		/// called.
		/// </summary>
		public DHCI_CommandStatus EnableDeviceForEncryption(byte handle, DHCI_KeyStrength keystrength, bool conversionRequired, byte[] DEKSeed)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_EnableDeviceForEncryption);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_EnableDeviceForEncryption);

			DanburyTypes.DHCI_REQ_EnableDeviceForEncryption msg;
			msg = new DanburyTypes.DHCI_REQ_EnableDeviceForEncryption();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 3;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			msg.DeviceHandle = handle;
			msg.KeyStrength = (byte)keystrength;
			msg.DeviceKeySeed = DEKSeed;
			if (conversionRequired) msg.ConversionRequired = 1; else msg.ConversionRequired = 0;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_EnableDeviceForEncryption resp = (DanburyTypes.DHCI_RESP_EnableDeviceForEncryption)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends the device handle and the disable settings struct and returns the status. The
		/// device cache is left as it is.
		/// </summary>
		public DHCI_CommandStatus DisableDeviceForEncryption(byte handle, DHCI_DeviceDisableSettings disableSettings)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_DisableDeviceForEncryption);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_DisableDeviceForEncryption);

			DanburyTypes.DHCI_REQ_DisableDeviceForEncryption msg;
			msg = new DanburyTypes.DHCI_REQ_DisableDeviceForEncryption();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 4;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.DeviceHandle = handle;
			msg.DisableSetting = disableSettings;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_DisableDeviceForEncryption resp = (DanburyTypes.DHCI_RESP_DisableDeviceForEncryption)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends only the device handle and returns the status. The device cache is left as it is.
		/// </summary>
		public DHCI_CommandStatus ExcludeDeviceFromEncryption(byte handle)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_ExcludeDeviceFromEncryption);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_ExcludeDeviceFromEncryption);

			DanburyTypes.DHCI_REQ_ExcludeDeviceFromEncryption msg;
			msg = new DanburyTypes.DHCI_REQ_ExcludeDeviceFromEncryption();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 5;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.DeviceHandle = handle;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_ExcludeDeviceFromEncryption resp = (DanburyTypes.DHCI_RESP_ExcludeDeviceFromEncryption)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Carries no fields beyond the header; the status is the only result.
		/// </summary>
		public DHCI_CommandStatus StartConversion()
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_StartConversion);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_StartConversion);

			DanburyTypes.DHCI_REQ_StartConversion msg;
			msg = new DanburyTypes.DHCI_REQ_StartConversion();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 6;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_StartConversion resp = (DanburyTypes.DHCI_RESP_StartConversion)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Reads a migration package for one device. package stays null on a missing or wrongly
		/// sized reply. Otherwise it is filled from the raw reply bytes even when the status is not
		/// success.
		/// </summary>
		public DHCI_CommandStatus GetDeviceMigrationPackage(byte handle, out byte[] package)
		{
			package = null;

			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetDeviceMigrationPackage);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetDeviceMigrationPackage);

			DanburyTypes.DHCI_REQ_GetDeviceMigrationPackage msg;
			msg = new DanburyTypes.DHCI_REQ_GetDeviceMigrationPackage();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 7;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.DeviceHandle = handle;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetDeviceMigrationPackage resp = (DanburyTypes.DHCI_RESP_GetDeviceMigrationPackage)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);

			package = new byte[resp.MPLength];
			// The copy starts at the response size minus the MigrationPackage array length and
			// takes MPLength bytes. For example, with a 600-byte response and a 512-byte array it
			// starts at byte 88. MPLength must not exceed the bytes after that offset, or
			// Array.Copy throws.
			Array.Copy(buf, Marshal.SizeOf(RESP) - resp.MigrationPackage.Length, package, 0, resp.MPLength);

			return resp.Header.Status;
		}

		/// <summary>
		/// Sends a device handle, a migration credential and a variable-length migration package
		/// appended to the fixed request. migrationPackage must not be null, and its length is sent
		/// as a ushort.
		/// </summary>
		public DHCI_CommandStatus ImportDevice(byte handle, DHCI_Credential credential, byte[] migrationPackage)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_ImportDevice);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_ImportDevice);

			DanburyTypes.DHCI_REQ_ImportDevice msg;
			msg = new DanburyTypes.DHCI_REQ_ImportDevice();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 8;
			// The body length is the fixed body size, plus the package length minus one when a
			// package is present. For example, a 100-byte package adds 99.
			if (migrationPackage.Length == 0)
			{
				msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			}
			else
			{
				msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)) + (migrationPackage.Length - 1));
			}
			msg.DeviceHandle = handle;
			msg.MigrationCredential = credential;
			msg.MPLength = (ushort)migrationPackage.Length;
			// The buffer is the struct size plus the package length. The package is copied in
			// starting one byte before the end of the struct.
			byte[] buf = new byte[Marshal.SizeOf(msg) + migrationPackage.Length];
			Array.Copy(migrationPackage, 0, buf, Marshal.SizeOf(msg) - 1, migrationPackage.Length);


			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			// Logged without the struct so the credential and package are not dumped.
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;
			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_ImportDevice resp = (DanburyTypes.DHCI_RESP_ImportDevice)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}


		/// <summary>
		/// Sends a device handle with a migration credential and returns the status. It is logged
		/// without the struct so the credential is not dumped.
		/// </summary>
		public DHCI_CommandStatus PrepareDeviceForMigration(byte handle, DHCI_Credential credential)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_PrepareDeviceForMigration);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_PrepareDeviceForMigration);

			DanburyTypes.DHCI_REQ_PrepareDeviceForMigration msg;
			msg = new DanburyTypes.DHCI_REQ_PrepareDeviceForMigration();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_DeviceConfiguration;
			msg.Header.Command.Operation = 9;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.DeviceHandle = handle;
			msg.MigrationCredential = credential;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_PrepareDeviceForMigration resp = (DanburyTypes.DHCI_RESP_PrepareDeviceForMigration)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Sends the platform token credential, the remote user info and a token hint in one
		/// request. This response struct names its header ResponseHeader, so the status is read
		/// from that field.
		/// </summary>
		public DHCI_CommandStatus ActivateRemoteManagement(byte handle, DHCI_Credential platformToken, DHCI_RemoteUserInfo remoteUser, DHCI_PlatformTokenHint hint)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_ActivateRemoteManagement);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_ActivateRemoteManagement);

			DanburyTypes.DHCI_REQ_ActivateRemoteManagement msg;
			msg = new DanburyTypes.DHCI_REQ_ActivateRemoteManagement();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_RemoteManagement;
			msg.Header.Command.Operation = 1;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.PlatformToken = platformToken;
			msg.RemoteUser = remoteUser;
			msg.PlatformTokenHint = hint;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), null);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_ActivateRemoteManagement resp = (DanburyTypes.DHCI_RESP_ActivateRemoteManagement)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.ResponseHeader.Status.ToString(), buf.Length), resp);
			return resp.ResponseHeader.Status;
		}

		/// <summary>
		/// Carries no fields beyond the header; the status is the only result.
		/// </summary>
		public DHCI_CommandStatus DeactivateRemoteManagement()
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_DeactivateRemoteManagement);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_DeactivateRemoteManagement);

			DanburyTypes.DHCI_REQ_DeactivateRemoteManagement msg;
			msg = new DanburyTypes.DHCI_REQ_DeactivateRemoteManagement();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_RemoteManagement;
			msg.Header.Command.Operation = 6;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_DeactivateRemoteManagement resp = (DanburyTypes.DHCI_RESP_DeactivateRemoteManagement)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name + " / " + resp.Header.Status.ToString(), buf.Length), resp);
			return resp.Header.Status;
		}

		/// <summary>
		/// Adds a remote user and returns its handle from the reply. The remote user cache is
		/// dropped after any correctly sized reply.
		/// </summary>
		public DHCI_CommandStatus SetRemoteUser(DHCI_RemoteUserInfo userInfo, out byte userHandle)
		{
			userHandle = 0;
			Type REQ = typeof(DanburyTypes.DHCI_REQ_SetRemoteUser);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_SetRemoteUser);

			DanburyTypes.DHCI_REQ_SetRemoteUser msg;
			msg = new DanburyTypes.DHCI_REQ_SetRemoteUser();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_RemoteManagement;
			msg.Header.Command.Operation = 2;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.UserInfo = userInfo;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_SetRemoteUser resp = (DanburyTypes.DHCI_RESP_SetRemoteUser)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			// The response log title here is only the type name without the status, as in the
			// other remote user methods.
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name, buf.Length), resp);
			this.GetRemoteUserListCache = null;
			userHandle = resp.UserHandle;
			return resp.Header.Status;
		}

		/// <summary>
		/// Deletes the remote user with this handle and returns the status.
		/// </summary>
		public DHCI_CommandStatus DeleteRemoteUserCredential(byte userHandle)
		{
			Type REQ = typeof(DanburyTypes.DHCI_REQ_DeleteRemoteUser);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_DeleteRemoteUser);

			DanburyTypes.DHCI_REQ_DeleteRemoteUser msg;
			msg = new DanburyTypes.DHCI_REQ_DeleteRemoteUser();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_RemoteManagement;
			msg.Header.Command.Operation = 3;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.UserHandle = userHandle;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_DeleteRemoteUser resp = (DanburyTypes.DHCI_RESP_DeleteRemoteUser)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name, buf.Length), resp);
			this.GetRemoteUserListCache = null;
			return resp.Header.Status;
		}

		/// <summary>
		/// Without a cache, it lists the remote user handles and calls GetRemoteUserInfo for each
		/// non-zero one. The first failing call returns its status, with userlist null and the
		/// cache left unset.
		/// </summary>
		public DHCI_CommandStatus GetRemoteUserList(out DHCI_RemoteUserInfo[] userlist)
		{
			// Returns the cached list without contacting the engine whenever a cache exists.
			// SetRemoteUser and DeleteRemoteUserCredential clear that cache.
			if (this.GetRemoteUserListCache != null)
			{
				userlist = this.GetRemoteUserListCache;
				return DHCI_CommandStatus.DHCI_STATUS_SUCCESS;
			}

			userlist = null;
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetRemoteUserList);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetRemoteUserList);

			DanburyTypes.DHCI_REQ_GetRemoteUserList msg;
			msg = new DanburyTypes.DHCI_REQ_GetRemoteUserList();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_RemoteManagement;
			msg.Header.Command.Operation = 4;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetRemoteUserList resp = (DanburyTypes.DHCI_RESP_GetRemoteUserList)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name, buf.Length), resp);

			// Get all user detail
			ArrayList ul = new ArrayList();
			foreach (byte handle in resp.ListOfHandles)
			{
				if (handle == 0) continue; // an unused slot of the fixed-size handle list
				DanburyTypes.DHCI_RemoteUserInfo info;
				DHCI_CommandStatus ret = GetRemoteUserInfo(handle, out info);
				if (ret != DHCI_CommandStatus.DHCI_STATUS_SUCCESS) return ret;
				ul.Add(info);
			}
			// Only the info structs are stored, so the handle that ListOfHandles gave for each
			// entry is not kept in the result. The array is cached whatever the list status is,
			// and it is shared with the caller.
			this.GetRemoteUserListCache = userlist = (DanburyTypes.DHCI_RemoteUserInfo[])ul.ToArray(typeof(DanburyTypes.DHCI_RemoteUserInfo));

			return resp.Header.Status;
		}

		/// <summary>
		/// Fetches the info struct for one remote user handle. On a missing or wrongly sized reply
		/// the out value stays a default struct.
		/// </summary>
		public DHCI_CommandStatus GetRemoteUserInfo(byte userHandle, out DHCI_RemoteUserInfo userinfo)
		{
			userinfo = new DHCI_RemoteUserInfo();
			Type REQ = typeof(DanburyTypes.DHCI_REQ_GetRemoteUserInfo);
			Type RESP = typeof(DanburyTypes.DHCI_RESP_GetRemoteUserInfo);

			DanburyTypes.DHCI_REQ_GetRemoteUserInfo msg;
			msg = new DanburyTypes.DHCI_REQ_GetRemoteUserInfo();
			msg.Header.Version = 0x0101;
			msg.Header.SessionId = sessionid;
			msg.Header.Command.Category = DHCI_CommandCategory.DHCI_CAT_RemoteManagement;
			msg.Header.Command.Operation = 5;
			msg.Header.Length = (uint)(Marshal.SizeOf(REQ) - Marshal.SizeOf(typeof(DHCI_Header)));
			msg.UserHandle = userHandle;

			byte[] buf = new byte[Marshal.SizeOf(msg)];
			GCHandle pinnedPacket = GCHandle.Alloc(buf, GCHandleType.Pinned);
			IntPtr p = pinnedPacket.AddrOfPinnedObject();
			Marshal.StructureToPtr(msg, pinnedPacket.AddrOfPinnedObject(), false);
			pinnedPacket.Free();
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(REQ.Name, buf.Length), msg);

			buf = ExecuteCommand(buf, (uint)buf.Length, (uint)Marshal.SizeOf(RESP));
			if (buf == null || buf.Length != Marshal.SizeOf(RESP)) return DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_INTERNAL_FAILURE;

			IntPtr ptr = Marshal.AllocHGlobal(buf.Length);
			Marshal.Copy(buf, 0, ptr, buf.Length);
			DanburyTypes.DHCI_RESP_GetRemoteUserInfo resp = (DanburyTypes.DHCI_RESP_GetRemoteUserInfo)Marshal.PtrToStructure(ptr, RESP);
			Marshal.FreeHGlobal(ptr);
			AmtDebugForm.LogEventWithIntrospection(this, AmtDebugForm.EventType.Information, string.Format(RESP.Name, buf.Length), resp);
			userinfo = resp.UserInfo;
			return resp.Header.Status;
		}

		/// <summary>
		/// The high byte picks the policy group, and the low byte is cast to that group's data id
		/// enum, whose name is printed with the group prefix stripped. An unknown group gives the
		/// whole id in decimal, and an unknown data id gives the number as Enum.ToString prints it.
		/// </summary>
		public string GetPolicyNameByPolicyID(ushort PolicyId)
		{
			string policyname = PolicyId.ToString();
			// Example: 0x0305 = 773 splits into group 3 (773 >> 8) and data id 5 (773 & 0xFF).
			switch ((DanburyTypes.DHCI_PolicyGroupIds)(PolicyId >> 8))
			{
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_GeneralPolicy:
					policyname = ((DanburyTypes.DHCI_GeneralPolicyDataIds)((PolicyId & 0xFF))).ToString().Replace("DHCI_PDID_GEN_", "");
					break;
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_DevicePolicy:
					policyname = ((DanburyTypes.DHCI_DevicePolicyDataIds)((PolicyId & 0xFF))).ToString().Replace("DHCI_PDID_DEV_", "");
					break;
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_UserPolicy:
					policyname = ((DanburyTypes.DHCI_UserPolicyDataIds)((PolicyId & 0xFF))).ToString().Replace("DHCI_PDID_USR_", "");
					break;
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_RemotePolicy:
					policyname = ((DanburyTypes.DHCI_RemotePolicyDataIds)((PolicyId & 0xFF))).ToString().Replace("DHCI_PDID_RMT_", "");
					break;
			}
			return policyname;
		}

		// Return the correct policy value
		public string GetPolicyValueString(DanburyTypes.DHCI_PolicyDataItem Policy)
		{
			// "Unknown" is kept for any group, data id or value that the branches below do not
			// match.
			string policyvaluestring = "Unknown";
			switch ((DanburyTypes.DHCI_PolicyGroupIds)(Policy.PolicyId >> 8))
			{
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_GeneralPolicy:
					DanburyTypes.DHCI_GeneralPolicyDataIds dhci_GeneralPolicyDataIds = (DanburyTypes.DHCI_GeneralPolicyDataIds)(Policy.PolicyId & 0xFF);
					if (dhci_GeneralPolicyDataIds == DanburyTypes.DHCI_GeneralPolicyDataIds.DHCI_PDID_GEN_MetadataEncryptionPolicy)
					{
						// Values 1 and 2 map to the two key sizes; any other value stays Unknown.
						if (Policy.PolicyValue == 1)
							policyvaluestring = "128-bit (AES CTR, HMAC-SHA256)";
						if (Policy.PolicyValue == 2)
							policyvaluestring = "256-bit (AES CTR, HMAC-SHA256)";
					}
					else if (dhci_GeneralPolicyDataIds == DanburyTypes.DHCI_GeneralPolicyDataIds.DHCI_PDID_GEN_RepurposeFirmwareStatePolicy)
					{
						// This and the next three general policies are 0/1 switches shown as Off
						// or On; other values stay Unknown.
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_GeneralPolicyDataIds == DanburyTypes.DHCI_GeneralPolicyDataIds.DHCI_PDID_GEN_SingleSignonPolicy)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_GeneralPolicyDataIds == DanburyTypes.DHCI_GeneralPolicyDataIds.DHCI_PDID_GEN_ThirdPartyAuthenticationPolicy)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_GeneralPolicyDataIds == DanburyTypes.DHCI_GeneralPolicyDataIds.DHCI_PDID_GEN_ThirdPartyConfigPolicy)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					break;
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_DevicePolicy:
					DanburyTypes.DHCI_DevicePolicyDataIds dhci_DevicePolicyDataIds = (DanburyTypes.DHCI_DevicePolicyDataIds)(Policy.PolicyId & 0xFF);
					if (dhci_DevicePolicyDataIds == DanburyTypes.DHCI_DevicePolicyDataIds.DHCI_PDID_DEV_EncryptionPolicy)
					{
						if (Policy.PolicyValue == 1)
							policyvaluestring = "128-bit (AES CTR, HMAC-SHA256)";
						if (Policy.PolicyValue == 2)
							policyvaluestring = "256-bit (AES CTR, HMAC-SHA256)";
					}
					else if (dhci_DevicePolicyDataIds == DanburyTypes.DHCI_DevicePolicyDataIds.DHCI_PDID_DEV_RepurposeHostDataPolicy)
					{
						// Only value 3 is recognised. Every other value reads as Invalid rather
						// than Unknown.
						if (Policy.PolicyValue == 3)
							policyvaluestring = "Leave Data Alone";
						if (Policy.PolicyValue != 3)
							policyvaluestring = "Invalid";
					}
					else if (dhci_DevicePolicyDataIds == DanburyTypes.DHCI_DevicePolicyDataIds.DHCI_PDID_DEV_RuntimeDeviceLimitPolicy)
					{
						// Shown as the plain number.
						policyvaluestring = Policy.PolicyValue.ToString();
					}
					else if (dhci_DevicePolicyDataIds == DanburyTypes.DHCI_DevicePolicyDataIds.DHCI_PDID_DEV_SupportedDevicesPolicy)
					{
						// Every value of this policy is shown with the fixed text TBD.
						policyvaluestring = "TBD";
					}
					break;
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_UserPolicy:
					DanburyTypes.DHCI_UserPolicyDataIds dhci_UserPolicyDataIds = (DanburyTypes.DHCI_UserPolicyDataIds)(Policy.PolicyId & 0xFF);
					if (dhci_UserPolicyDataIds == DanburyTypes.DHCI_UserPolicyDataIds.DHCI_PDID_USR_LocalAdminPrimaryAuthPolicy)
					{
						if (Policy.PolicyValue == 1)
							policyvaluestring = "Passphrase";
					}
					else if (dhci_UserPolicyDataIds == DanburyTypes.DHCI_UserPolicyDataIds.DHCI_PDID_USR_LocalAdminRecoveryAuthPolicy)
					{
						// 128 and 129 are the only recognised recovery values; others stay
						// Unknown.
						if (Policy.PolicyValue == 128)
							policyvaluestring = "No Recovery";
						if (Policy.PolicyValue == 129)
							policyvaluestring = "Three Security Questions";
					}
					else if (dhci_UserPolicyDataIds == DanburyTypes.DHCI_UserPolicyDataIds.DHCI_PDID_USR_OperatorPrimaryAuthPolicy)
					{
						if (Policy.PolicyValue == 1)
							policyvaluestring = "Passphrase";
						if (Policy.PolicyValue == 2)
							policyvaluestring = "Passphrase + USB Token";
					}
					else if (dhci_UserPolicyDataIds == DanburyTypes.DHCI_UserPolicyDataIds.DHCI_PDID_USR_OperatorRecoveryAuthPolicy)
					{
						if (Policy.PolicyValue == 128)
							policyvaluestring = "No Recovery";
						if (Policy.PolicyValue == 129)
							policyvaluestring = "Three Security Questions";
					}
					else if (dhci_UserPolicyDataIds == DanburyTypes.DHCI_UserPolicyDataIds.DHCI_PDID_USR_TokenResetFrequencyPolicy)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Never";
						// Nonzero values are exponents of two: value 4 gives Every 16, and value
						// 10 gives Every 1024.
						if (Policy.PolicyValue != 0)
							policyvaluestring = "Every " + Math.Pow(2, (int)Policy.PolicyValue).ToString();
					}
					break;
				case DanburyTypes.DHCI_PolicyGroupIds.DHCI_GID_RemotePolicy:
					DanburyTypes.DHCI_RemotePolicyDataIds dhci_RemotePolicyDataIds = (DanburyTypes.DHCI_RemotePolicyDataIds)(Policy.PolicyId & 0xFF);
					// Each remote policy up to TlsState is a 0/1 switch shown as Off or On; other
					// values stay Unknown.
					if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_AdministratorPolicy)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_PSK_AES_128_CBC_SHA)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_RemoteUnlockPolicy)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_RSA_AES_128_CBC_SHA)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_RSA_AES_256_CBC_SHA)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_RSA_RC4_128_SHA)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_TLS_PSK_WITH_NULL_SHA)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_TLS_RSA_WITH_NULL_SHA)
					{
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "On";
					}
					else if (dhci_RemotePolicyDataIds == DanburyTypes.DHCI_RemotePolicyDataIds.DHCI_PDID_RMT_TlsState)
					{
						// Three recognised states, 0, 1 and 2; others stay Unknown.
						if (Policy.PolicyValue == 0)
							policyvaluestring = "Off (no TLS cipher policy enforcement)";
						if (Policy.PolicyValue == 1)
							policyvaluestring = "Server";
						if (Policy.PolicyValue == 2)
							policyvaluestring = "Mutual";
					}
					break;
			}
			return policyvaluestring;
		}
	}
}
