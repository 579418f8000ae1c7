/*
 * Declares the exact binary layouts for the disk-encryption command set: enums for categories,
 * statuses, policy ids and setting values, plus a request struct and a reply struct for each
 * operation. All structs but DHCI_Command use sequential layout with Pack = 1, so fields sit back
 * to back with no padding and each marshalled size is the plain sum of its fields. From that
 * packing, the request header is 26 bytes and the reply header 30, and each body after them is
 * built from the shared credential, string, user and policy-item structs. Changing a field's type,
 * order or SizeConst changes what goes on the wire.
 */
using System;
using System.Runtime.InteropServices;

namespace DanburyTypes
{
	// Binary command set of the disk-encryption engine, as AmtDanbury sends it: every request
	// starts with DHCI_Header and every reply with DHCI_ResponseHeader. The structs are
	// marshalled byte for byte (Pack = 1), so fixed-size arrays carry their size here.

	public enum DHCI_CommandStatus : uint
	{
		/// <summary>
		/// Backed by uint so it fills the 4-byte Status field of DHCI_ResponseHeader exactly.
		/// </summary>
		DHCI_STATUS_SUCCESS = 0,
		DHCI_STATUS_INTERNAL_FAILURE = 1,
	}

	/// <summary>
	/// Backed by byte so it fills only the top byte of DHCI_Command, at offset 3.
	/// </summary>
	public enum DHCI_CommandCategory : byte
	{
		DHCI_CAT_PlatformConfiguration = 1,
		DHCI_CAT_StateManagement = 2,
		DHCI_CAT_OwnershipManagement = 3,
		DHCI_CAT_DeviceConfiguration = 4,
		DHCI_CAT_RemoteManagement = 5,
	}

	/// <summary>
	/// A policy id is the group in its high byte and the item in its low byte.
	/// </summary>
	public enum DHCI_PolicyGroupIds : int
	{
		DHCI_GID_GeneralPolicy = 1,
		DHCI_GID_DevicePolicy = 2,
		DHCI_GID_UserPolicy = 3,
		DHCI_GID_RemotePolicy = 4,
	}

	/// <summary>
	/// Values count up from 1 in declaration order, so ThirdPartyConfigPolicy is 5; inserting or
	/// reordering members changes the ids sent. MetadataEncryptionPolicy (2) in GeneralPolicy (1)
	/// gives the full id 0x0102.
	/// </summary>
	public enum DHCI_GeneralPolicyDataIds : int
	{
		DHCI_PDID_GEN_SingleSignonPolicy = 1,
		DHCI_PDID_GEN_MetadataEncryptionPolicy,
		DHCI_PDID_GEN_RepurposeFirmwareStatePolicy,
		DHCI_PDID_GEN_ThirdPartyAuthenticationPolicy,
		DHCI_PDID_GEN_ThirdPartyConfigPolicy,
	}

	/// <summary>
	/// RuntimeDeviceLimitPolicy is 3, so together with DevicePolicy (2) the full id is 0x0203.
	/// </summary>
	public enum DHCI_DevicePolicyDataIds : int
	{
		DHCI_PDID_DEV_EncryptionPolicy = 1,
		DHCI_PDID_DEV_RepurposeHostDataPolicy,
		DHCI_PDID_DEV_RuntimeDeviceLimitPolicy,
		DHCI_PDID_DEV_SupportedDevicesPolicy,
	}

	/// <summary>
	/// Counting from 1 makes TokenResetFrequencyPolicy 5, and its full id in UserPolicy (3) is
	/// 0x0305.
	/// </summary>
	public enum DHCI_UserPolicyDataIds : int
	{
		DHCI_PDID_USR_LocalAdminPrimaryAuthPolicy = 1,
		DHCI_PDID_USR_LocalAdminRecoveryAuthPolicy,
		DHCI_PDID_USR_OperatorPrimaryAuthPolicy,
		DHCI_PDID_USR_OperatorRecoveryAuthPolicy,
		DHCI_PDID_USR_TokenResetFrequencyPolicy,
	}

	/// <summary>
	/// The cipher entries count on from TlsState (3), so PSK_AES_128_CBC_SHA is 9 and its full id
	/// in RemotePolicy (4) is 0x0409.
	/// </summary>
	public enum DHCI_RemotePolicyDataIds : int
	{
		DHCI_PDID_RMT_AdministratorPolicy = 1,
		DHCI_PDID_RMT_RemoteUnlockPolicy,
		DHCI_PDID_RMT_TlsState,
		DHCI_PDID_RMT_TLS_RSA_WITH_NULL_SHA,
		DHCI_PDID_RMT_TLS_PSK_WITH_NULL_SHA,
		DHCI_PDID_RMT_RSA_RC4_128_SHA,
		DHCI_PDID_RMT_RSA_AES_128_CBC_SHA,
		DHCI_PDID_RMT_RSA_AES_256_CBC_SHA,
		DHCI_PDID_RMT_PSK_AES_128_CBC_SHA,
	}

