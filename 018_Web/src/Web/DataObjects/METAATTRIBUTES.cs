/*
 * Maps one METAATTRIBUTES database row onto a typed object: a field name, data length, data type,
 * display mask, default value and a caption for each of nine languages. The constructor builds an
 * in-memory DataTable with the same fifteen columns and starts with a blank, detached row, and the
 * typed properties read and write that row. The Connection must be assigned before LoadData, Save
 * or Delete, since each goes through it. LoadData swaps in the row fetched by id, Save writes the
 * current row back as an insert or an update inside a transaction, and Delete removes rows by a
 * list of ids.
 */
using System;
using System.Data;
using DataAccess;
using PublicResource;
using Depth.Web.Component;
using Depth.String;

namespace Web.DataObjects
{
    /// <summary>
    /// Each property reads or writes the inherited Row member, so the values live in a DataRow
    /// rather than in fields, and LoadData can swap in a whole fetched row at once.
    /// </summary>
    public class METAATTRIBUTES : DataComponent
    {
        #region 与数据层交互进行数据库的各种动作
        /// <summary>
        /// 数据访问类
        /// </summary>
        public BaseOperator Connection
        {
            // Fails fast with a localized "no connection" message when no BaseOperator has been
            // assigned. LoadData, Save and Delete all read through this getter, so each one throws
            // here rather than with a null reference.
            get
            {
                if (oConn == null)
                    throw new Exception(
                        ResourceLib.GetString("METAOBJRELATIONS.NoConnect", typeof(SvBasicFrm)));
                else
                    return oConn;
            }
            set
            {
                oConn = value;
            }
        }
        /// <summary>
        /// Stays null until a caller sets Connection. This class never opens, closes or disposes
        /// it; the object that assigns it keeps ownership.
        /// </summary>
        private BaseOperator oConn = null;
        #endregion

        #region    构造函数
        /// <summary>
        /// 初始化指标属性表
        /// </summary>
        public METAATTRIBUTES()
        {
            // Builds a private table only so that NewRow has a schema. The column names must match
            // the SQL column names and the property keys below, or the Row lookups will throw.
            DataTable dt = new DataTable();
            DataColumn dc;
            //指标属性内码			           
            dc = dt.Columns.Add();
            dc.Caption = "METAATTRIBUTES_IDN";
            dc.ColumnName = "METAATTRIBUTES_IDN";
            dc.DataType = typeof(int);

            //属性英文名称，字段名			
            dc = dt.Columns.Add();
            dc.Caption = "ATTRNAME";
            dc.ColumnName = "ATTRNAME";
            dc.DataType = typeof(string);

            //数据长度			
            dc = dt.Columns.Add();
            dc.Caption = "LENGTH";
            dc.ColumnName = "LENGTH";
            dc.DataType = typeof(int);

            //属性数据类型			
            dc = dt.Columns.Add();
            dc.Caption = "DATATYPE";
            dc.ColumnName = "DATATYPE";
            dc.DataType = typeof(string);

            //显示掩码			
            dc = dt.Columns.Add();
            dc.Caption = "DISPLAYMASK";
            dc.ColumnName = "DISPLAYMASK";
            dc.DataType = typeof(string);

            //缺省值			
            dc = dt.Columns.Add();
            dc.Caption = "DEF";
            dc.ColumnName = "DEF";
            dc.DataType = typeof(string);

            //属性英文标题			
            dc = dt.Columns.Add();
            dc.Caption = "ENU";
            dc.ColumnName = "ENU";
            dc.DataType = typeof(string);

            //属性德文标题			
            dc = dt.Columns.Add();
            dc.Caption = "DEU";
            dc.ColumnName = "DEU";
            dc.DataType = typeof(string);

            //属性法文标题			
            dc = dt.Columns.Add();
            dc.Caption = "FRA";
            dc.ColumnName = "FRA";
            dc.DataType = typeof(string);

            //属性日文标题			
            dc = dt.Columns.Add();
            dc.Caption = "JPN";
            dc.ColumnName = "JPN";
            dc.DataType = typeof(string);

            //属性中文简体标题			
            dc = dt.Columns.Add();
            dc.Caption = "CHS";
            dc.ColumnName = "CHS";
            dc.DataType = typeof(string);

            //属性葡文标题			
            dc = dt.Columns.Add();
            dc.Caption = "PTB";
            dc.ColumnName = "PTB";
            dc.DataType = typeof(string);

            //属性西文标			
            dc = dt.Columns.Add();
            dc.Caption = "ESP";
            dc.ColumnName = "ESP";
            dc.DataType = typeof(string);

            //属性中文繁体标题			
            dc = dt.Columns.Add();
            dc.Caption = "CHT";
            dc.ColumnName = "CHT";
            dc.DataType = typeof(string);

            //属性俄文标题			
            dc = dt.Columns.Add();
            dc.Caption = "RUS";
            dc.ColumnName = "RUS";
            dc.DataType = typeof(string);

            // NewRow gives a row that is not attached to any table's Rows, with every column null.
            // Until values are set, the getters return their defaults: -1 for the id, 0 for LENGTH
            // and "" for the strings.
            Row = dt.NewRow();
        }

