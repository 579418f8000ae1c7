/*
 * Shared static helpers that work out the database type and run one-off SQL through a short-lived
 * BaseOperator. Each query helper gets an operator, runs one statement and closes the operator in
 * a finally block. On any failure it shows a modal stop message box instead of throwing, then
 * returns null, nothing or an empty table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BusinessEntity;
using PublicResource;

namespace DataAccess
{
	public enum DBTypeEnum
	{
		MySql = 1, 
		SqlServer = 2, 
		Oracle = 3
	} ;

	public class DBCommon
	{
		public DBCommon()
		{
		}
		/// <summary>
		/// 获取数据库类型
		/// </summary>
		/// <returns> DBType对象</returns>
		public static DBTypeEnum  GetDBType(String dbName)
		{ 
			if(dbName == null)
			{
				throw new Exception("DB error!");		
			}
			// Matching ignores case and surrounding spaces: " sqlServer " becomes "SQLSERVER" and
			// yields SqlServer, while any other name throws just as null does.
			String sDbtype = dbName.ToUpper().Trim();
			if(sDbtype.Equals("MYSQL"))
			{
				return DBTypeEnum.MySql;
			}
			else if(sDbtype.Equals("SQLSERVER"))
			{
				return DBTypeEnum.SqlServer;
			}
			else if(sDbtype.Equals("ORACLE"))
			{
				return DBTypeEnum.Oracle;
			}
			else
			{
				throw new Exception("DB error!");				
			}
		}

		public static string GetDBConnectionString()
		{
			DataConfiguration dc = new DataConfiguration();
			return dc.dbConnectionString;
		}
		/// <summary>
		/// Always reports SqlServer, because the name passed on is fixed.
		/// </summary>
		public static DBTypeEnum  GetDBType()
		{ 	
			return DBCommon.GetDBType("SQLSERVER");	
		}
		public static object ExecuteScalar(string selStr)
		{
			BaseOperator bo = null;
			try
			{
				bo = BaseOperator.GetDataAccessObjectInstance();
				return bo.ExecuteScalar(selStr);				
			}
			catch
			{
				// Any error ends here, including a failure to obtain the operator, so callers
				// receive null rather than an exception.
				MessageBox.Show(ResourceLib.GetString("DBCommon.ExecuteScalar.msg1", typeof(DataAccessFrm)), ResourceLib.GetString("DBCommon.ExecuteScalar.msg2", typeof(DataAccessFrm)), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return null;
			}
			finally
			{
				// bo is still null when GetDataAccessObjectInstance itself threw, and then there
				// is nothing to close.
				if (bo != null)
				{
					bo.Close();   
				}
			}		
		}
		public static void ExecuteNonQuery(string sqlStr)
		{	
			BaseOperator bo = null;
			try
			{	
				bo = BaseOperator.GetDataAccessObjectInstance();
				bo.ExecuteNonQuery(sqlStr);
			}
			catch
			{
				// The error is shown to the user and then swallowed, so the caller is not told
				// that the statement did not run.
				MessageBox.Show(ResourceLib.GetString("DBCommon.ExecuteScalar.dberror", typeof(DataAccessFrm)), ResourceLib.GetString("DBCommon.ExecuteScalar.dberrortile", typeof(DataAccessFrm)), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				
			}
			finally
			{
				if (bo != null)
				{
					bo.Close();   
				}
			}
		}
		/// <summary>
		/// 从数据库里取得数据表
		/// 当出错时，返回一个空的 DataTable
		/// </summary>
		/// <param name="selStr">SQL语句</param>
		/// <returns></returns>
		public static DataTable GetTable(string selStr)
		{
			BaseOperator bo = null;
			try
			{
				bo = BaseOperator.GetDataAccessObjectInstance();
				DataTable st = bo.GetDataTable(selStr);
				return st;
			}
			catch
			{
				MessageBox.Show(ResourceLib.GetString("DBCommon.ExecuteScalar.dberror", typeof(DataAccessFrm)), ResourceLib.GetString("DBCommon.ExecuteScalar.dberrortile", typeof(DataAccessFrm)), MessageBoxButtons.OK, MessageBoxIcon.Stop);     
				return new DataTable();
			}
			finally
			{
				if (bo != null)
				{	
					bo.Close();  
				}		
			}
		}
	}

}
