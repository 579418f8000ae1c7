/*
 * Loads and saves the SoftwareGeneral and SoftwareGeneralWhite tables of the typed SoftwareGen
 * data set. Each load method fills a new SoftwareGen, sorted by SoftwareEXEName. Each update
 * method sends a caller's edited set back for one table, using commands generated by
 * SqlCommandBuilder, and then accepts the changes. The only shared state is the connection string
 * copied from a BaseOperator that is opened and then closed in the constructor.
 */
using System;
using System.Data.SqlClient;
using PublicResource;
using BusinessEntity;

namespace DataAccess
{
    public class SoftwareGenDataAccess
    {
        private string connectionstring;
        private BaseOperator bo = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SoftwareGenDataAccess()
        {
            // The factory's SqlOperator opens its connection as it is built, so it is closed right
            // after the string is read.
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
                // The builder derives the write commands from this SELECT's schema. UPDATE and
                // DELETE need a primary key or unique column in the result.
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
                // A null return makes the caller's Update throw inside its try, which then
                // rethrows it.
                return null;
            }
        }

        /// <summary>
        ///查询所有的软件信息
        /// </summary>
        /// <returns></returns>
        public SoftwareGen LoadAllSoftwareGeneral()
        {
            SoftwareGen SoftwareData = new SoftwareGen();

            string strselect = "select * from SoftwareGeneral order by SoftwareEXEName";

            try
            {
                using (SqlDataAdapter daComputer = new SqlDataAdapter(strselect, connectionstring))
                {
                    // Rows go into the typed SoftwareGeneral table by its name, so columns match
                    // its schema.
                    daComputer.Fill(SoftwareData, SoftwareData.SoftwareGeneral.TableName);
                }
            }
            catch (Exception de)
            {
                // Errors are rethrown as ArgumentNullException carrying the original exception's
                // text.
                throw new ArgumentNullException(de.ToString());
            }

            return SoftwareData;
        }

        /// <summary>
        /// 更新DataSet
        /// </summary>
        /// <param name="softwareData"></param>
        public SoftwareGen Update_SoftwareGeneral(SoftwareGen softwareData)
        {
            try
            {
                SqlDataAdapter da = GetDataAdapter("SELECT * FROM SoftwareGeneral");
                // Only the SoftwareGeneral table is written. Rows are inserted, updated or deleted
                // according to their RowState.
                da.Update(softwareData, softwareData.SoftwareGeneral.TableName);
                // AcceptChanges covers every table in the set, so pending edits to
                // SoftwareGeneralWhite are cleared here without being saved.
                softwareData.AcceptChanges();
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
            return softwareData;
        }

        /// <summary>
        ///查询所有的白名单软件信息
        /// </summary>
        /// <returns></returns>
        public SoftwareGen LoadAllSoftwareGeneralWhite()
        {
            SoftwareGen SoftwareData = new SoftwareGen();

            string strselect = "select * from SoftwareGeneralWhite order by SoftwareEXEName";

            try
            {
                using (SqlDataAdapter daSoftwareGeneralWhite = new SqlDataAdapter(strselect, connectionstring))
                {
                    // Fills only the SoftwareGeneralWhite table of the new set.
                    daSoftwareGeneralWhite.Fill(SoftwareData, SoftwareData.SoftwareGeneralWhite.TableName);
                }
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }

            return SoftwareData;
        }

        /// <summary>
        /// 更新DataSet
        /// </summary>
        /// <param name="softwareData"></param>
        public SoftwareGen Update_SoftwareGeneralWhite(SoftwareGen softwareData)
        {
            try
            {
                SqlDataAdapter da = GetDataAdapter("SELECT * FROM SoftwareGeneralWhite");
                da.Update(softwareData, softwareData.SoftwareGeneralWhite.TableName);
                // As in the other update method, all tables of the set are marked unchanged, not
                // just the one that was written.
                softwareData.AcceptChanges();
            }
            catch (Exception de)
            {
                throw new ArgumentNullException(de.ToString());
            }
            return softwareData;
        }
    }
}
