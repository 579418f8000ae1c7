/*
 * Maps one row of the METAOBJATTRRELATIONS table onto an object whose typed properties read and
 * write a single DataRow named Row. The constructor builds a detached row in which every column is
 * null. A caller assigns Connection and then either sets METAOBJATTRRELATIONS_IDN and calls
 * LoadData, which replaces Row with the stored record, or fills the properties and calls Save.
 * Save inserts or updates inside a transaction, passing Row's cells in the order its parameter
 * string lists them. Delete removes one or many records by ID through a generated parameter list
 * and runs without a transaction.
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
    /// <summary>
    /// Row, the DataRow that every property and SQL call uses, is not declared here, so it comes
    /// from DataComponent. This class creates it in the constructor and replaces it in LoadData.
    /// </summary>
    public class METAOBJATTRRELATIONS : DataComponent
    {
        /// <summary>
        /// 获取连接
        /// </summary>
        public BaseOperator Connection
        {
            // Throws a localized Exception while no operator has been assigned, so Connection must
            // be set before LoadData, Save or Delete is called. Nothing in this class assigns it.
            get
            {
                if (oConn == null)
                    throw new Exception(ResourceLib.GetString("METAOBJRELATIONS.NoConnect", typeof(SvBasicFrm)));
                return oConn;
            }

            set { oConn = value; }
        }
        /// <summary>
        /// Backing field for Connection; it stays null until a caller assigns an operator.
        /// </summary>
        private BaseOperator oConn = null;

        public METAOBJATTRRELATIONS()
        {
            // Builds a throwaway schema whose column names and types follow the select list in
            // LoadData, so a new object exposes the same twenty columns a loaded one has.
            DataTable NRow = new DataTable();
            DataColumn CrID = NRow.Columns.Add(); CrID.Caption = "METAOBJATTRRELATIONS_IDN"; CrID.ColumnName = "METAOBJATTRRELATIONS_IDN"; CrID.DataType = typeof(int);
            DataColumn CrMETAATTRIBUTES_IDN = NRow.Columns.Add(); CrMETAATTRIBUTES_IDN.Caption = "METAATTRIBUTES_IDN"; CrMETAATTRIBUTES_IDN.ColumnName = "METAATTRIBUTES_IDN"; CrMETAATTRIBUTES_IDN.DataType = typeof(int);
            DataColumn CrMETAOBJRELATIONS_IDN = NRow.Columns.Add(); CrMETAOBJRELATIONS_IDN.Caption = "METAOBJRELATIONS_IDN"; CrMETAOBJRELATIONS_IDN.ColumnName = "METAOBJRELATIONS_IDN"; CrMETAOBJRELATIONS_IDN.DataType = typeof(int);
            DataColumn CrTABLENAME = NRow.Columns.Add(); CrTABLENAME.Caption = "TABLENAME"; CrTABLENAME.ColumnName = "TABLENAME"; CrTABLENAME.DataType = typeof(string);
            DataColumn CrPARENTTABLE = NRow.Columns.Add(); CrPARENTTABLE.Caption = "PARENTTABLE"; CrPARENTTABLE.ColumnName = "PARENTTABLE"; CrPARENTTABLE.DataType = typeof(string);
            DataColumn CrPKEY = NRow.Columns.Add(); CrPKEY.Caption = "PKEY"; CrPKEY.ColumnName = "PKEY"; CrPKEY.DataType = typeof(int);
            DataColumn CrDISPORDER = NRow.Columns.Add(); CrDISPORDER.Caption = "DISPORDER"; CrDISPORDER.ColumnName = "DISPORDER"; CrDISPORDER.DataType = typeof(int);
            DataColumn CrSCAN = NRow.Columns.Add(); CrSCAN.Caption = "SCAN"; CrSCAN.ColumnName = "SCAN"; CrSCAN.DataType = typeof(int);
            DataColumn CrROLLUP = NRow.Columns.Add(); CrROLLUP.Caption = "ROLLUP"; CrROLLUP.ColumnName = "ROLLUP"; CrROLLUP.DataType = typeof(int);
            DataColumn CrTRACKHIST = NRow.Columns.Add(); CrTRACKHIST.Caption = "TRACKHIST"; CrTRACKHIST.ColumnName = "TRACKHIST"; CrTRACKHIST.DataType = typeof(int);
            DataColumn CrIDENTITYATTRIBUTE = NRow.Columns.Add(); CrIDENTITYATTRIBUTE.Caption = "IDENTITYATTRIBUTE"; CrIDENTITYATTRIBUTE.ColumnName = "IDENTITYATTRIBUTE"; CrIDENTITYATTRIBUTE.DataType = typeof(int);
            DataColumn CrRELATIONSHIPTYPE = NRow.Columns.Add(); CrRELATIONSHIPTYPE.Caption = "RELATIONSHIPTYPE"; CrRELATIONSHIPTYPE.ColumnName = "RELATIONSHIPTYPE"; CrRELATIONSHIPTYPE.DataType = typeof(int);
            DataColumn CrREQUIREDATTR = NRow.Columns.Add(); CrREQUIREDATTR.Caption = "REQUIREDATTR"; CrREQUIREDATTR.ColumnName = "REQUIREDATTR"; CrREQUIREDATTR.DataType = typeof(int);
            DataColumn CrUNIQUEATTR = NRow.Columns.Add(); CrUNIQUEATTR.Caption = "UNIQUEATTR"; CrUNIQUEATTR.ColumnName = "UNIQUEATTR"; CrUNIQUEATTR.DataType = typeof(int);
            DataColumn CrSHOWINSUMMARY = NRow.Columns.Add(); CrSHOWINSUMMARY.Caption = "SHOWINSUMMARY"; CrSHOWINSUMMARY.ColumnName = "SHOWINSUMMARY"; CrSHOWINSUMMARY.DataType = typeof(int);
            DataColumn CrDISPTYPE = NRow.Columns.Add(); CrDISPTYPE.Caption = "DISPTYPE"; CrDISPTYPE.ColumnName = "DISPTYPE"; CrDISPTYPE.DataType = typeof(int);
            DataColumn CrISKEY = NRow.Columns.Add(); CrISKEY.Caption = "ISKEY"; CrISKEY.ColumnName = "ISKEY"; CrISKEY.DataType = typeof(int);
            DataColumn CrFOREIGNRELATIONSHIP_IDN = NRow.Columns.Add(); CrFOREIGNRELATIONSHIP_IDN.Caption = "FOREIGNRELATIONSHIP_IDN"; CrFOREIGNRELATIONSHIP_IDN.ColumnName = "FOREIGNRELATIONSHIP_IDN"; CrFOREIGNRELATIONSHIP_IDN.DataType = typeof(int);
            DataColumn CrAM_SECTIONS_IDN = NRow.Columns.Add(); CrAM_SECTIONS_IDN.Caption = "AM_SECTIONS_IDN"; CrAM_SECTIONS_IDN.ColumnName = "AM_SECTIONS_IDN"; CrAM_SECTIONS_IDN.DataType = typeof(int);
            DataColumn CrINPUTMASK = NRow.Columns.Add(); CrINPUTMASK.Caption = "INPUTMASK"; CrINPUTMASK.ColumnName = "INPUTMASK"; CrINPUTMASK.DataType = typeof(string);

            // NewRow returns a row that is not yet added to NRow, with every column DBNull. Until
            // a setter runs, the ID reads -1 and every other property reads 0 or an empty string.
            Row = NRow.NewRow();
        }

        //字段
        [System.ComponentModel.Browsable(false)]
        public int METAOBJATTRRELATIONS_IDN { get { if (Row.IsNull("METAOBJATTRRELATIONS_IDN")) return -1; else return (int)Row["METAOBJATTRRELATIONS_IDN"]; } set { Row["METAOBJATTRRELATIONS_IDN"] = value; } }
        /// <summary>
        /// Each property reads and writes the same-named column of Row. A DBNull reads as 0 for int
        /// columns or "" for string columns, so through the getter a stored 0 and an unset value
        /// look the same, unlike the ID above, which reads -1. The casts require the cell to hold a
        /// boxed value of exactly that type.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int METAATTRIBUTES_IDN { get { if (Row.IsNull("METAATTRIBUTES_IDN")) return 0; else return (int)Row["METAATTRIBUTES_IDN"]; } set { Row["METAATTRIBUTES_IDN"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int METAOBJRELATIONS_IDN { get { if (Row.IsNull("METAOBJRELATIONS_IDN")) return 0; else return (int)Row["METAOBJRELATIONS_IDN"]; } set { Row["METAOBJRELATIONS_IDN"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public string TABLENAME { get { if (Row.IsNull("TABLENAME")) return ""; else return (string)Row["TABLENAME"]; } set { Row["TABLENAME"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public string PARENTTABLE { get { if (Row.IsNull("PARENTTABLE")) return ""; else return (string)Row["PARENTTABLE"]; } set { Row["PARENTTABLE"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int PKEY { get { if (Row.IsNull("PKEY")) return 0; else return (int)Row["PKEY"]; } set { Row["PKEY"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int DISPORDER { get { if (Row.IsNull("DISPORDER")) return 0; else return (int)Row["DISPORDER"]; } set { Row["DISPORDER"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int SCAN { get { if (Row.IsNull("SCAN")) return 0; else return (int)Row["SCAN"]; } set { Row["SCAN"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int ROLLUP { get { if (Row.IsNull("ROLLUP")) return 0; else return (int)Row["ROLLUP"]; } set { Row["ROLLUP"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int TRACKHIST { get { if (Row.IsNull("TRACKHIST")) return 0; else return (int)Row["TRACKHIST"]; } set { Row["TRACKHIST"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int IDENTITYATTRIBUTE { get { if (Row.IsNull("IDENTITYATTRIBUTE")) return 0; else return (int)Row["IDENTITYATTRIBUTE"]; } set { Row["IDENTITYATTRIBUTE"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int RELATIONSHIPTYPE { get { if (Row.IsNull("RELATIONSHIPTYPE")) return 0; else return (int)Row["RELATIONSHIPTYPE"]; } set { Row["RELATIONSHIPTYPE"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int REQUIREDATTR { get { if (Row.IsNull("REQUIREDATTR")) return 0; else return (int)Row["REQUIREDATTR"]; } set { Row["REQUIREDATTR"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int UNIQUEATTR { get { if (Row.IsNull("UNIQUEATTR")) return 0; else return (int)Row["UNIQUEATTR"]; } set { Row["UNIQUEATTR"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int SHOWINSUMMARY { get { if (Row.IsNull("SHOWINSUMMARY")) return 0; else return (int)Row["SHOWINSUMMARY"]; } set { Row["SHOWINSUMMARY"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int DISPTYPE { get { if (Row.IsNull("DISPTYPE")) return 0; else return (int)Row["DISPTYPE"]; } set { Row["DISPTYPE"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int ISKEY { get { if (Row.IsNull("ISKEY")) return 0; else return (int)Row["ISKEY"]; } set { Row["ISKEY"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int FOREIGNRELATIONSHIP_IDN { get { if (Row.IsNull("FOREIGNRELATIONSHIP_IDN")) return 0; else return (int)Row["FOREIGNRELATIONSHIP_IDN"]; } set { Row["FOREIGNRELATIONSHIP_IDN"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public int AM_SECTIONS_IDN { get { if (Row.IsNull("AM_SECTIONS_IDN")) return 0; else return (int)Row["AM_SECTIONS_IDN"]; } set { Row["AM_SECTIONS_IDN"] = value; } }
        [System.ComponentModel.Browsable(false)]
        public string INPUTMASK { get { if (Row.IsNull("INPUTMASK")) return ""; else return (string)Row["INPUTMASK"]; } set { Row["INPUTMASK"] = value; } }

        // 加载数据
        public void LoadData()
        {
            // 执行SQL
            string selfSQL = @" select [METAOBJATTRRELATIONS_IDN],[METAATTRIBUTES_IDN],[METAOBJRELATIONS_IDN],[TABLENAME],[PARENTTABLE],[PKEY],[DISPORDER],[SCAN],[ROLLUP],[TRACKHIST],[IDENTITYATTRIBUTE],[RELATIONSHIPTYPE],[REQUIREDATTR],[UNIQUEATTR],[SHOWINSUMMARY],[DISPTYPE],[ISKEY],[FOREIGNRELATIONSHIP_IDN],[AM_SECTIONS_IDN],[INPUTMASK] from METAOBJATTRRELATIONS where [METAOBJATTRRELATIONS_IDN]=@METAOBJATTRRELATIONS_IDN  ";
            // The parameter string declares each parameter as "name,type", with entries separated
            // by semicolons; the one value passed below fills this single entry.
            string paramstr = "@METAOBJATTRRELATIONS_IDN,int";

            // Looks the record up by the current METAOBJATTRRELATIONS_IDN property. If the ID was
            // never set, that property reads -1.
            DataTable dt = Connection.GetDataTable(selfSQL, paramstr, METAOBJATTRRELATIONS_IDN);

            // 判断是否取得正确的数据
            DataRowCollection vQue = dt.Rows;
            // An ID with no matching record raises a localized Exception and leaves Row as it was.
            // Otherwise only the first returned row is kept and becomes Row, so later setters and
            // Save work on that loaded row rather than the one built in the constructor.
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
            string newSql = @" insert METAOBJATTRRELATIONS([METAATTRIBUTES_IDN],[METAOBJRELATIONS_IDN],[TABLENAME],[PARENTTABLE],[PKEY],[DISPORDER],[SCAN],[ROLLUP],[TRACKHIST],[IDENTITYATTRIBUTE],[RELATIONSHIPTYPE],[REQUIREDATTR],[UNIQUEATTR],[SHOWINSUMMARY],[DISPTYPE],[ISKEY],[FOREIGNRELATIONSHIP_IDN],[AM_SECTIONS_IDN],[INPUTMASK])values(@METAATTRIBUTES_IDN,@METAOBJRELATIONS_IDN,@TABLENAME,@PARENTTABLE,@PKEY,@DISPORDER,@SCAN,@ROLLUP,@TRACKHIST,@IDENTITYATTRIBUTE,@RELATIONSHIPTYPE,@REQUIREDATTR,@UNIQUEATTR,@SHOWINSUMMARY,@DISPTYPE,@ISKEY,@FOREIGNRELATIONSHIP_IDN,@AM_SECTIONS_IDN,@INPUTMASK)";
            // The insert does not supply METAOBJATTRRELATIONS_IDN, and Save never writes anything
            // back into Row. After an insert, the ID property still reads whatever Row held
            // before, which is -1 for a fresh object.
            string newParamStr = @"@METAATTRIBUTES_IDN,int;@METAOBJRELATIONS_IDN,int;@TABLENAME,varchar;@PARENTTABLE,varchar;@PKEY,int;@DISPORDER,int;@SCAN,int;@ROLLUP,int;@TRACKHIST,int;@IDENTITYATTRIBUTE,int;@RELATIONSHIPTYPE,int;@REQUIREDATTR,int;@UNIQUEATTR,int;@SHOWINSUMMARY,int;@DISPTYPE,int;@ISKEY,int;@FOREIGNRELATIONSHIP_IDN,int;@AM_SECTIONS_IDN,int;@INPUTMASK,varchar";

            // 修改
            string updateSql = @"update METAOBJATTRRELATIONS set [METAATTRIBUTES_IDN]=@METAATTRIBUTES_IDN ,[METAOBJRELATIONS_IDN]=@METAOBJRELATIONS_IDN ,[TABLENAME]=@TABLENAME ,[PARENTTABLE]=@PARENTTABLE ,[PKEY]=@PKEY ,[DISPORDER]=@DISPORDER ,[SCAN]=@SCAN ,[ROLLUP]=@ROLLUP ,[TRACKHIST]=@TRACKHIST ,[IDENTITYATTRIBUTE]=@IDENTITYATTRIBUTE ,[RELATIONSHIPTYPE]=@RELATIONSHIPTYPE ,[REQUIREDATTR]=@REQUIREDATTR ,[UNIQUEATTR]=@UNIQUEATTR ,[SHOWINSUMMARY]=@SHOWINSUMMARY ,[DISPTYPE]=@DISPTYPE ,[ISKEY]=@ISKEY ,[FOREIGNRELATIONSHIP_IDN]=@FOREIGNRELATIONSHIP_IDN ,[AM_SECTIONS_IDN]=@AM_SECTIONS_IDN ,[INPUTMASK]=@INPUTMASK  where METAOBJATTRRELATIONS_IDN=@METAOBJATTRRELATIONS_IDN";
            // Holds the same nineteen entries as the insert list plus the ID last, for the WHERE
            // clause. The values passed below must follow this exact order, because names and
            // values are paired only by position.
            string updateParamStr = @"@METAATTRIBUTES_IDN,int;@METAOBJRELATIONS_IDN,int;@TABLENAME,varchar;@PARENTTABLE,varchar;@PKEY,int;@DISPORDER,int;@SCAN,int;@ROLLUP,int;@TRACKHIST,int;@IDENTITYATTRIBUTE,int;@RELATIONSHIPTYPE,int;@REQUIREDATTR,int;@UNIQUEATTR,int;@SHOWINSUMMARY,int;@DISPTYPE,int;@ISKEY,int;@FOREIGNRELATIONSHIP_IDN,int;@AM_SECTIONS_IDN,int;@INPUTMASK,varchar;@METAOBJATTRRELATIONS_IDN,int";

            // 根据情况执行SQL
            Connection.BeginTransaction();
            // Only failures raised after BeginTransaction reach the catch below; inside the try,
            // exactly one statement runs and is then committed.
            try
            {
                // upDate chooses the statement: true rewrites the record whose ID equals Row's
                // METAOBJATTRRELATIONS_IDN cell, and false inserts a new record.
                if (upDate)
                {
                    // Values are the raw Row cells, not the property getters. A column that was
                    // never set is passed as DBNull rather than the 0 or empty string its getter
                    // would show.
                    Connection.ExecuteNonQuery(updateSql, updateParamStr, Row["METAATTRIBUTES_IDN"],Row["METAOBJRELATIONS_IDN"],Row["TABLENAME"],Row["PARENTTABLE"],Row["PKEY"],Row["DISPORDER"],Row["SCAN"],Row["ROLLUP"],Row["TRACKHIST"],Row["IDENTITYATTRIBUTE"],Row["RELATIONSHIPTYPE"],Row["REQUIREDATTR"],Row["UNIQUEATTR"],Row["SHOWINSUMMARY"],Row["DISPTYPE"],Row["ISKEY"],Row["FOREIGNRELATIONSHIP_IDN"],Row["AM_SECTIONS_IDN"],Row["INPUTMASK"],Row["METAOBJATTRRELATIONS_IDN"]);
                }
                else
                {
                    // Passes nineteen values, one per insert parameter, in the same order as
                    // newParamStr; the ID cell is left out.
                    Connection.ExecuteNonQuery(newSql, newParamStr, Row["METAATTRIBUTES_IDN"],Row["METAOBJRELATIONS_IDN"],Row["TABLENAME"],Row["PARENTTABLE"],Row["PKEY"],Row["DISPORDER"],Row["SCAN"],Row["ROLLUP"],Row["TRACKHIST"],Row["IDENTITYATTRIBUTE"],Row["RELATIONSHIPTYPE"],Row["REQUIREDATTR"],Row["UNIQUEATTR"],Row["SHOWINSUMMARY"],Row["DISPTYPE"],Row["ISKEY"],Row["FOREIGNRELATIONSHIP_IDN"],Row["AM_SECTIONS_IDN"],Row["INPUTMASK"]);
                }

                // 提交
                Connection.Commit();
            }
            catch (Exception error)
            {
                // Any exception from the statement or from Commit is followed by Roback on the
                // same connection and is then rethrown, so the caller still sees the failure.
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
            // Three parallel arrays, one slot per ID, hold the generated parameter names, their
            // "name,type" declarations and the values. A null SelectID throws at .Length before
            // any SQL is built.
            string[] paramNames = new string[SelectID.Length];
            string[] paramTypes = new string[SelectID.Length];
            object[] paramValues = new object[SelectID.Length];

            // Example: SelectID {"5","9"} with isString false gives the names @ID0 and @ID1, the
            // declarations "@ID0,int" and "@ID1,int", and the values 5 and 9.
            for (int index = 0; index < SelectID.Length; index++)
            {
                paramNames[index] = "@ID" + index;
                if (!isString)
                {
                    paramTypes[index] = paramNames[index] + ",int";
                    // int.Parse throws on a non-numeric or out-of-range entry while the arrays are
                    // still being filled, so no delete is sent.
                    paramValues[index] = int.Parse(SelectID[index]);
                }
                else
                {
                    // With isString true, each ID is bound unchanged as a varchar parameter.
                    paramTypes[index] = paramNames[index] + ",varchar";
                    paramValues[index] = SelectID[index];
                }
            }

            // Only the generated parameter names are placed into the SQL text, never the caller's
            // ID strings. Continuing the example, the statement becomes "delete
            // METAOBJATTRRELATIONS where [METAOBJATTRRELATIONS_IDN] in (@ID0,@ID1)". An empty
            // array gives an empty list, "in ()".
            listID = string.Join(",", paramNames);
            deleteSql = "delete METAOBJATTRRELATIONS where [METAOBJATTRRELATIONS_IDN] in (@listID)";
            // The declarations are then joined with semicolons into the format Save uses, here
            // "@ID0,int;@ID1,int", and the delete is sent as a single statement outside any
            // transaction.
            deleteSql = deleteSql.Replace("@listID", listID);

            // 执行删除
            Connection.ExecuteNonQuery(deleteSql, string.Join(";", paramTypes), paramValues);
        }

        public void Delete(String SelectTheID, bool isString)
        {
            string[] SelectID = new string[1] { SelectTheID };
            Delete(SelectID, isString);
        }
    }
}
