/*
 * Holds the SQL Server version of BaseOperator, plus SVSqlData, which builds T-SQL text fragments.
 * SqlOperator opens its connection in the constructor and reuses one SqlCommand for every call,
 * setting its text and connection each time, so calls on one instance must not overlap.
 * BeginTransaction puts a transaction on that shared command, so later calls run inside it until
 * Commit or Roback. The parameterized overloads parse a "name,type;name,type" string into
 * SqlParameters, which are matched by position to the values array.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PublicResource;
using System.Text;

namespace DataAccess
{
    public class SVSqlData : SVData
    {
        public SVSqlData()
        { }
        public override string GetTimeCompare(string fieldStr, string ExistStr)
        {
            // fieldStr should end with a comparison operator. For example, ("t >=", v) yields "t
            // >= convert(datetime, 'v', 21) ", where style 21 reads text in yyyy-mm-dd
            // hh:mi:ss.mmm form.
            return string.Format("{0} convert(datetime, '{1}', 21) ", fieldStr, ExistStr);
        }

        public override string GetNotinStr() 
        {
            return "not in";
        }

        public override string GetIsnullStr(string fieldStr, string valueStr) 
        {
            // The value goes inside single quotes exactly as given, so ("name", "x") yields
            // "isnull(name, 'x')".
            return string.Format("isnull({0}, '{1}')", fieldStr, valueStr);
        }

        public override string GetIsnullStr(string fieldStr, double valueStr)
        {
            // The double is formatted with the invariant culture, so 1.5 is always written as
            // "1.5" whatever the current culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "isnull({0}, {1})", fieldStr, valueStr);
        }
    }

	public class SqlOperator:BaseOperator
	{
		private SqlCommand cmd=null;
		private SqlTransaction tran=null;

		public SqlOperator(string connectstring)
		{
			// The connection stays open from here until Close is called.
			DBConnection = new SqlConnection(connectstring);

			DBConnection.Open();
			cmd=new SqlCommand();
		}

		private SqlConnection GetCon()
		{
			return (SqlConnection)this.DBConnection; 
		}

		public override object ExecuteScalar(string sql)
		{
			cmd.Connection = GetCon();
			cmd.CommandText = sql;
			return cmd.ExecuteScalar();
		}


		/// <summary>
		/// 检查数据库打开状态，否则打开链接
		/// </summary>
		public override void CheckConnectionIsOpen()
		{
			// Only the Closed state triggers a reopen; other states are left as they are.
			if(GetCon()==null||GetCon().State==ConnectionState.Closed)
				GetCon().Open() ;
		}
	
		public override int ExecuteNonQuery(string sql)
		{
			cmd.Connection = GetCon();
			cmd.CommandText =sql ;
			try
			{
				return cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				// The new exception's message is the original message followed by the SQL text,
				// and the original exception is not attached.
				throw new Exception( e.Message + "  sql:" + sql );
			}
		}

		public override int ExecuteNonQuery(string sql, string paramlist,params object[] values )
		{
			// For example, "@id,Int;@name,VarChar" with values (5, "a") sets @id to 5 and @name to
			// "a".
			IDbDataParameter[] parameterslist=GetParameters(paramlist,values);
			return ExecuteNonQuery(sql,parameterslist);
		}

		public override int ExecuteNonQuery(string sql,IDbDataParameter[] Parameters)
		{
			cmd.Connection = GetCon();
			cmd.CommandText=sql;
			// Clearing is needed because the shared command still holds the parameters of the
			// previous call.
			cmd.Parameters.Clear();
			// Each element must be a SqlParameter, or the cast in foreach throws.
			foreach(SqlParameter para in Parameters) cmd.Parameters.Add(para);
			try
			{
				return cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw new Exception( e.Message + "  sql:" + sql );
			}
		}

		public override IDataReader ExecuteReader(string sql)
		{
			cmd.Connection=GetCon();
			cmd.CommandText=sql;
			// This overload does not clear cmd.Parameters, so any left from an earlier call stay
			// attached.
			return cmd.ExecuteReader();
		}

		public override IDataReader ExecuteReader(string sql,string paramlist,params object[] values)
		{
			IDbDataParameter[] parameterslist=GetParameters(paramlist,values);
			return ExecuteReader(sql,parameterslist);
		}

		public override IDataReader ExecuteReader(string sql,IDbDataParameter[] Parameters)
		{
			cmd.Connection=GetCon();
			cmd.CommandText=sql;
			cmd.Parameters.Clear();
			foreach(SqlParameter para in Parameters) cmd.Parameters.Add(para);
			try
			{
				return cmd.ExecuteReader();
			}
			catch (Exception e)
			{
				throw new Exception( e.Message + "  sql:" + sql );
			}
		}

	    /// <summary>
	    /// 开始事务 其后的动作都再事务范围内 在事务中进行的SqlCommand不会被其他Command执行 
	    /// 应该在本Operator内执行完所有的事务指令
	    /// </summary>
		public override void BeginTransaction()
		{
			// The transaction is stored on the shared command, so every later call on this
			// instance joins it. Commit and Roback need this call first, because tran is null
			// until then.
			tran= GetCon().BeginTransaction();	//建立一个数据库事务对象tran
			cmd.Transaction=tran;			//在命令上执行对象
		}

		public override void Close()
		{
			GetCon().Close();
		}

		public override void FillDataSet(DataSet ds, string sql, string tableName )
		{
			cmd.CommandText=sql;
			cmd.Connection= GetCon();
			// The 60-second timeout stays on the shared command and so also applies to later
			// ExecuteNonQuery and ExecuteReader calls.
			cmd.CommandTimeout=60;
			SqlDataAdapter adpt=new SqlDataAdapter(cmd);
			try
			{
				// The connection is already open, so Fill leaves it open afterwards.
				adpt.Fill(ds, tableName );
			}
			catch (Exception e)
			{
				throw new Exception( e.Message + "  sql:" + sql );
			}
		}

		public override void FillDataSet(DataSet ds, string sql, string tableName, string paramlist,params object[] values)
		{
			cmd.CommandText=sql;
			cmd.Connection= GetCon();
			cmd.CommandTimeout=60;
			// Replaces whatever parameters the shared command held with those parsed from
			// paramlist.
			ApplyParameter(cmd,paramlist,values);
			SqlDataAdapter adpt=new SqlDataAdapter(cmd);
			try
			{
				adpt.Fill(ds, tableName );
			}
			catch (Exception e)
			{
				throw new Exception( e.Message + "  sql:" + sql );
			}
		}

		public override DataTable GetDataTable(string sql)
		{
			cmd.CommandText=sql;
			cmd.Connection= GetCon();
			cmd.CommandTimeout=60;
			SqlDataAdapter adpt=new SqlDataAdapter(cmd);
			DataTable tbl= new DataTable();
			try
			{
				adpt.Fill(tbl);
				return tbl;
			}
			catch (Exception e)
			{
				throw new Exception( e.Message + "  sql:" + sql );
			}
		}

		public override DataTable GetDataTable(string sql, string paramlist,params object[] values)
		{
			cmd.CommandText=sql;
			cmd.Connection= GetCon();
			cmd.CommandTimeout=60;
			ApplyParameter(cmd,paramlist,values);
			SqlDataAdapter adpt=new SqlDataAdapter(cmd);
			DataTable tbl= new DataTable();
			try
			{
				adpt.Fill(tbl);
				return tbl;
			}
			catch (Exception e)
			{
				throw new Exception( e.Message + "  sql:" + sql );
			}
		}

		public override void Commit()
		{
			tran.Commit();
		}

		public override void Roback()
		{
			tran.Rollback();
		}

        /// <summary>
        /// 构造参数
        /// </summary>
        /// <param name="paras"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private IDbDataParameter[] GetParameters( string paras, object[] values)
        {
            // A trailing ";" is rejected, and so is any entry without a comma. Only the first two
            // comma-separated parts of an entry are used. values must have at least as many items
            // as there are entries, or indexing throws; extra values are ignored.
            if ( paras.EndsWith( ";" ) ) throw new Exception( ResourceLib.GetString("SqlOperator.GetParameters.msg1", typeof(DataAccessFrm)) );
            string[] paralist = paras.Split( ';' );
            SqlParameter[] parameterslist = new SqlParameter[paralist.Length];
            for ( int i = 0; i < paralist.Length; i++ )
            {
                if ( paralist[i].IndexOf( "," ) == -1 ) throw new Exception( ResourceLib.GetString("SqlOperator.GetParameters.msg2", typeof(DataAccessFrm)) );
                string[] para = paralist[i].Split( ',' );
                SqlParameter parameter = new SqlParameter( para[0], GetDbType( para[1] ) );
                parameter.Value = values[i];
                parameterslist[i] = parameter;
            }
            return parameterslist;
        }

        /// <summary>
        /// DbType格式转换
        /// </summary>
        /// <param name="cType"></param>
        /// <returns></returns>
        private SqlDbType GetDbType( string cType )
        {
            try
            {
                // Parsing ignores case, so "varchar" gives SqlDbType.VarChar. An unknown name is
                // rethrown with a localized message prefix.
                return ( SqlDbType )Enum.Parse( typeof( SqlDbType ), cType, true );
            }
            catch ( Exception er )
            {
                throw new Exception( ResourceLib.GetString("SqlOperator.GetParameters.msg3", typeof(DataAccessFrm)) + er.Message);
            }
        }

        /// <summary>
        /// 应用参数到命令上
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="paramlist"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private void ApplyParameter( SqlCommand cmd, string paramlist,params object[] values )
        {
            // Clearing first keeps parameters from the shared command's last call from being added
            // twice.
            cmd.Parameters.Clear();

            //command paramters
            IDbDataParameter[] dataParameters = GetParameters(paramlist,values);

            foreach (IDbDataParameter dataParameter in dataParameters)
            {
                cmd.Parameters.Add(dataParameter);
            }
        }
	}
}