	/// <summary>
	/// The matching request field, DHCI_REQ_EnableDeviceForEncryption.KeyStrength, is a plain byte,
	/// so these values are cast when stored there.
	/// </summary>
	public enum DHCI_KeyStrength : byte
	{
		DHCI_KeyStrength_128bit = 1,
		DHCI_KeyStrength_256bit = 2,
	}

	/// <summary>
	/// Backed by ushort, the width of DHCI_Credential.Type and of CredentialType in
	/// DHCI_REQ_DeleteUserCredential, both of which are declared as raw ushort.
	/// </summary>
	public enum DHCI_CredentialType : ushort
	{
		DHCI_CredentialType_Password = 1,
		DHCI_CredentialType_Token = 2,
	}

	/// <summary>
	/// Backed by byte because DHCI_REQ_DisableDeviceForEncryption holds it directly as a one-byte
	/// field.
	/// </summary>
	public enum DHCI_DeviceDisableSettings : byte
	{
		DHCI_DisableKeepData = 0,
		DHCI_DisableEraseData = 1,
	}

	/// <summary>
	/// One byte in DHCI_REQ_ActivateRemoteManagement, right after the 68-byte platform token.
	/// </summary>
	public enum DHCI_PlatformTokenHint : byte
	{
		DHCI_TokenHint_None = 0,
	}

