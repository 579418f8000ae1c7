/*
 * Loads report rows of one type from SQL Server into an AssetReport dataset. The constructor
 * borrows a BaseOperator only to copy its connection string, then closes it at once. Each query
 * then opens its own connection through a SqlDataAdapter built on that string.
 */
using System;
using System.Data.SqlClient;
using BusinessEntity;

namespace DataAccess
{
    public class AssetReportDataAccess
    {
        #region 变量
        private String connectionstring;
        private BaseOperator bo = null;
        #endregion
        public AssetReportDataAccess()
        {
            bo = BaseOperator.GetDataAccessObjectInstance();
            connectionstring = bo.DBConnection.ConnectionString.ToString();
            bo.Close();
        }
        /// <summary>
        /// Builds an adapter whose insert, update and delete commands SqlCommandBuilder generates
        /// from the select; if generation fails, the exception is dropped and null is returned.
        /// </summary>
        private SqlDataAdapter GetDataAdapter(string selectSQL)
        {
            try
            {
                SqlDataAdapter adapter = null;
                    adapter = new SqlDataAdapter(selectSQL, connectionstring);
                    SqlCommandBuilder builder = new SqlCommandBuilder();
                    builder.DataAdapter = adapter;
                    adapter.InsertCommand = builder.GetInsertCommand();
                    adapter.DeleteCommand = builder.GetDeleteCommand();
                    adapter.UpdateCommand = builder.GetUpdateCommand();
                    return adapter;
            }
            catch (System.Exception)
            {
            }
            return null;
        }
		public AssetReport LoadAllRePortByType(string stype)
		{
			AssetReport resultData = new AssetReport();        
			// Every returned row has the requested Type, so the ordering is in effect by Name
			// alone.
			string sqlCommand = "SELECT * FROM Report WHERE Type = @stype ORDER BY Type, Name";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@stype", stype ?? "");
                    adapter.Fill(resultData, resultData.Report.TableName);
                }
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
			return resultData;
		}
	}
}
