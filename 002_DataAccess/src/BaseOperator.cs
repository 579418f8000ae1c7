using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using PublicResource;


namespace DataAccess
{
	/// <summary>
	/// 数据基础类，提供数据库访问操作
	/// </summary>
	public abstract class BaseOperator
	{
		/// <summary>
		/// 数据库访问的Connection对象
		/// </summary>
		public IDbConnection DBConnection = null;

		/// <summary>
		/// 检查数据库打开状态，否则打开链接
		/// </summary>
		public abstract void CheckConnectionIsOpen();

	    /// <summary>
	    /// 执行不返回结果集的sql
	    /// </summary>
	    /// <param name="sql"></param>
	    /// <returns></returns>
	    public abstract int ExecuteNonQuery( string sql );

	    /// <summary>
	    /// 执行含参数的non query 语句或存储过程
	    /// </summary>
	    /// <param name="sql">要执行的sql</param>
	    /// <param name="paramlist">参数结构</param>
	    /// <param name="values">参数值</param>
	    /// <returns></returns>
	    public abstract int ExecuteNonQuery( string sql, string paramlist, params object[] values );

	    /// <summary>
		/// 执行含参数的non query 语句或存储过程
	    /// </summary>
	    /// <param name="sql">要执行的sql</param>
	    /// <param name="Parameters">参数列表</param>
	    /// <returns></returns>
	    public abstract int ExecuteNonQuery( string sql, IDbDataParameter[] Parameters );

	    /// <summary>
	    /// 返回结果集构成的Datatable
	    /// </summary>
	    /// <param name="sql"></param>
	    /// <returns></returns>
	    public abstract DataTable GetDataTable( string sql );

	    /// <summary>
	    /// 返回结果集构成的DataTable
	    /// </summary>
	    /// <param name="sql">要执行的sql</param>
	    /// <param name="paramlist">参数结构</param>
	    /// <param name="values">参数值</param>
	    /// <returns></returns>
	    public abstract DataTable GetDataTable( string sql, string paramlist, params object[] values );

	    /// <summary>
	    /// 返回结果集构成的Dataset,指定表名
	    /// </summary>
	    /// <param name="sql"></param>
	    /// <param name="tableName"></param>
	    /// <returns></returns>
	    public abstract void FillDataSet( DataSet ds, string sql, string tableName );

	    /// <summary>
	    /// 返回结构集构成的Dataset,指定表名
	    /// </summary> 
	    /// <param name="sql">要执行的sql</param>
	    /// <param name="paramlist">参数结构</param>
	    /// <param name="values">参数值</param>
	    /// <returns></returns>
	    public abstract void FillDataSet( DataSet ds, string sql, string tableName, string paramlist, params object[] values );
	      
	    /// <summary>
	    /// 返回第一行第一列sql数据
	    /// </summary>
	    /// <param name="sql">要执行的sql</param>
	    /// <returns></returns>
	    public abstract object ExecuteScalar( string sql );

	    /// <summary>
	    /// 执行sql返回读取器
	    /// </summary>
	    /// <param name="sql"></param>
	    /// <returns></returns>
	    public abstract IDataReader ExecuteReader( string sql );

	    /// <summary>
	    /// 执行含参数的sql并返回读出器
	    /// </summary>
	    /// <param name="sql">要执行的sql</param>
	    /// <param name="paramlist">参数结构</param>
	    /// <param name="values">参数值</param>
	    /// <returns></returns>
	    public abstract IDataReader ExecuteReader( string sql, string paramlist, params object[] values );

	    /// <summary>
	    /// 执行含参数的sql并返回读出器
	    /// </summary>
	    /// <param name="sql">要执行的sql</param>
	    /// <param name="Parameters">参数列表</param>
	    /// <returns></returns>
	    public abstract IDataReader ExecuteReader( string sql, IDbDataParameter[] Parameters );

	    /// <summary>
	    /// 开始事务 其后的动作都再事务范围内
	    /// </summary>
	    public abstract void BeginTransaction();

	    /// <summary>
	    /// 提交事务
	    /// </summary>
	    public abstract void Commit();

	    /// <summary>
	    /// 回滚事务
	    /// </summary>
	    public abstract void Roback();

	    /// <summary>
	    /// 关闭数据库链接 (如果配置为独立数据库访问，则不应在窗体上调用这个方法)
	    /// </summary>
	    public abstract void Close();

        /// <summary>
        /// 得到数据库操作对象
        /// </summary>
        /// <returns></returns>

        public static BaseOperator GetDataAccessObjectInstance()
        {
            // Only SQL Server is supported; any other configured type throws.
            DBTypeEnum dbt = DBCommon.GetDBType();
            if (dbt == DBTypeEnum.SqlServer)
            {
                // The SqlOperator constructor opens its connection at once, so every caller owns
                // an open connection and must call Close.
                return new SqlOperator(DBCommon.GetDBConnectionString());
            }
            throw new Exception("Error:GetDataAccessObjectInstance()No constring");
        }
	}
}
