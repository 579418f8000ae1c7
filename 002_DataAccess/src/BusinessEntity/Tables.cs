/*
 * Defines EntityTable, a DataTable whose columns come from an alternating list of names and types,
 * and one subclass per table with its fixed schema. Subclasses whose first column is an integer
 * key call Identity after the base constructor has created the columns.
 */
using System;
using System.Data;

namespace BusinessEntity
{
	/// <summary>
	/// 业务实体的数据表:表名与字段同数据库 SVDesktopManager(PACKAGE、DMO_computer 的字段类型同 BusinessControl.Package)
	/// </summary>
	[Serializable]
	public class EntityTable : DataTable
	{
		public EntityTable(string tableName, params object[] columns) : base(tableName)
		{
			// Steps two at a time: each even item must be a string and each odd item a Type, or
			// the casts throw InvalidCastException. An odd count makes columns[i + 1] throw
			// IndexOutOfRangeException.
			for (int i = 0; i < columns.Length; i += 2)
				Columns.Add((string)columns[i], (Type)columns[i + 1]);
		}

		//首列为数据库自增列:新行取负数临时值,保存时由数据库生成
		protected void Identity()
		{
			// Acts on Columns[0], so it must run after the columns exist and only when the key
			// column comes first. With seed -1 and step -1, three new rows get -1, -2 and -3.
			Columns[0].AutoIncrement = true;
			Columns[0].AutoIncrementSeed = -1;
			Columns[0].AutoIncrementStep = -1;
		}
	}

	[Serializable]
	public class PACKAGEDataTable : EntityTable
	{
		/// <summary>
		/// PACKAGE_IDN is a string key and Identity is not called, so callers must set it on each
		/// new row.
		/// </summary>
		public PACKAGEDataTable() : base("PACKAGE", "PACKAGE_IDN", typeof(string), "TYPE", typeof(int), "NAME", typeof(string), "DESCRIPTION", typeof(string),
			"PACKAGE_FILES_HASH_IDN", typeof(string), "INSTALL", typeof(int), "COMMAND_LINE", typeof(string), "HEAL_OPTIONS", typeof(int), "BACKGROUND", typeof(int),
			"PRE_REQ_QUERY_IDN", typeof(int), "PACKAGE_GUID", typeof(string), "LegacyApmGuid", typeof(string), "ConsoleUser_Idn", typeof(string)) { }
	}

	[Serializable]
	public class PACKAGE_FILEDataTable : EntityTable
	{
		public PACKAGE_FILEDataTable() : base("PACKAGE_FILE", "PACKAGE_FILE_IDN", typeof(int), "PACKAGE_IDN", typeof(string)) { Identity(); }
	}

	[Serializable]
	public class PACKAGE_USERIPDataTable : EntityTable
	{
		public PACKAGE_USERIPDataTable() : base("PACKAGE_USERIP", "PACKAGE_USERIP_IDN", typeof(int), "PACKAGE_IDN", typeof(string), "PACKAGE_USER_IDN", typeof(string), "id", typeof(string),
			"USERIP", typeof(string), "SetStatus", typeof(int)) { Identity(); }
	}

	[Serializable]
	public class DMO_computerDataTable : EntityTable
	{
		public DMO_computerDataTable() : base("DMO_computer", "id", typeof(string), "computername", typeof(string), "computerip", typeof(string), "ostype", typeof(string),
			"comment", typeof(string), "VALastScanDate", typeof(string), "QueryStatus", typeof(int), "MacAddr", typeof(string)) { }
	}

	[Serializable]
	public class ConsoleUserDataTable : EntityTable
	{
		public ConsoleUserDataTable() : base("ConsoleUser", "ConsoleUser_Idn", typeof(string), "IPBound", typeof(string)) { }
	}

	[Serializable]
	public class SV_TASKDataTable : EntityTable
	{
		/// <summary>
		/// The key is an int with Identity. LAST_END is the only DateTime column in these tables.
		/// </summary>
		public SV_TASKDataTable() : base("SV_TASK", "SV_TASK_IDN", typeof(int), "PACKAGE_IDN", typeof(string), "ConsoleUser_Idn", typeof(string), "TASK_STATUS", typeof(int),
			"LAST_STATUS", typeof(int), "LAST_END", typeof(DateTime)) { Identity(); }
	}
}
