/*
 * Reads and writes package data, its file and user-IP child tables, console users and client
 * computers through a Package typed dataset. As in the report loader, the constructor only copies
 * the connection string from a BaseOperator and closes it. Each load method fills one named table
 * of a fresh Package with its own SqlDataAdapter, which opens and closes the connection during
 * Fill. The update methods push a Package edited by the caller back through adapters whose
 * commands SqlCommandBuilder generates. Every database failure is rethrown as
 * ArgumentNullException, with the original exception text as its message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BusinessEntity;

namespace DataAccess
{
    public class PackageDataAccess
    {
        #region 变量
        private String connectionstring;
        //BaseOperator对象
        private BaseOperator bo = null;
        #endregion
        public PackageDataAccess()
        {         
            bo = BaseOperator.GetDataAccessObjectInstance();
            connectionstring = bo.DBConnection.ConnectionString.ToString();
            bo.Close();
        }
        /// <summary>
        /// Returns null instead of throwing when command generation fails, for example when the
        /// select exposes no key column. UpdatePackage and UpdatePackage_PACKAGE then fail on the
        /// null adapter and report that through their own catch.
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
        public Package LoadAllPACKAGE(string type)
        {
            Package resultData = new Package();
            // Every PACKAGE row is read, sorted by ConsoleUser_Idn so that each user's packages
            // sit together.
            string sqlCommand = "select * from PACKAGE order by ConsoleUser_Idn";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.Fill(resultData, resultData.PACKAGE.TableName);
                }
                return resultData;
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }
        public Package LoadAllPACKAGEByType(string type,string suserid)
        {
            Package resultData = new Package();      
            // int.Parse runs outside the try, so a null or non-numeric type throws
            // ArgumentNullException or FormatException directly, not in the wrapped form.
            int itype = int.Parse(type);
            string checkType = type;
            // Type 1 raises the ceiling to 2: "1" returns types up to 2 and "3" returns types up
            // to 3. Any other value is its own upper bound.
            if (itype == 1)
            {
                checkType = "2";
            }
            // The bound is written into the SQL text, while the user id is bound as @suserid; a
            // null user id is sent as an empty string.
            string sqlCommand = "select * from PACKAGE where ConsoleUser_Idn=@suserid And  type <= " + checkType + "";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@suserid", suserid ?? "");
                    int count = adapter.Fill(resultData, resultData.PACKAGE.TableName);
                }
                return resultData;

            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }
        //安装包传输管理
        public Package LoadAllPACKAGEByTypeFTP(string type, string suserid)
        {
            Package resultData = new Package();
            // Unlike LoadAllPACKAGEByType, the type must match exactly and is passed as a
            // parameter, so no numeric parsing happens here.
            string sqlCommand = "select * from PACKAGE where ConsoleUser_Idn=@suserid And  type = @type";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@suserid", suserid ?? "");
                    adapter.SelectCommand.Parameters.AddWithValue("@type", type ?? "");
                    adapter.Fill(resultData, resultData.PACKAGE.TableName);
                }
                return resultData;

            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }
        public Package LoadPACKAGEDataByID(string strid)
        {
            Package resultData = new Package();
            // Fills only the PACKAGE table and leaves the child tables empty; the ByPID loaders
            // fetch the files and user IPs.
            string sqlCommand = "select * from PACKAGE where PACKAGE_IDN = @strid";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@strid", strid ?? "");
                    adapter.Fill(resultData, resultData.PACKAGE.TableName);
                }
                return resultData;
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }
        public Package LoadPACKAGE_FILEDataByPID(string strid)
        {
            Package resultData = new Package();
            // Only PACKAGE_FILE is filled in the returned dataset, so callers combining it with
            // package rows must merge or load those separately.
            string sqlCommand = "select * from PACKAGE_FILE where PACKAGE_IDN = @strid";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@strid", strid ?? "");
                    adapter.Fill(resultData, resultData.PACKAGE_FILE.TableName);
                }
                return resultData;
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }
        public Package LoadPACKAGE_USERIPDataByPID(string strid)
        {
            Package resultData = new Package();
            string sqlCommand = "select * from PACKAGE_USERIP where PACKAGE_IDN = @strid";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@strid", strid ?? "");
                    // Fills only PACKAGE_USERIP, the user-to-IP range rows for that package.
                    adapter.Fill(resultData, resultData.PACKAGE_USERIP.TableName);
                }
                return resultData;
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }
        //取出所有的客户端Computer
        public Package LoadAllDMO_computer(string suserid)
        { 
            Package resultData = new Package();
            // Keeps only computers whose computerip appears among the IPs bound to this console
            // user in ConsoleUserIPBound, and selects just the listed columns into DMO_computer.
            string sqlCommand = "SELECT id,computername,computerip,ostype,comment,VALastScanDate,QueryStatus,MacAddr FROM DMO_computer " +
            "WHERE DMO_computer.computerip IN (SELECT IP FROM ConsoleUserIPBound where ConsoleUser_Idn = @suserid) ORDER BY computerip";

            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@suserid", suserid ?? "");
                    adapter.Fill(resultData, resultData.DMO_computer.TableName);
                }
                return resultData;
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }

        }
        //取出当前组所有的客户端Computer   
        public Package LoadCustomGroupDMO_computer(string strCustomGroupID)
        {
            Package resultData = new Package();
            // strCustomGroupID is inserted as the whole WHERE condition, not as a value, so
            // callers must pass a complete predicate, which may refer to the aliases a and B1.
            // Because the join is a left outer join, computers with no CustomGroupComputer row
            // remain unless that predicate filters on B1 columns.
            string sqlCommand = "SELECT a.id,a.computername,a.computerip,a.ostype,a.comment,a.VALastScanDate,a.QueryStatus,a.MacAddr FROM DMO_computer a "+
			"LEFT OUTER JOIN CustomGroupComputer B1 on a.Id = B1.Member_Idn "+
			"where "+ strCustomGroupID +" ORDER BY a.computerip";


            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.Fill(resultData, resultData.DMO_computer.TableName);
                }
                return resultData;
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }

        //更新推送包所有的内容以及关联表
        public Package UpdatePackage(Package packgaeData)
        {
            try
            {
                //Package类型
                SqlDataAdapter adapterPackage = GetDataAdapter("select * from  PACKAGE");
                // Each adapter sends only those rows of its matching DataTable whose RowState is
                // Added, Modified or Deleted.
                adapterPackage.Update(packgaeData, packgaeData.PACKAGE.TableName);
                //文件列表
                SqlDataAdapter adapterPACKAGE_FILE = GetDataAdapter("select * from  PACKAGE_FILE");
                adapterPACKAGE_FILE.Update(packgaeData, packgaeData.PACKAGE_FILE.TableName);
                //用户对IP地址组范围表
                SqlDataAdapter adapterPACKAGE_USERIP = GetDataAdapter("select * from  PACKAGE_USERIP");
                adapterPACKAGE_USERIP.Update(packgaeData, packgaeData.PACKAGE_USERIP.TableName);
                // Marks all rows unchanged only after all three tables succeed, so the returned
                // dataset has no pending edits; on failure this step is skipped.
                packgaeData.AcceptChanges();
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
            return packgaeData;           
        }

        //只更细推送包型 PACKAGE等级
        public Package UpdatePackage_PACKAGE(Package packgaeData)
        {
            try
            {
                // Writes only the PACKAGE table. Edits pending in PACKAGE_FILE or PACKAGE_USERIP
                // are not sent, yet the AcceptChanges below clears their pending state as well.
                SqlDataAdapter adapter = GetDataAdapter("select * from  PACKAGE");
                adapter.Update(packgaeData, packgaeData.PACKAGE.TableName);
                packgaeData.AcceptChanges();
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
            return packgaeData;
        }
        public int LoadSV_TASKByPID(string strid)
        {
            DataTable resultData = new DataTable();
            string sqlCommand = "select * from SV_TASK where PACKAGE_IDN = @strid";
            int icountid = 0;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring);
                try
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@strid", strid ?? "");
                    adapter.Fill(resultData);
                }
                finally { if (adapter != null) adapter.Dispose(); }
                // Returns the number of SV_TASK rows for the package, after loading all of them
                // just to count them. Three matching tasks give 3, and none gives 0 through the
                // final return.
                if (resultData.Rows.Count > 0)
                {
                    icountid = resultData.Rows.Count;
                    return icountid;
                }
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
            return icountid;
        } 
        public Package LoadAllConsoleUserData()
        {
            Package resultData = new Package();
            // Reads every console user into the ConsoleUser table, with no filter.
            string sqlCommand = "select * from ConsoleUser";
            try
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand, connectionstring))
                {
                    adapter.Fill(resultData, resultData.ConsoleUser.TableName);
                }
                return resultData;
            }
            catch (Exception sqlexp)
            {
                throw new ArgumentNullException(sqlexp.ToString());
            }
        }
    }
}
