/*
 * Maps one row of the four-column METAOBJRELATIONS table onto an object whose properties read and
 * write the inherited DataRow Row. The constructor builds a detached row in which every column is
 * null. A caller assigns Connection and then either sets METAOBJRELATIONS_IDN and calls LoadData,
 * or fills the properties and calls Save with an update flag. Delete removes records by ID through
 * generated @ID0, @ID1 and further parameters.
 */
using System;
using System.Text;
using System.Data;

using Depth.Web.Component;
using Web.DataObjects;
using DataAccess;
using PublicResource;

namespace Web.DataObjects
{
    public class METAOBJRELATIONS : DataComponent
    {
        /// <summary>
        /// 获取连接
        /// </summary>
        public BaseOperator Connection
        {
            // Throws a localized Exception until an operator is assigned, so Connection must be
            // set before any database method is called.
            get
            {
                if (oConn == null)
                    throw new Exception(ResourceLib.GetString("METAOBJRELATIONS.NoConnect", typeof(SvBasicFrm)));
                return oConn;
            }

            set { oConn = value; }
        }
        private BaseOperator oConn = null;

        public METAOBJRELATIONS()
        {
            // The column names and types follow the select list in LoadData, so new and loaded
            // objects expose the same four columns.
            DataTable NRow = new DataTable();
            DataColumn CrID = NRow.Columns.Add(); CrID.Caption = "METAOBJRELATIONS_IDN"; CrID.ColumnName = "METAOBJRELATIONS_IDN"; CrID.DataType = typeof(int);
            DataColumn CrPARENTREL_IDN = NRow.Columns.Add(); CrPARENTREL_IDN.Caption = "PARENTREL_IDN"; CrPARENTREL_IDN.ColumnName = "PARENTREL_IDN"; CrPARENTREL_IDN.DataType = typeof(int);
            DataColumn CrMETAOBJECTS_IDN = NRow.Columns.Add(); CrMETAOBJECTS_IDN.Caption = "METAOBJECTS_IDN"; CrMETAOBJECTS_IDN.ColumnName = "METAOBJECTS_IDN"; CrMETAOBJECTS_IDN.DataType = typeof(int);
            DataColumn CrBITMAP = NRow.Columns.Add(); CrBITMAP.Caption = "BITMAP"; CrBITMAP.ColumnName = "BITMAP"; CrBITMAP.DataType = typeof(string);

            // Every column of the new row is DBNull, so until a setter runs the ID reads -1, the
            // two other int properties read 0 and BITMAP reads "".
            Row = NRow.NewRow();
        }

        //字段
        [System.ComponentModel.Browsable(false)]
        public int METAOBJRELATIONS_IDN { get { if (Row.IsNull("METAOBJRELATIONS_IDN")) return -1; else return (int)Row["METAOBJRELATIONS_IDN"]; } set { Row["METAOBJRELATIONS_IDN"] = value; } }
        /// <summary>
        /// A DBNull cell reads as 0 or "", so a stored 0 cannot be told from an unset value through
        /// these getters; only the ID uses -1.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int PARENTREL_IDN { get { if (Row.IsNull("PARENTREL_IDN")) return 0; else return (int)Row["PARENTREL_IDN"]; } set { Row["PARENTREL_IDN"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int METAOBJECTS_IDN { get { if (Row.IsNull("METAOBJECTS_IDN")) return 0; else return (int)Row["METAOBJECTS_IDN"]; } set { Row["METAOBJECTS_IDN"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public string BITMAP { get { if (Row.IsNull("BITMAP")) return ""; else return (string)Row["BITMAP"]; } set { Row["BITMAP"] = value; } }

        // 加载数据
        public void LoadData()
        {
            // 执行SQL
            string selfSQL = @" select [METAOBJRELATIONS_IDN],[PARENTREL_IDN],[METAOBJECTS_IDN],[BITMAP] from METAOBJRELATIONS where [METAOBJRELATIONS_IDN]=@METAOBJRELATIONS_IDN  ";
            string paramstr = "@METAOBJRELATIONS_IDN,int";

            // Looks the record up by the current ID property, which is -1 if it was never set.
            DataTable dt = Connection.GetDataTable(selfSQL, paramstr, METAOBJRELATIONS_IDN);

            // 判断是否取得正确的数据
            DataRowCollection vQue = dt.Rows;
            // A missing record raises a localized Exception and leaves Row unchanged. Otherwise
            // the first returned row replaces Row.
            if (vQue.Count == 0)
            {
                throw new Exception(ResourceLib.GetString("METAOBJRELATIONS.NoObject", typeof(SvBasicFrm)));
            }

            // 把数据放在本对象的表中 
            Row = vQue[0];
        }

