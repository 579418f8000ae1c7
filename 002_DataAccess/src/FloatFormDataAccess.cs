/*
 * Reads and saves rows of the ClientChangeInfo table. The constructor takes a connection from the
 * BaseOperator factory only to copy its connection string. Each method then builds its own
 * SqlDataAdapter from that string, so the adapters open and close their own connections and the
 * string is the only state the methods share. Reads return new DataTables, and the update path
 * sends a caller's edited table back through commands generated by SqlCommandBuilder.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PublicResource;
using BusinessEntity;

namespace DataAccess
{
    /// <summary>
    /// 悬浮窗口使用
    /// </summary>
    public class FloatFormDataAccess
    {
        private string connectionstring;
        private BaseOperator bo = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public FloatFormDataAccess()
        {
            // The factory's SqlOperator opens its connection as it is built, so it is closed
            // straight away once the string is copied.
            bo = BaseOperator.GetDataAccessObjectInstance();
            connectionstring = bo.DBConnection.ConnectionString.ToString();
            bo.Close();
        }

        /// <summary>
        /// 获取动态的DataAdapter
        /// </summary>
        /// <param name="selectSQL"></param>
        /// <returns></returns>
        private SqlDataAdapter GetDataAdapter(string selectSQL)
        {
            SqlDataAdapter da;
            try
            {
                da = null;
                // The builder derives INSERT, DELETE and UPDATE from this SELECT's result schema.
                // UPDATE and DELETE need a primary key or unique column in it; if they cannot be
                // built, the catch returns null.
                da = new SqlDataAdapter(selectSQL, connectionstring);
                SqlCommandBuilder custCB = new SqlCommandBuilder();
                custCB.DataAdapter = da;

                da.InsertCommand = custCB.GetInsertCommand();
                da.DeleteCommand = custCB.GetDeleteCommand();
                da.UpdateCommand = custCB.GetUpdateCommand();

                return da;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 查询所有的客户机更改信息
        /// </summary>
        /// <returns></returns>
        public DataTable LoadAllClientChangeInfo()
        {
            DataTable dtClientChangeInfo = new DataTable();

            string strselect = "select * from ClientChangeInfo order by Updatetime";

            try
            {
                using (SqlDataAdapter daClientChangeInfo = new SqlDataAdapter(strselect, connectionstring))
                {
                    daClientChangeInfo.Fill(dtClientChangeInfo);
                }
            }
            catch (Exception de)
            {
                // Errors are rethrown as ArgumentNullException carrying the original exception's
                // full text, the same pattern the update method uses.
                throw new ArgumentNullException(de.ToString());
            }

            return dtClientChangeInfo;
        }

        /// <summary>
        ///  更加时间查询
        /// </summary>
        /// <returns></returns>
        public DataTable GetClientChangeInfoByDateTime(string sstart, string send,string userid)
        {
            DataTable dt = new DataTable("ClientChangeInfo");

            // A row is kept when Updatetime2 lies in the inclusive start–end range and its
            // computerip is bound to the given console user in ConsoleUserIPBound. Sorting uses
            // Updatetime, not Updatetime2.
            string strselect = "select * from ClientChangeInfo where Updatetime2 >= @start and Updatetime2 <=  @end and  computerip IN (SELECT IP FROM ConsoleUserIPBound where ConsoleUser_Idn = @userid) order by  Updatetime";

            try
            {
                using (SqlDataAdapter da = new SqlDataAdapter(strselect, connectionstring))
                {
                    // A null argument is sent as an empty string rather than as DBNull.
                    da.SelectCommand.Parameters.AddWithValue("@start", sstart ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@end", send ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@userid", userid ?? string.Empty);
                    da.Fill(dt);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 更新客户机更改信息数据
        /// </summary>
        /// <param name="dtData"></param>
        public DataTable Update_ClientChangeInfo(DataTable dtData)
        {
            try
            {
                SqlDataAdapter da = GetDataAdapter("SELECT * FROM ClientChangeInfo");

                // Update acts on each row by its RowState: added rows become INSERTs, modified
                // rows UPDATEs and deleted rows DELETEs, and unchanged rows are skipped. If
                // GetDataAdapter returned null, this call throws inside the try and ends in the
                // rethrow below.
                da.Update(dtData);

                dtData.AcceptChanges();
               
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
            return dtData;
        }
    }
}
