/*
 * Maps one record of the METAOBJECTS table onto typed properties, keeping the values in a DataRow
 * held by the base class. The constructor builds an empty, detached row with the table's sixteen
 * columns, and the properties read and write that row. LoadData replaces the row with the stored
 * record whose METAOBJECTS_IDN matches the current property value. Save writes the row back as an
 * insert or an update inside a transaction, and Delete removes records by ids placed straight into
 * the statement text. Every database call goes through Connection, which must be assigned before
 * any of these methods runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using DataAccess;
namespace Web.DataObjects
{
    /// <summary>
    /// The record's values live only in the inherited Row, so any code that swaps Row also changes
    /// what every property below reports and what Save sends.
    /// </summary>
    public class METAOBJECTS : Depth.Web.Component.DataComponent
    {
        /// <summary> 
        /// 数据库连接 
        /// </summary>
        public BaseOperator Connection
        {
            // LoadData, Save and both Delete overloads read the connection through this getter, so
            // a missing assignment surfaces here as a localized exception rather than as a null
            // reference deep inside a query.
            get
            {
                if(this.oConn == null)
                    throw new Exception(PublicResource.ResourceLib.GetString("METAOBJRELATIONS.NoConnect",
                        typeof(PublicResource.SvBasicFrm)));
                return this.oConn;
            }
            set
            {
                this.oConn = value;
            }
        }
        /// <summary>
        /// Stays null until a caller sets Connection; nothing in this class creates or disposes the
        /// operator.
        /// </summary>
        private BaseOperator oConn = null;

        #region 构造函数
        ///<summary>
        ///无参数的构造函数
        ///</summary>
        public METAOBJECTS()
            : base()
        {
            // Builds a standalone table only to get a schema for NewRow. The row is never added to
            // the table, so every column starts as DBNull and the getters report their default
            // values until something is set or loaded.
            DataTable oDataTable = new DataTable();

            DataColumn oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "METAOBJECTS_IDN";
            oDataColumn.ColumnName = "METAOBJECTS_IDN";
            oDataColumn.DataType = typeof(Int32);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "OBJECTNAME";
            oDataColumn.ColumnName = "OBJECTNAME";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "OBJTYPE";
            oDataColumn.ColumnName = "OBJTYPE";
            oDataColumn.DataType = typeof(Int32);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "INVDATA";
            oDataColumn.ColumnName = "INVDATA";
            oDataColumn.DataType = typeof(Int32);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "RELTBL";
            oDataColumn.ColumnName = "RELTBL";
            oDataColumn.DataType = typeof(Int32);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "TBLRESET";
            oDataColumn.ColumnName = "TBLRESET";
            oDataColumn.DataType = typeof(Int32);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "DEF";
            oDataColumn.ColumnName = "DEF";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "ENU";
            oDataColumn.ColumnName = "ENU";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "DEU";
            oDataColumn.ColumnName = "DEU";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "FRA";
            oDataColumn.ColumnName = "FRA";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "JPN";
            oDataColumn.ColumnName = "JPN";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "CHS";
            oDataColumn.ColumnName = "CHS";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "PTB";
            oDataColumn.ColumnName = "PTB";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "ESP";
            oDataColumn.ColumnName = "ESP";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "CHT";
            oDataColumn.ColumnName = "CHT";
            oDataColumn.DataType = typeof(String);

            oDataColumn = oDataTable.Columns.Add();
            oDataColumn.Caption = "RUS";
            oDataColumn.ColumnName = "RUS";
            oDataColumn.DataType = typeof(String);

            // Column names here must match the names used by the properties and by Save, because
            // all of them index the row by string.
            this.Row = oDataTable.NewRow();
        }
        #endregion

        #region PublicObject
        ///<summary>
        ///表属性METAOBJECTS_IDN
        ///</summary>
        [Browsable(false)]
        public Int32 METAOBJECTS_IDN
        {
            get
            {
                // An unset id reads as -1 rather than 0. LoadData queries with this value, so
                // calling it before setting the id searches for -1.
                if(Row.IsNull("METAOBJECTS_IDN"))
                {
                    return -1;
                }
                else
                {
                    return (Int32)Row["METAOBJECTS_IDN"];
                }
            }
            set
            {
                Row["METAOBJECTS_IDN"] = value;
            }
        }

        ///<summary>
        ///表属性OBJECTNAME
        ///</summary>
        [Browsable(false)]
        public String OBJECTNAME
        {
            get
            {
                // Every string property treats DBNull as an empty string, so a caller cannot tell
                // a missing value from a stored empty one through the property.
                if(Row.IsNull("OBJECTNAME"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["OBJECTNAME"];
                }
            }
            set
            {
                Row["OBJECTNAME"] = value;
            }
        }

        ///<summary>
        ///表属性OBJTYPE
        ///</summary>
        [Browsable(false)]
        public Int32 OBJTYPE
        {
            get
            {
                // The integer properties other than the id fall back to 0 when the column is
                // DBNull. The cast assumes the stored value is boxed as Int32, which holds for the
                // constructor's schema and for any loaded column whose database type maps to int.
                if(Row.IsNull("OBJTYPE"))
                {
                    return 0;
                }
                else
                {
                    return (Int32)Row["OBJTYPE"];
                }
            }
            set
            {
                Row["OBJTYPE"] = value;
            }
        }

        ///<summary>
        ///表属性INVDATA
        ///</summary>
        [Browsable(false)]
        public Int32 INVDATA
        {
            get
            {
                if(Row.IsNull("INVDATA"))
                {
                    return 0;
                }
                else
                {
                    return (Int32)Row["INVDATA"];
                }
            }
            set
            {
                Row["INVDATA"] = value;
            }
        }

        ///<summary>
        ///表属性RELTBL
        ///</summary>
        [Browsable(false)]
        public Int32 RELTBL
        {
            get
            {
                if(Row.IsNull("RELTBL"))
                {
                    return 0;
                }
                else
                {
                    return (Int32)Row["RELTBL"];
                }
            }
            set
            {
                Row["RELTBL"] = value;
            }
        }

        ///<summary>
        ///表属性TBLRESET
        ///</summary>
        [Browsable(false)]
        public Int32 TBLRESET
        {
            get
            {
                if(Row.IsNull("TBLRESET"))
                {
                    return 0;
                }
                else
                {
                    return (Int32)Row["TBLRESET"];
                }
            }
            set
            {
                Row["TBLRESET"] = value;
            }
        }

        ///<summary>
        ///表属性DEF
        ///</summary>
        [Browsable(false)]
        public String DEF
        {
            get
            {
                if(Row.IsNull("DEF"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["DEF"];
                }
            }
            set
            {
                Row["DEF"] = value;
            }
        }

        ///<summary>
        ///表属性ENU
        ///</summary>
        [Browsable(false)]
        public String ENU
        {
            get
            {
                if(Row.IsNull("ENU"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["ENU"];
                }
            }
            set
            {
                Row["ENU"] = value;
            }
        }

        ///<summary>
        ///表属性DEU
        ///</summary>
        [Browsable(false)]
        public String DEU
        {
            get
            {
                if(Row.IsNull("DEU"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["DEU"];
                }
            }
            set
            {
                Row["DEU"] = value;
            }
        }

        ///<summary>
        ///表属性FRA
        ///</summary>
        [Browsable(false)]
        public String FRA
        {
            get
            {
                if(Row.IsNull("FRA"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["FRA"];
                }
            }
            set
            {
                Row["FRA"] = value;
            }
        }

        ///<summary>
        ///表属性JPN
        ///</summary>
        [Browsable(false)]
        public String JPN
        {
            get
            {
                if(Row.IsNull("JPN"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["JPN"];
                }
            }
            set
            {
                Row["JPN"] = value;
            }
        }

        ///<summary>
        ///表属性CHS
        ///</summary>
        [Browsable(false)]
        public String CHS
        {
            get
            {
                if(Row.IsNull("CHS"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["CHS"];
                }
            }
            set
            {
                Row["CHS"] = value;
            }
        }

        ///<summary>
        ///表属性PTB
        ///</summary>
        [Browsable(false)]
        public String PTB
        {
            get
            {
                if(Row.IsNull("PTB"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["PTB"];
                }
            }
            set
            {
                Row["PTB"] = value;
            }
        }

        ///<summary>
        ///表属性ESP
        ///</summary>
        [Browsable(false)]
        public String ESP
        {
            get
            {
                if(Row.IsNull("ESP"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["ESP"];
                }
            }
            set
            {
                Row["ESP"] = value;
            }
        }

        ///<summary>
        ///表属性CHT
        ///</summary>
        [Browsable(false)]
        public String CHT
        {
            get
            {
                if(Row.IsNull("CHT"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["CHT"];
                }
            }
            set
            {
                Row["CHT"] = value;
            }
        }

        ///<summary>
        ///表属性RUS
        ///</summary>
        [Browsable(false)]
        public String RUS
        {
            get
            {
                if(Row.IsNull("RUS"))
                {
                    return "";
                }
                else
                {
                    return (String)Row["RUS"];
                }
            }
            set
            {
                Row["RUS"] = value;
            }
        }
        #endregion

        #region ExtraObject

        /// <summary> 
        /// 读取数据
        /// </summary>
        public void LoadData()
        {
            // The column list mirrors the constructor's schema, so after a load the same property
            // names still resolve against the returned row.
            string oString = " select [METAOBJECTS_IDN]," +
              "[OBJECTNAME]," +
              "[OBJTYPE]," +
              "[INVDATA]," +
              "[RELTBL]," +
              "[TBLRESET]," +
              "[DEF]," +
              "[ENU]," +
              "[DEU]," +
              "[FRA]," +
              "[JPN]," +
              "[CHS]," +
              "[PTB]," +
              "[ESP]," +
              "[CHT]," +
              "[RUS] from METAOBJECTS where [METAOBJECTS_IDN]=@METAOBJECTS_IDN  ";

            // The type string pairs each placeholder name with a database type. The single value
            // passed after it fills @METAOBJECTS_IDN.
            string oStringType = "@METAOBJECTS_IDN,int";
            // Reading the id through the property means a DBNull id is sent as -1, which the
            // empty-result check below then reports as a missing object.
            DataRowCollection oRowCollection = Connection.GetDataTable(oString, oStringType, this.METAOBJECTS_IDN).Rows;

            // No matching record leaves Row unchanged and raises a localized error instead.
            if(oRowCollection.Count == 0)
            {
                throw new Exception(PublicResource.ResourceLib.GetString("METAOBJRELATIONS.NoObject",
                    typeof(PublicResource.SvBasicFrm)));
            }

            // Only the first row is used. The row stays attached to the table returned by the
            // query, so its columns and types now come from the database result rather than from
            // the constructor's schema.
            this.Row = oRowCollection[0];
        }

        /// <summary> 
        /// 添加或更新
        /// </summary>
        /// <param name="upDate">true代表更新</param>
        public void Save(bool upDate)
        {
            // The insert leaves out METAOBJECTS_IDN, so the stored id is not taken from this
            // object. After an insert the property still holds whatever was in the row beforehand,
            // so a new id would have to be read back some other way before LoadData could find the
            // record.
            string oAddString = " insert METAOBJECTS" +
                "([OBJECTNAME],[OBJTYPE],[INVDATA],[RELTBL],[TBLRESET],[DEF],[ENU],[DEU],[FRA],[JPN],[CHS]," +
                "[PTB],[ESP],[CHT],[RUS])" +
                "values(@OBJECTNAME,@OBJTYPE,@INVDATA,@RELTBL,@TBLRESET,@DEF,@ENU,@DEU,@FRA,@JPN,@CHS,@PTB,@ESP,@CHT,@RUS)";

            // The update rewrites all fifteen data columns of the matching record, so any column
            // left DBNull in the row is sent as DBNull too.
            string oUpString = "update METAOBJECTS set " +
                "[OBJECTNAME]=@OBJECTNAME " +
                ",[OBJTYPE]=@OBJTYPE " +
                ",[INVDATA]=@INVDATA " +
                ",[RELTBL]=@RELTBL " +
                ",[TBLRESET]=@TBLRESET " +
                ",[DEF]=@DEF " +
                ",[ENU]=@ENU " +
                ",[DEU]=@DEU " +
                ",[FRA]=@FRA " +
                ",[JPN]=@JPN " +
                ",[CHS]=@CHS " +
                ",[PTB]=@PTB " +
                ",[ESP]=@ESP " +
                ",[CHT]=@CHT " +
                ",[RUS]=@RUS  where METAOBJECTS_IDN=@METAOBJECTS_IDN";

            // Each type string lists the placeholders in the same order as the values passed in
            // the matching call below. Adding a column means editing the SQL, the type string and
            // the argument list together.
            string oAddStringType = "@OBJECTNAME,varchar;@OBJTYPE,int;@INVDATA,int;@RELTBL,int;@TBLRESET,int;@DEF,varchar;@ENU,varchar;@DEU,varchar;@FRA,varchar;@JPN,varchar;@CHS,varchar;@PTB,varchar;@ESP,varchar;@CHT,varchar;@RUS,varchar";
            // Identical to the insert types except for the trailing @METAOBJECTS_IDN, which
            // matches the last argument of the update call.
            string oUpStringType = "@OBJECTNAME,varchar;@OBJTYPE,int;@INVDATA,int;@RELTBL,int;@TBLRESET,int;@DEF,varchar;@ENU,varchar;@DEU,varchar;@FRA,varchar;@JPN,varchar;@CHS,varchar;@PTB,varchar;@ESP,varchar;@CHT,varchar;@RUS,varchar;@METAOBJECTS_IDN,int";

            // The single statement runs between BeginTransaction and Commit, so a failure is
            // rolled back before the error reaches the caller.
            Connection.BeginTransaction();
            try
            {
                // The caller decides between update and insert; the method does not check whether
                // a record with this id exists. For example, Save(true) on a row whose id is 7
                // with no stored id 7 simply changes nothing.
                if(upDate)
                {
                    // Values are read raw from the row rather than through the properties, so
                    // DBNull goes to the database as-is instead of becoming -1, 0 or an empty
                    // string.
                    Connection.ExecuteNonQuery(oUpString, oUpStringType,
                        this.Row["OBJECTNAME"],
                        this.Row["OBJTYPE"],
                        this.Row["INVDATA"],
                        this.Row["RELTBL"],
                        this.Row["TBLRESET"],
                        this.Row["DEF"],
                        this.Row["ENU"],
                        this.Row["DEU"],
                        this.Row["FRA"],
                        this.Row["JPN"],
                        this.Row["CHS"],
                        this.Row["PTB"],
                        this.Row["ESP"],
                        this.Row["CHT"],
                        this.Row["RUS"],
                        this.Row["METAOBJECTS_IDN"]);
                }
                else
                {
                    // Same order as the update call, minus the id.
                    Connection.ExecuteNonQuery(oAddString, oAddStringType,
                        this.Row["OBJECTNAME"],
                        this.Row["OBJTYPE"],
                        this.Row["INVDATA"],
                        this.Row["RELTBL"],
                        this.Row["TBLRESET"],
                        this.Row["DEF"],
                        this.Row["ENU"],
                        this.Row["DEU"],
                        this.Row["FRA"],
                        this.Row["JPN"],
                        this.Row["CHS"],
                        this.Row["PTB"],
                        this.Row["ESP"],
                        this.Row["CHT"],
                        this.Row["RUS"]);
                }
                // Commit is reached only if ExecuteNonQuery returns without throwing.
                Connection.Commit();
            }
            catch(Exception ex)
            {
                // Any exception from the statement or from Commit triggers Roback, and the
                // exception is then thrown on to the caller.
                Connection.Roback();
                throw ex;
            }
        }

        /// <summary> 
        /// 批量删除指定的
        /// </summary>
        /// <param name="SelectID">选择的数据ID数组</param>
        public void Delete(string[] SelectID, bool isString)
        {
            // Both branches build the same statement shape and differ only in how each id is
            // written into the list.
            string oDeleteString = "";
            string oID = "";

            // The numeric branch accepts entries that themselves hold comma-separated ids. Joining
            // and then splitting flattens them into one list.
            if(isString == false)
            {
                System.Collections.Generic.List<string> oIDList = new System.Collections.Generic.List<string>();
                // Example: {"3, 5", "x"} joins to "3, 5,x" and splits into "3", " 5" and "x".
                foreach(string oItem in string.Join(",", SelectID).Split(','))
                {
                    int oValue;
                    // Entries that do not parse as an integer are dropped without error, so "x" in
                    // the example contributes nothing. A null entry joins as empty and is dropped
                    // the same way.
                    if(int.TryParse(oItem.Trim(), out oValue))
                        oIDList.Add(oValue.ToString());
                }
                // The parsed values are written back in their plain integer form, so " 5" becomes
                // "5" and the example list becomes "3,5".
                oID = string.Join(",", oIDList.ToArray());
                oDeleteString = "delete METAOBJECTS where [METAOBJECTS_IDN] in (@listID)";
                // The ids replace @listID as text, not as a bound parameter, giving "delete
                // METAOBJECTS where [METAOBJECTS_IDN] in (3,5)" for the example. If every entry is
                // dropped, the text becomes "in ()".
                oDeleteString = oDeleteString.Replace("@listID", oID);
            }
            else
            {
                // In the string branch each entry stays whole, with no splitting on commas.
                string[] oQuotedID = new string[SelectID.Length];
                for(int i = 0; i < SelectID.Length; i++)
                    oQuotedID[i] = "'" + (SelectID[i] ?? "").Replace("'", "''") + "'";
                oID = string.Join(",", oQuotedID);
                oDeleteString = "delete METAOBJECTS where [METAOBJECTS_IDN] in (@listID)";
                oDeleteString = oDeleteString.Replace("@listID", oID);
            }

            // Unlike Save, the delete runs without BeginTransaction or Roback. Its outcome depends
            // only on the connection's own handling.
            Connection.ExecuteNonQuery(oDeleteString);
        }

        /// <summary> 
        /// 批量删除指定的
        /// </summary>
        /// <param name="SelectTheID">选择的数据ID</param>
        public void Delete(string SelectTheID, bool isString)
        {
            // Wraps the single id in a one-element array so both overloads share the same list
            // building. In the numeric branch a single "3,5" still deletes both 3 and 5.
            string[] SelectID = new string[1];
            SelectID[0] = SelectTheID;

            this.Delete(SelectID, isString);
        }
        #endregion
    }
}