	/// <summary>
	/// Category and operation overlay the 32-bit command value: operation in the low word,
	/// category in the high byte (0x02000002 is state management, operation 2).
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1)]
	public struct DHCI_Command
	{
		/// <summary>
		/// Writing val sets all four bytes; writing Operation or Category afterwards changes only
		/// their own bytes, and byte 2 belongs to neither. On a little-endian host, category
		/// RemoteManagement (5) with operation 1 reads back as val 0x05000001.
		/// </summary>
		[FieldOffset(0)] public uint val;
		[FieldOffset(0)] public ushort Operation;
		[FieldOffset(3)] public DHCI_CommandCategory Category;
	}

	/// <summary>
	/// Length counts the bytes that follow the header.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_Header
	{
		/// <summary>
		/// With Pack = 1 the offsets are Version 0, SessionId 2, Command 18 and Length 22, for 26
		/// bytes in all.
		/// </summary>
		public ushort Version;
		/// <summary>
		/// Always marshalled as 16 bytes, the same width as SessionID in DHCI_RESP_OpenSession.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] SessionId;
		public DHCI_Command Command;
		public uint Length;
	}

	/// <summary>
	/// Starts with the request header's fields, so that its Length can be read with either layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_ResponseHeader
	{
		public ushort Version;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] SessionId;
		public DHCI_Command Command;
		public uint Length;
		/// <summary>
		/// Status sits at offset 26, after the same 26 bytes as the request header, which makes
		/// this header 30 bytes.
		/// </summary>
		public DHCI_CommandStatus Status;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct DHCI_String
	{
		/// <summary>
		/// A fixed 64-byte ANSI field: the marshaller keeps at most 63 characters plus a
		/// terminating zero and cuts longer text.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string DataStr;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_Credential
	{
		/// <summary>
		/// Type and Length are followed by a 64-byte Data block, 68 bytes in all; Data always takes
		/// all 64 bytes on the wire, whatever Length holds.
		/// </summary>
		public ushort Type;
		public ushort Length;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] Data;
	}

	/// <summary>
	/// Wraps one 64-byte DHCI_String, and DHCI_UserInfo and DHCI_RemoteUserInfo wrap this once
	/// more, so each of the three takes 64 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_UserId
	{
		public DHCI_String UserName;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_UserInfo
	{
		public DHCI_UserId UserId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RemoteUserInfo
	{
		public DHCI_UserId UserId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
	public struct DHCI_DeviceInfo
	{
		/// <summary>
		/// At most 39 ANSI characters survive in this 40-byte field.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
		public string ModelNumber;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_ConfigurationContext
	{
		public byte OperationalState;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_PolicyDataItem
	{
		/// <summary>
		/// Packed, an item is 15 bytes: PolicyId 2, PolicyValue 4, PolicyAttributes 1,
		/// PolicyOptionsMask 4, ValidationResult 4. The 2-byte PolicyId holds both the group byte
		/// and the item byte.
		/// </summary>
		public ushort PolicyId;
		public int PolicyValue;
		public byte PolicyAttributes;
		public uint PolicyOptionsMask;
		public int ValidationResult;
	}

	/// <summary>
	/// Header 26 + token 68 + hint 1 + remote user 64 makes this request 159 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_ActivateRemoteManagement
	{
		public DHCI_Header Header;
		public DHCI_Credential PlatformToken;
		public DHCI_PlatformTokenHint PlatformTokenHint;
		public DHCI_RemoteUserInfo RemoteUser;
	}

	/// <summary>
	/// Header 26 + three 68-byte credentials + 64-byte user id makes this request 294 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_AssignOwner
	{
		public DHCI_Header Header;
		public DHCI_Credential AdminCredential;
		public DHCI_Credential AdminRecoveryCredential;
		public DHCI_Credential MigrationCredential;
		public DHCI_UserId UserId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_CloseSession
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_ComputeHash
	{
		public DHCI_Header Header;
		public byte HashAlgorithm;
		/// <summary>
		/// The input is always sent as the whole 64-byte buffer after the one-byte algorithm
		/// selector.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] InBuffer;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_DeactivateRemoteManagement
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_DeleteRemoteUser
	{
		public DHCI_Header Header;
		public byte UserHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_DeleteUserCredential
	{
		public DHCI_Header Header;
		public ushort CredentialType;
		public byte UserHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_DisableDeviceForEncryption
	{
		public DHCI_Header Header;
		public byte DeviceHandle;
		public DHCI_DeviceDisableSettings DisableSetting;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_DisableEncryption
	{
		public DHCI_Header Header;
		public byte DeviceSetting;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_EnableDeviceForEncryption
	{
		public DHCI_Header Header;
		/// <summary>
		/// ConversionRequired is a 4-byte int, followed by a one-byte handle, a 32-byte key seed
		/// and a one-byte strength: 26 + 4 + 1 + 32 + 1 = 64 bytes.
		/// </summary>
		public int ConversionRequired;
		public byte DeviceHandle;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] DeviceKeySeed;
		public byte KeyStrength;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_ExcludeDeviceFromEncryption
	{
		public DHCI_Header Header;
		public byte DeviceHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GenerateRandomNumber
	{
		public DHCI_Header Header;
		/// <summary>
		/// A single byte, while the reply's RandomNumber field is a fixed 32 bytes.
		/// </summary>
		public byte NumberOfBytes;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetConfigOperationalContext
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetDeviceInfo
	{
		public DHCI_Header Header;
		public byte DeviceHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetDeviceList
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetDeviceMigrationPackage
	{
		public DHCI_Header Header;
		public byte DeviceHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetPlatformError
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetPolicy
	{
		public DHCI_Header Header;
		/// <summary>
		/// Uses the group-high, item-low form, for example 0x0403 for TlsState in RemotePolicy.
		/// </summary>
		public ushort PolicyId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetPolicyList
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetRemoteUserInfo
	{
		public DHCI_Header Header;
		public byte UserHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetRemoteUserList
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetSecurityQuestionSet
	{
		public DHCI_Header Header;
		public DHCI_UserId UserId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetUserInfo
	{
		public DHCI_Header Header;
		public byte UserHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_GetUserList
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_ImportDevice
	{
		public DHCI_Header Header;
		public byte DeviceHandle;
		/// <summary>
		/// A 2-byte length here, whereas DHCI_RESP_GetDeviceMigrationPackage declares MPLength as a
		/// 4-byte int.
		/// </summary>
		public ushort MPLength;
		public DHCI_Credential MigrationCredential;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_OpenSession
	{
		public DHCI_Header Header;
		public DHCI_Credential AdminCredential;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_PollStatus
	{
		public DHCI_Header Header;
		public byte CommandCode;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_PrepareDeviceForMigration
	{
		public DHCI_Header Header;
		public byte DeviceHandle;
		public DHCI_Credential MigrationCredential;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_ResetRCK
	{
		public DHCI_Header Header;
		public DHCI_Credential MigrationCredential;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_SetAdminSecurityQuestionSet
	{
		public DHCI_Header Header;
		public DHCI_String QuestionSet1;
		/// <summary>
		/// Three 64-byte strings after the header make this request 218 bytes.
		/// </summary>
		public DHCI_String QuestionSet2;
		public DHCI_String QuestionSet3;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_SetPolicy
	{
		public DHCI_Header Header;
		public ushort PolicyId;
		/// <summary>
		/// A signed 32-bit value follows the 2-byte id, for 32 bytes in all.
		/// </summary>
		public int PolicyValue;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_SetPolicyList
	{
		public DHCI_Header Header;
		/// <summary>
		/// The list is always marshalled as 32 items of 15 bytes, 480 bytes, whatever NumPolicies
		/// holds, so the request is 26 + 2 + 480 = 508 bytes.
		/// </summary>
		public ushort NumPolicies;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.Struct)]
		public DHCI_PolicyDataItem[] PolicyList;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_SetRemoteUser
	{
		public DHCI_Header Header;
		public DHCI_RemoteUserInfo UserInfo;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_SetUserCredential
	{
		public DHCI_Header Header;
		/// <summary>
		/// Header 26 + credential 68 + user id 64 makes this request 158 bytes.
		/// </summary>
		public DHCI_Credential UserCredential;
		public DHCI_UserId UserId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_REQ_StartConversion
	{
		public DHCI_Header Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_ActivateRemoteManagement
	{
		/// <summary>
		/// This reply names its header field ResponseHeader, while the other replies name it
		/// Header.
		/// </summary>
		public DHCI_ResponseHeader ResponseHeader;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_AssignOwner
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_CloseSession
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_ComputeHash
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// The output is always a 64-byte block after the 30-byte header, 94 bytes in all.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] OutBuffer;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_DeactivateRemoteManagement
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_DeleteRemoteUser
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_DeleteUserCredential
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_DisableDeviceForEncryption
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_DisableEncryption
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_EnableDeviceForEncryption
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_ExcludeDeviceFromEncryption
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GenerateRandomNumber
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// Always 32 bytes long in this struct, whatever count the request carried.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] RandomNumber;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetConfigOperationalContext
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// A single byte of state follows the 30-byte header.
		/// </summary>
		public DHCI_ConfigurationContext Context;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetDeviceInfo
	{
		public DHCI_ResponseHeader Header;
		public DHCI_DeviceInfo DeviceInfo;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetDeviceList
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// Room for 32 one-byte handles, the same width as the DeviceHandle fields of the requests.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] ListOfHandles;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetDeviceMigrationPackage
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// MPLength sits at offset 30, followed by a 1024-byte package, 1058 bytes in all.
		/// </summary>
		public int MPLength;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
		public byte[] MigrationPackage;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetPlatformError
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// The width of this field, and so the size of the reply, follows the underlying type of
		/// DeviceErrCodes.
		/// </summary>
		public ManageabilityStack.AmtDanbury.DeviceErrCodes ErrorCode;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetPolicy
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// These fields come in a different order than in DHCI_PolicyDataItem: attributes, then
		/// mask, then value.
		/// </summary>
		public byte PolicyAttributes;
		public uint PolicyOptionsMask;
		public int PolicyValue;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetPolicyList
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// Thirty-two 15-byte items after the 30-byte header make this reply 510 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.Struct)]
		public DHCI_PolicyDataItem[] PolicyList;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetRemoteUserInfo
	{
		public DHCI_ResponseHeader Header;
		public DHCI_RemoteUserInfo UserInfo;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetRemoteUserList
	{
		public DHCI_ResponseHeader Header;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] ListOfHandles;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetSecurityQuestionSet
	{
		public DHCI_ResponseHeader Header;
		public DHCI_String QuestionSet1;
		public DHCI_String QuestionSet2;
		public DHCI_String QuestionSet3;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetUserInfo
	{
		public DHCI_ResponseHeader Header;
		public DHCI_UserInfo UserInfo;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_GetUserList
	{
		public DHCI_ResponseHeader Header;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] Handles;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_ImportDevice
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_OpenSession
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// Sixteen bytes, the same width as SessionId in DHCI_Header.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] SessionID;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_PollStatus
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_PrepareDeviceForMigration
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_ResetRCK
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_SetAdminSecurityQuestionSet
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_SetPolicy
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_SetPolicyList
	{
		public DHCI_ResponseHeader Header;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_SetRemoteUser
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// One byte, the same width as UserHandle in DHCI_REQ_GetRemoteUserInfo and
		/// DHCI_REQ_DeleteRemoteUser.
		/// </summary>
		public byte UserHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_SetUserCredential
	{
		public DHCI_ResponseHeader Header;
		/// <summary>
		/// One byte, the same width as UserHandle in DHCI_REQ_GetUserInfo and
		/// DHCI_REQ_DeleteUserCredential.
		/// </summary>
		public byte UserHandle;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct DHCI_RESP_StartConversion
	{
		/// <summary>
		/// Carries only the 30-byte header, so its Status field alone reports the outcome.
		/// </summary>
		public DHCI_ResponseHeader Header;
	}
}
