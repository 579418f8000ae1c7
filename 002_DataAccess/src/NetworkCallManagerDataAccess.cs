/*
 * Saves edited ComputerIPMAC tables and reads the DMO_computer address list. The class keeps only
 * the connection string taken from a briefly opened BaseOperator, and each call creates its own
 * SqlDataAdapter. The update paths get INSERT, UPDATE and DELETE commands from SqlCommandBuilder,
 * working from whichever SELECT is passed in.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PublicResource;
using BusinessEntity;

namespace DataAccess
{
    public class NetworkCallManagerDataAccess
    {
        private string connectionstring;
        private BaseOperator bo = null;

        public NetworkCallManagerDataAccess()
        {
            // The factory's operator opens its connection, so it is closed as soon as the string
            // is copied.
            bo = BaseOperator.GetDataAccessObjectInstance();
            connectionstring = bo.DBConnection.ConnectionString.ToString();
            bo.Close();
        }

        /// <summary>
        /// 获取动态的DataAdapter
        /// </summary>
        /// <param name="selectSQL"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private SqlDataAdapter GetDataAdapter(string selectSQL, params SqlParameter[] parameters)
        {
            SqlDataAdapter da;
            try
            {
                da = null;
                da = new SqlDataAdapter(selectSQL, connectionstring);
                // Parameters go on the SelectCommand before the builder is attached, so the SELECT
                // it reads the schema from is complete.
                da.SelectCommand.Parameters.AddRange(parameters);
                // If the generated commands cannot be built, for example when the SELECT has no
                // key column, the catch returns null and the caller's Update then fails inside its
                // own try.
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
        /// 更新DataSet
        /// </summary>
        /// <param name="dtComputerIPMAC"></param>
        /// <param name="sid"></param>
        public void UpdateComputerIPMAC(DataTable dtComputerIPMAC, string sid)
        {
            try
            {
                // The column list limits the generated INSERT and UPDATE to these nine columns.
                // The dlid filter only shapes the SELECT: Update still writes every changed row of
                // the table that is passed in, whatever its dlid. A null sid is sent as an empty
                // string.
                SqlDataAdapter da = GetDataAdapter("select autoid,dlid,computerid,computername,computerip,MacAddr,datatype,client,timezone from  ComputerIPMAC Where dlid = @dlid", new SqlParameter("@dlid", sid ?? string.Empty));
                da.Update(dtComputerIPMAC);
                
                dtComputerIPMAC.AcceptChanges();
            }
            catch (Exception de)
            {
                // Failures are rethrown as ArgumentNullException holding the original exception's
                // text.
                throw new ArgumentNullException(de.ToString());
            }
        }

        /// <summary>
        /// 更新DataSet 
        /// </summary>
        /// <param name="dtComputerIPMAC"></param>
        public void UpdateComputerIPMAC(DataTable dtComputerIPMAC)
        {
            try
            {
                // With no column list, the generated commands cover every column of ComputerIPMAC.
                SqlDataAdapter da = GetDataAdapter("select * from  ComputerIPMAC");
                da.Update(dtComputerIPMAC);

                dtComputerIPMAC.AcceptChanges();
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
        }


        /// <summary>
        /// 查询所有的DMO设备机器；
        /// </summary>
        /// <returns></returns>
        public DataTable LoadAllDMO_computer()
        {
            DataTable dtDMO_computer = new DataTable();

            // Only the IP and MAC columns are read, sorted by IP.
            string strselect = "select computerip,MacAddr from DMO_computer order by computerip"; 

            try
            {
                using (SqlDataAdapter daDMO_computer = new SqlDataAdapter(strselect, connectionstring))
                {
                    daDMO_computer.Fill(dtDMO_computer);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }

            return dtDMO_computer;
        }
    }
}