        #endregion

        #region "Attirbutes Fields"
        /// <summary>
        ///指标属性内码
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int METAATTRIBUTES_IDN
        {
            // -1 marks "no id yet". LoadData sends this value as the key, so with the default -1
            // it finds no row unless such an id exists.
            get
            {
                if (Row.IsNull("METAATTRIBUTES_IDN"))
                    return -1;
                else
                    return (int)Row["METAATTRIBUTES_IDN"];
            }
            set { Row["METAATTRIBUTES_IDN"] = value; }
        }

        /// <summary>
        ///属性英文名称，字段名
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ATTRNAME
        {
            get
            {
                if (Row.IsNull("ATTRNAME"))
                    return "";
                else
                    return (string)Row["ATTRNAME"];
            }
            set { Row["ATTRNAME"] = value; }
        }

        /// <summary>
        ///数据长度
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int LENGTH
        {
            get
            {
                // The default here is 0, not -1 as for the id, so an unset length and a stored
                // length of zero look the same to callers.
                if (Row.IsNull("LENGTH"))
                    return 0;
                else
                    return (int)Row["LENGTH"];
            }
            set { Row["LENGTH"] = value; }
        }

        /// <summary>
        ///属性数据类型
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string DATATYPE
        {
            get
            {
                if (Row.IsNull("DATATYPE"))
                    return "";
                else
                    return (string)Row["DATATYPE"];
            }
            set { Row["DATATYPE"] = value; }
        }

        /// <summary>
        ///显示掩码
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string DISPLAYMASK
        {
            get
            {
                if (Row.IsNull("DISPLAYMASK"))
                    return "";
                else
                    return (string)Row["DISPLAYMASK"];
            }
            set { Row["DISPLAYMASK"] = value; }
        }

        /// <summary>
        ///缺省值
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string DEF
        {
            get
            {
                if (Row.IsNull("DEF"))
                    return "";
                else
                    return (string)Row["DEF"];
            }
            set { Row["DEF"] = value; }
        }

        /// <summary>
        ///属性英文标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ENU
        {
            get
            {
                if (Row.IsNull("ENU"))
                    return "";
                else
                    return (string)Row["ENU"];
            }
            set { Row["ENU"] = value; }
        }

        /// <summary>
        ///属性德文标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string DEU
        {
            get
            {
                if (Row.IsNull("DEU"))
                    return "";
                else
                    return (string)Row["DEU"];
            }
            set { Row["DEU"] = value; }
        }

        /// <summary>
        ///属性法文标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string FRA
        {
            get
            {
                if (Row.IsNull("FRA"))
                    return "";
                else
                    return (string)Row["FRA"];
            }
            set { Row["FRA"] = value; }
        }

        /// <summary>
        ///属性日文标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string JPN
        {
            get
            {
                if (Row.IsNull("JPN"))
                    return "";
                else
                    return (string)Row["JPN"];
            }
            set { Row["JPN"] = value; }
        }

        /// <summary>
        ///属性中文简体标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string CHS
        {
            get
            {
                if (Row.IsNull("CHS"))
                    return "";
                else
                    return (string)Row["CHS"];
            }
            set { Row["CHS"] = value; }
        }

        /// <summary>
        ///属性葡文标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string PTB
        {
            get
            {
                if (Row.IsNull("PTB"))
                    return "";
                else
                    return (string)Row["PTB"];
            }
            set { Row["PTB"] = value; }
        }

        /// <summary>
        ///属性西文标
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ESP
        {
            get
            {
                if (Row.IsNull("ESP"))
                    return "";
                else
                    return (string)Row["ESP"];
            }
            set { Row["ESP"] = value; }
        }

        /// <summary>
        ///属性中文繁体标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string CHT
        {
            get
            {
                if (Row.IsNull("CHT"))
                    return "";
                else
                    return (string)Row["CHT"];
            }
            set { Row["CHT"] = value; }
        }

        /// <summary>
        ///属性俄文标题
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string RUS
        {
            get
            {
                if (Row.IsNull("RUS"))
                    return "";
                else
                    return (string)Row["RUS"];
            }
            set { Row["RUS"] = value; }
        }