        // 保存
        public void Save(bool upDate)
        {
            // 添加
            string newSql = @" insert METAOBJRELATIONS([PARENTREL_IDN],[METAOBJECTS_IDN],[BITMAP])values(@PARENTREL_IDN,@METAOBJECTS_IDN,@BITMAP)";
            // The insert leaves out METAOBJRELATIONS_IDN, and Save does not update Row afterwards,
            // so the ID property keeps its earlier value.
            string newParamStr = @"@PARENTREL_IDN,int;@METAOBJECTS_IDN,int;@BITMAP,varchar";

            // 修改
            string updateSql = @"update METAOBJRELATIONS set [PARENTREL_IDN]=@PARENTREL_IDN ,[METAOBJECTS_IDN]=@METAOBJECTS_IDN ,[BITMAP]=@BITMAP  where METAOBJRELATIONS_IDN=@METAOBJRELATIONS_IDN";
            // The ID comes last, for the WHERE clause; the values below must match this order,
            // because pairing is by position only.
            string updateParamStr = @"@PARENTREL_IDN,int;@METAOBJECTS_IDN,int;@BITMAP,varchar;@METAOBJRELATIONS_IDN,int";

            // 根据情况执行SQL
            Connection.BeginTransaction();
            try
            {
                if (upDate)
                {
                    // The raw cells are passed, so unset columns go to the database as DBNull, not
                    // as the getters' defaults.
                    Connection.ExecuteNonQuery(updateSql, updateParamStr, Row["PARENTREL_IDN"],Row["METAOBJECTS_IDN"],Row["BITMAP"],Row["METAOBJRELATIONS_IDN"]);
                }
                else
                {
                    Connection.ExecuteNonQuery(newSql, newParamStr, Row["PARENTREL_IDN"],Row["METAOBJECTS_IDN"],Row["BITMAP"]);
                }

                // 提交
                Connection.Commit();
            }
            catch (Exception error)
            {
                // Rolls back on the same connection, then rethrows, so a failed insert or update
                // still reaches the caller.
                Connection.Roback();
                throw error;
            }
        }

        // 删除
        public void Delete(string[] SelectID, bool isString)
        {
            // 准备
            string deleteSql = "";
            string listID = "";
            string[] paramNames = new string[SelectID.Length];
            string[] paramTypes = new string[SelectID.Length];
            object[] paramValues = new object[SelectID.Length];

            // Example: {"12"} with isString false yields the name @ID0, the declaration "@ID0,int"
            // and the value 12. int.Parse throws on a non-numeric entry before any SQL is sent.
            for (int index = 0; index < SelectID.Length; index++)
            {
                paramNames[index] = "@ID" + index;
                if (!isString)
                {
                    paramTypes[index] = paramNames[index] + ",int";
                    paramValues[index] = int.Parse(SelectID[index]);
                }
                else
                {
                    paramTypes[index] = paramNames[index] + ",varchar";
                    paramValues[index] = SelectID[index];
                }
            }

            // Only the generated names enter the SQL text; here the statement becomes "delete
            // METAOBJRELATIONS where [METAOBJRELATIONS_IDN] in (@ID0)".
            listID = string.Join(",", paramNames);
            deleteSql = "delete METAOBJRELATIONS where [METAOBJRELATIONS_IDN] in (@listID)";
            deleteSql = deleteSql.Replace("@listID", listID);

            // 执行删除
            Connection.ExecuteNonQuery(deleteSql, string.Join(";", paramTypes), paramValues);
        }

        /// <summary>
        /// Wraps one ID in an array and delegates, so it behaves exactly like the array form with a
        /// single entry.
        /// </summary>
        public void Delete(String SelectTheID, bool isString)
        {
            string[] SelectID = new string[1] { SelectTheID };
            Delete(SelectID, isString);
        }
    }
}
