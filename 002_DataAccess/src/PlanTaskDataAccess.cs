/*
 * Reads and writes the SV_TASK, PACKAGE and ConsoleUser tables through the typed PlanTask data
 * set. Each Load method fills a new PlanTask, and that call fills only the one table it names.
 * UpdateSV_TASK writes changes back with commands generated by SqlCommandBuilder,
 * DeleteListingData calls a stored procedure on a connection of its own, and GetDataBySql runs
 * whatever SQL text it is given. As in the sibling data-access classes, the only shared state is
 * the connection string copied from a briefly opened BaseOperator.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PublicResource;
using BusinessEntity;

namespace DataAccess
{
    /// <summary>
    /// 操作SV_TASK表的DA类
    /// </summary>
    public class PlanTaskDataAccess
    {
        private string connectionstring;
        private BaseOperator bo = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public PlanTaskDataAccess()
        {
            // The factory's operator opens its connection, so it is closed once its connection
            // string has been copied.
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
                // The builder takes its INSERT, DELETE and UPDATE commands from this SELECT's
                // schema. UPDATE and DELETE need a key column in the result.
                da = new SqlDataAdapter(selectSQL, connectionstring);
                SqlCommandBuilder custCB = new SqlCommandBuilder();
                custCB.DataAdapter = da;

                da.InsertCommand = custCB.GetInsertCommand();
                da.DeleteCommand = custCB.GetDeleteCommand();
                da.UpdateCommand = custCB.GetUpdateCommand();

                return da;
            }
            catch(Exception)
            {
                // Any failure here yields null. The caller's Update then throws in its own try and
                // is rethrown there.
                return null;
            }
        }

        /// <summary>
        ///查询SV_TASK的所有信息
        /// </summary>
        /// <returns></returns>
        public PlanTask LoadAllSV_TASK()
        {
            PlanTask planTaskData = new PlanTask();

            string strselect = "select * from SV_TASK";
					
            try
            {
                using (SqlDataAdapter daplanTask = new SqlDataAdapter(strselect, connectionstring))
                {
                    // Passing the typed table's name makes Fill load rows into that existing
                    // table, so columns map by name onto its schema.
                    daplanTask.Fill(planTaskData, planTaskData.SV_TASK.TableName);
                }
            }
            catch (Exception de)
            {
                 // Every read rethrows errors as ArgumentNullException holding the original
                 // exception's text.
                 throw new ArgumentNullException(de.ToString());
            }

            return planTaskData;
        }

        /// <summary>
        ///根据ID 查询SV_TASK的信息
        /// </summary>
        /// <returns></returns>
        public PlanTask LoadAllSV_TASKByid(string strid)
        {
            PlanTask planTaskData = new PlanTask();

			string strselect = "select * from SV_TASK where SV_TASK_IDN = @id";

            try
            {
                using (SqlDataAdapter daplanTask = new SqlDataAdapter(strselect, connectionstring))
                {
                    // A null id is sent as an empty string, not as DBNull.
                    daplanTask.SelectCommand.Parameters.AddWithValue("@id", strid ?? string.Empty);
                    daplanTask.Fill(planTaskData, planTaskData.SV_TASK.TableName);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }

            return planTaskData;
        }

        /// <summary>
        ///根据用户ID 查询SV_TASK的信息
        /// </summary>
        /// <returns></returns>
        public PlanTask LoadAllSV_TASKByuserid(string userid)
        {
            PlanTask planTaskData = new PlanTask();

			string strselect = "select * from SV_TASK where ConsoleUser_Idn = @userid";

            try
            {
                using (SqlDataAdapter daplanTask = new SqlDataAdapter(strselect, connectionstring))
                {
                    // Selects the tasks whose ConsoleUser_Idn equals the given user, with null
                    // again sent as an empty string.
                    daplanTask.SelectCommand.Parameters.AddWithValue("@userid", userid ?? string.Empty);
                    daplanTask.Fill(planTaskData, planTaskData.SV_TASK.TableName);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }

            return planTaskData;
        }


        /// <summary>
        /// 查询所有包信息
        /// </summary>
        /// <returns></returns>
        public PlanTask LoadAllPACKAGEData()
        {
            PlanTask planTaskData = new PlanTask();

            string strselect = "select * from PACKAGE ";

            try
            {
                using (SqlDataAdapter daplanTask = new SqlDataAdapter(strselect, connectionstring))
                {
                    // Fills only the PACKAGE table of the new set, with every package row.
                    daplanTask.Fill(planTaskData, planTaskData.PACKAGE.TableName);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }

            return planTaskData;

        }

        /// <summary>
        /// 根据类型ID，查询包信息
        /// </summary>
        /// <returns></returns>
        public PlanTask LoadAllPACKAGEByType(string type)
        {
            PlanTask planTaskData = new PlanTask();

            string strselect = "select * from PACKAGE where TYPE = @type";

            try
            {
                using (SqlDataAdapter daplanTask = new SqlDataAdapter(strselect, connectionstring))
                {
                    // Filters packages on the TYPE column; a null type becomes an empty string.
                    daplanTask.SelectCommand.Parameters.AddWithValue("@type", type ?? string.Empty);
                    daplanTask.Fill(planTaskData, planTaskData.PACKAGE.TableName);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
            return planTaskData;
        }

        /// <summary>
        ///根据ID 查询PACKAGE表的信息
        /// </summary>
        /// <returns></returns>
        public PlanTask LoadPACKAGEDataByID(string strid)
        {
            PlanTask planTaskData = new PlanTask();

            string strselect = "select * from PACKAGE where PACKAGE_IDN = @id";

            try
            {
                using (SqlDataAdapter daplanTask = new SqlDataAdapter(strselect, connectionstring))
                {
                    daplanTask.SelectCommand.Parameters.AddWithValue("@id", strid ?? string.Empty);
                    // Looks up packages by PACKAGE_IDN, using the same null-to-empty rule.
                    daplanTask.Fill(planTaskData, planTaskData.PACKAGE.TableName);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }

            return planTaskData;
        }

        /// <summary>
        /// 查询所有用户登录信息
        /// </summary>
        /// <returns></returns>
        public PlanTask LoadAllConsoleUserData()
        {
            PlanTask planTaskData = new PlanTask();

            string strselect = "select * from ConsoleUser";

            try
            {
                using (SqlDataAdapter daplanTask = new SqlDataAdapter(strselect, connectionstring))
                {
                    // Loads the whole ConsoleUser table with no filter.
                    daplanTask.Fill(planTaskData, planTaskData.ConsoleUser.TableName);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
            return planTaskData;

        }

        /// <summary>
        /// 更新SV_TASK表
        /// </summary>
        /// <param name="plantaskData"></param>
        public PlanTask UpdateSV_TASK(PlanTask plantaskData)
        {
            try
            {
                SqlDataAdapter da = GetDataAdapter("select * from  SV_TASK");
                // Only the SV_TASK table of the set is written; changes in its other tables are
                // not sent.
                da.Update(plantaskData, plantaskData.SV_TASK.TableName);

                // AcceptChanges on the whole set marks rows as unchanged in every table, including
                // tables Update did not write, so their pending edits are cleared.
                plantaskData.AcceptChanges();
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
            return plantaskData;
        }

        /// <summary>
        /// 删除电脑列表的数据 
        /// </summary>
        /// <param name="str_ID"></param>
        public bool DeleteListingData(string str_ID)
        {
            SqlCommand sqlSelCmd = null;
            // Uses its own SqlConnection rather than an adapter, so the procedure runs on a
            // connection opened and closed here.
            SqlConnection MyConnection = new SqlConnection(connectionstring);

            try
            {
                MyConnection.Open();
                // Runs proc_deleteDMDQD with the id as a VarChar @scomputerid parameter.
                sqlSelCmd = new SqlCommand("proc_deleteDMDQD", MyConnection);
                sqlSelCmd.CommandType = CommandType.StoredProcedure;
                SqlParameter paramID = sqlSelCmd.Parameters.Add("@scomputerid", SqlDbType.VarChar);
                paramID.Value = str_ID;
                sqlSelCmd.ExecuteNonQuery();
                MyConnection.Close();

                return true;
            }
            catch
            {
                // Any failure, including a failed Open, closes the connection and returns false
                // instead of throwing.
                MyConnection.Close();
                return false;
            }
        }

		/// <summary>
		/// Runs the given SQL text as it is. Unlike the other reads, an error returns a new empty
		/// DataTable rather than an exception.
		/// </summary>
		public DataTable  GetDataBySql(string strselect)
		{
			DataTable m_databind=new DataTable();
			try
			{
				using (SqlDataAdapter MyAdapter=new SqlDataAdapter(strselect,connectionstring))
				{
					MyAdapter.Fill(m_databind);
				}
		
			}
			catch
			{
				return new DataTable();
			}
			return m_databind;
		}
    }
}