        #endregion

        /// <summary>   LoadData   </summary>
        public void LoadData()
        {
            // Selects the same fifteen columns the constructor declares, filtered by the single
            // @METAATTRIBUTES_IDN parameter. That parameter's value comes from the current row's
            // id property.
            string sql =
                " select " +
                "[METAATTRIBUTES_IDN]" +
                "," + "[ATTRNAME]" +
                "," + "[LENGTH]" +
                "," + "[DATATYPE]" +
                "," + "[DISPLAYMASK]" +
                "," + "[DEF]" +
                "," + "[ENU]" +
                "," + "[DEU]" +
                "," + "[FRA]" +
                "," + "[JPN]" +
                "," + "[CHS]" +
                "," + "[PTB]" +
                "," + "[ESP]" +
                "," + "[CHT]" +
                "," + "[RUS]" +
                " from " + "METAATTRIBUTES" + "" +
                " where [METAATTRIBUTES_IDN]=@METAATTRIBUTES_IDN  " +
                "";
            // The parameter list is "name,type" pairs. Each pair is matched by position to the
            // values that follow in the GetDataTable call.
            string paraTypes =
                "@METAATTRIBUTES_IDN,int";

            DataTable dt = this.Connection.GetDataTable(sql, paraTypes, this.METAATTRIBUTES_IDN);
            DataRowCollection drc = dt.Rows;
            // No match, for example id -1 on a fresh object, throws a localized "no object" error
            // and leaves the current Row unchanged.
            if (drc.Count == 0)
            {
                throw new Exception(ResourceLib.GetString("METAOBJRELATIONS.NoObject", typeof(SvBasicFrm)));
            }
            // Replaces the whole Row with the first fetched row, so any values set before loading
            // are dropped. From here on, the row belongs to the table GetDataTable returned.
            this.Row = drc[0];
        }

        /// <summary>   Save   </summary>
        public void Save(bool upDate)
        {
            // The insert leaves out METAATTRIBUTES_IDN, so this code never writes the key on
            // insert. The Row's id is also not updated after the insert.
            string insertSql =
                " insert " +
                "METAATTRIBUTES" +
                "([ATTRNAME]" +
                ",[LENGTH]" +
                ",[DATATYPE]" +
                ",[DISPLAYMASK]" +
                ",[DEF]" +
                ",[ENU]" +
                ",[DEU]" +
                ",[FRA]" +
                ",[JPN]" +
                ",[CHS]" +
                ",[PTB]" +
                ",[ESP]" +
                ",[CHT]" +
                ",[RUS]" +
            ")" +
                "values" +
            "(" +
                "@ATTRNAME" +
                ",@LENGTH" +
                ",@DATATYPE" +
                ",@DISPLAYMASK" +
                ",@DEF" +
                ",@ENU" +
                ",@DEU" +
                ",@FRA" +
                ",@JPN" +
                ",@CHS" +
                ",@PTB" +
                ",@ESP" +
                ",@CHT" +
                ",@RUS" +
            ")" +
                "";
            // Updates every column except the key, matched by the row's current
            // METAATTRIBUTES_IDN. With the default -1, it changes no row unless such an id exists.
            string updateSql =
                "update " +
                "METAATTRIBUTES" +
                " set " +
                "[ATTRNAME]=@ATTRNAME" +
                ",[LENGTH]=@LENGTH" +
                ",[DATATYPE]=@DATATYPE" +
                ",[DISPLAYMASK]=@DISPLAYMASK" +
                ",[DEF]=@DEF" +
                ",[ENU]=@ENU" +
                ",[DEU]=@DEU" +
                ",[FRA]=@FRA" +
                ",[JPN]=@JPN" +
                ",[CHS]=@CHS" +
                ",[PTB]=@PTB" +
                ",[ESP]=@ESP" +
                ",[CHT]=@CHT" +
                ",[RUS]=@RUS" +
                " where METAATTRIBUTES_IDN=@METAATTRIBUTES_IDN";

            // The fourteen pairs line up by position with the fourteen Row values passed below.
            // Adding a column means changing the SQL text, this list and the argument list
            // together, in the same order.
            string insertParaTypes =
                "@ATTRNAME,varchar;@LENGTH,int;@DATATYPE,varchar;@DISPLAYMASK,varchar;@DEF,varchar;@ENU,varchar;@DEU,varchar;@FRA,varchar;@JPN,varchar;@CHS,varchar;@PTB,varchar;@ESP,varchar;@CHT,varchar;@RUS,varchar"
                ;
            // This list is the insert list plus the key, placed last because the key is used in
            // the WHERE clause and is passed last.
            string updateParaTypes =
                "@ATTRNAME,varchar;@LENGTH,int;@DATATYPE,varchar;@DISPLAYMASK,varchar;@DEF,varchar;@ENU,varchar;@DEU,varchar;@FRA,varchar;@JPN,varchar;@CHS,varchar;@PTB,varchar;@ESP,varchar;@CHT,varchar;@RUS,varchar;@METAATTRIBUTES_IDN,int"
                ;
            // Every Save runs its one statement inside its own transaction. Commit happens only
            // when ExecuteNonQuery returns, and any exception rolls back first.
            Connection.BeginTransaction();
            try
            {
                // The caller decides the mode: true updates the row with the current id, false
                // inserts a new one. Nothing checks whether the row already exists.
                if (upDate)
                {
                    this.Connection.ExecuteNonQuery(updateSql, updateParaTypes,
                                Row["ATTRNAME"],
                                Row["LENGTH"],
                                Row["DATATYPE"],
                                Row["DISPLAYMASK"],
                                Row["DEF"],
                                Row["ENU"],
                                Row["DEU"],
                                Row["FRA"],
                                Row["JPN"],
                                Row["CHS"],
                                Row["PTB"],
                                Row["ESP"],
                                Row["CHT"],
                                Row["RUS"],
                                Row["METAATTRIBUTES_IDN"]
                        );
                }
                else
                {
                    // Values are read straight from Row, not through the typed getters. A column
                    // never set is passed as DBNull rather than as the getter's default of "" or
                    // 0.
                    this.Connection.ExecuteNonQuery(insertSql, insertParaTypes,
                                Row["ATTRNAME"],
                                Row["LENGTH"],
                                Row["DATATYPE"],
                                Row["DISPLAYMASK"],
                                Row["DEF"],
                                Row["ENU"],
                                Row["DEU"],
                                Row["FRA"],
                                Row["JPN"],
                                Row["CHS"],
                                Row["PTB"],
                                Row["ESP"],
                                Row["CHT"],
                                Row["RUS"]
                                );
                }
                Connection.Commit();
            }
            catch (Exception t)
            {
                // Rolls back before rethrowing, so the exception still reaches the caller after
                // the transaction is undone.
                Connection.Roback();
                throw t;
            }
        }

