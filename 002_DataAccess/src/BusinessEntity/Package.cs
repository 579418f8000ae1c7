/*
 * Declares four DataSets that group the table types from Tables.cs under fixed table names.
 * Package holds a package with its files, user-IP targets, computers and console users, and
 * PlanTask holds tasks with packages and console users. SoftwareGen and AssetReport build plain
 * EntityTables inline. Each DataSet creates its own table instances, and no DataRelations or
 * constraints are added between the tables.
 */
using System;
using System.Data;

namespace BusinessEntity
{
	/// <summary>
	/// 推送包及其文件、IP范围、客户端电脑与控制台用户
	/// </summary>
	[Serializable]
	public class Package : DataSet
	{
		public Package()
		{
			DataSetName = "Package";
			Tables.Add(new PACKAGEDataTable());
			Tables.Add(new PACKAGE_FILEDataTable());
			Tables.Add(new PACKAGE_USERIPDataTable());
			Tables.Add(new DMO_computerDataTable());
			Tables.Add(new ConsoleUserDataTable());
		}

		public PACKAGEDataTable PACKAGE { get { return (PACKAGEDataTable)Tables["PACKAGE"]; } }

		public PACKAGE_FILEDataTable PACKAGE_FILE { get { return (PACKAGE_FILEDataTable)Tables["PACKAGE_FILE"]; } }

		public PACKAGE_USERIPDataTable PACKAGE_USERIP { get { return (PACKAGE_USERIPDataTable)Tables["PACKAGE_USERIP"]; } }

		public DMO_computerDataTable DMO_computer { get { return (DMO_computerDataTable)Tables["DMO_computer"]; } }

		public ConsoleUserDataTable ConsoleUser { get { return (ConsoleUserDataTable)Tables["ConsoleUser"]; } }
	}

	/// <summary>
	/// 计划任务:任务、推送包与控制台用户
	/// </summary>
	[Serializable]
	public class PlanTask : DataSet
	{
		public PlanTask()
		{
			DataSetName = "PlanTask";
			Tables.Add(new SV_TASKDataTable());
			// This is a separate PACKAGEDataTable instance, so rows here are not shared with a
			// Package DataSet.
			Tables.Add(new PACKAGEDataTable());
			Tables.Add(new ConsoleUserDataTable());
		}

		public SV_TASKDataTable SV_TASK { get { return (SV_TASKDataTable)Tables["SV_TASK"]; } }

		public PACKAGEDataTable PACKAGE { get { return (PACKAGEDataTable)Tables["PACKAGE"]; } }

		public ConsoleUserDataTable ConsoleUser { get { return (ConsoleUserDataTable)Tables["ConsoleUser"]; } }
	}

	/// <summary>
	/// 软件黑名单与白名单
	/// </summary>
	[Serializable]
	public class SoftwareGen : DataSet
	{
		public SoftwareGen()
		{
			DataSetName = "SoftwareGen";
			// EntityTable reads its arguments as name/type pairs, giving two string columns. The
			// white list below has the same schema under another table name.
			Tables.Add(new EntityTable("SoftwareGeneral", "SoftwareEXEName", typeof(string), "SoftwareName", typeof(string)));
			Tables.Add(new EntityTable("SoftwareGeneralWhite", "SoftwareEXEName", typeof(string), "SoftwareName", typeof(string)));
		}

		public DataTable SoftwareGeneral { get { return Tables["SoftwareGeneral"]; } }

		public DataTable SoftwareGeneralWhite { get { return Tables["SoftwareGeneralWhite"]; } }
	}

	/// <summary>
	/// 资产报表
	/// </summary>
	[Serializable]
	public class AssetReport : DataSet
	{
		public AssetReport()
		{
			DataSetName = "AssetReport";
			// The arguments give Report two string columns, Type and Name.
			Tables.Add(new EntityTable("Report", "Type", typeof(string), "Name", typeof(string)));
		}

		public DataTable Report { get { return Tables["Report"]; } }
	}
}