        /// <summary> Delete  </summary>         
        public void Delete(String[] SelectID, bool isString)
        {
            string sql = "";
            string listID = "";
            // With isString false, the ids are treated as integers; with true, each one becomes a
            // quoted SQL literal. In both cases the list is put straight into the SQL text, not
            // bound as a parameter.
            if (!isString)
            {
                // int.Parse checks and normalizes each id before any SQL runs. For example, {"3",
                // " 7"} becomes "3,7", since surrounding white space is accepted, and an entry
                // such as "x" throws FormatException with nothing deleted.
                string[] ids = new string[SelectID.Length];
                for (int idx = 0; idx < SelectID.Length; idx++)
                    ids[idx] = int.Parse(SelectID[idx]).ToString();
                // The joined ids replace the @listID text, giving for example "delete
                // METAATTRIBUTES where [METAATTRIBUTES_IDN] in (3,7)".
                listID = string.Join(",", ids);
                sql = "delete METAATTRIBUTES where [METAATTRIBUTES_IDN] in (@listID)";
                sql = sql.Replace("@listID", listID);
            }
            else
            {
                // Doubling each single quote keeps a value inside its SQL string literal, so
                // O'Brien becomes O''Brien. Null entries stay null and are passed on as they are.
                string[] quoted = new string[SelectID.Length];
                for (int idx = 0; idx < SelectID.Length; idx++)
                    quoted[idx] = SelectID[idx] == null ? null : SelectID[idx].Replace("'", "''");
                // StringIO.DotFormatFromArray receives the escaped values with a comma separator
                // and a single quote on each side. Its result replaces @listID in the same way as
                // in the integer branch.
                listID = StringIO.DotFormatFromArray(quoted, ',', "'", "'"); ;
                sql = "delete METAATTRIBUTES where [METAATTRIBUTES_IDN] in (@listID)";
                sql = sql.Replace("@listID", listID);
            }
            // Unlike Save, the delete runs without a transaction of its own, as one statement over
            // every listed id.
            this.Connection.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Single-id overload. It wraps the id in a one-element array, so the parsing, quoting and
        /// SQL rules of the array version all apply to it too.
        /// </summary>
        public void Delete(String SelectTheID, bool isString)
        {
            string[] s = new string[1];
            s[0] = SelectTheID;
            this.Delete(s, isString);
        }
    }
}
