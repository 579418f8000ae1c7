/*
 * Wraps one SQL Server connection. The server, user and password come from the local machine
 * registry, and the database name is fixed. Open must run before any Execute or Read method, since
 * those use the connection that Open creates. Close, also reached through Dispose, closes and
 * disposes the connection and swallows any error. SqlServerInfo builds the connection string,
 * including pool sizes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Data;

namespace DMS.Common
{
    public class SqlServerConnection : IDisposable
    {
        private const string _sourcekey = "DBServer";
        private const string _useridkey = "Name";
        private const string _passwordkey = "PassWord";
        private const string _database = "SVDesktopManager";

        /// <summary>
        /// This is the default registry path. The constructor switches to the Wow6432Node path when
        /// a SysWOW64 folder exists beside system32.
        /// </summary>
        private string _subkey = @"Software\DorbeBex\information";

        private SqlConnection conn;

      

        private bool _opened = false;

        public bool Opened
        {
            set { _opened = value; }
            get { return _opened; }
        }

        private bool _closeed = true;

        public bool Closeed
        {
            set { _closeed = value; }
            get { return _closeed; }
        }

        public SqlServerConnection()
        {
            string sysdir = System.Environment.SystemDirectory;
            // Looks for SysWOW64 by replacing "system32" in the system directory path with it.
            if (System.IO.Directory.Exists(sysdir.Replace("system32", "SysWOW64")))
            {
                _subkey = @"SOFTWARE\Wow6432Node\DorbeBex\information";
            }
        }

        public void Open()
        {
            // The key is opened read-only; a missing key gives a null key and
            // GetValue throws.
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(_subkey, false);
            // Each value is cast to string, so a value stored as a non-string registry type throws
            // InvalidCastException; a missing value gives null.
            string sourcename = (string)regkey.GetValue(_sourcekey);
            string serveruser = (string)regkey.GetValue(_useridkey);
            string serverpassword = (string)regkey.GetValue(_passwordkey);
            regkey.Close();

            conn = new SqlConnection(new SqlServerInfo(sourcename, _database, serveruser, serverpassword).ToConnectionString());
            conn.Open();
            // Both flags are plain public fields that outside code can also set, so they only
            // mirror the calls to Open and Close.
            _opened = true;
            _closeed = false;
        }

        public int ExecuteNonQuery(string sql)
        {
            SqlCommand com = new SqlCommand(sql, conn);
            return com.ExecuteNonQuery();
        }

        public int ExecuteNonQuery(string sql, SqlParameter[] parms)
        {
            SqlCommand com = new SqlCommand(sql, conn);
            com.Parameters.AddRange(parms);
            int res = com.ExecuteNonQuery();
            // Clearing releases the SqlParameter objects from this command. An SqlParameter can
            // belong to only one parameter collection at a time, so the same array can then be
            // added to another command.
            com.Parameters.Clear();
            return res;
        }

        public object ExecuteScalar(string sql)
        {
            SqlCommand com = new SqlCommand(sql, conn);
            return com.ExecuteScalar();
        }

        public DataSet ReadDataSet(string sql)
        {
            DataSet ds = new DataSet();            
            SqlDataAdapter adap = new SqlDataAdapter(sql, conn);
            // Fill opens and closes the connection itself when it is closed; otherwise it uses the
            // open connection as is.
            adap.Fill(ds);            
            return ds;
        }

        public DataTable ReadDataTable(string sql)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter adap = new SqlDataAdapter(sql, conn);
            adap.Fill(dt);
            return dt;
        }

        public void Close()
        {
            try
            {
                // Any exception is swallowed and the flags keep their values. One example is conn
                // being null because Open was never called or failed.
                conn.Close();
                _opened = false;
                _closeed = true;
                conn.Dispose();
            }
            catch
            {
            }
        }
        public void Dispose()
        {
            Close();
        }
    }

    public class SqlServerInfo
    {
        private string _source;
        private string _database;
        private string _userid;
        private string _password;
        /// <summary>
        /// These defaults apply with the four-argument constructor: at most 1000 and at least 5
        /// pooled connections.
        /// </summary>
        private int _maxpoolsize = 1000;
        private int _minpoolsize = 5;

        public int MaxPoolSize
        {
            set { _maxpoolsize = value; }
        }

        public int MinPoolSize
        {
            set { _minpoolsize = value; }
        }


        public SqlServerInfo(string source, string database, string userid, string password)
        {
            _source = source;
            _database = database;
            _userid = userid;
            _password = password;
        }

        public SqlServerInfo(string source, string database, string userid, string password, int maxpoolsize, int minpoolsize)
            : this(source, database, userid, password)
        {
            _maxpoolsize = maxpoolsize;
            _minpoolsize = minpoolsize;
        }

        public string ToConnectionString()
        {
            string str = "Data Source={0};Initial Catalog={1};User ID={2};Password={3};Min Pool Size={4};Max Pool Size={5}";
            // For example, with source "srv" and user "u" this gives "Data Source=srv;Initial
            // Catalog=…;User ID=u;Password=…;Min Pool Size=5;Max Pool Size=1000".
            str = String.Format(str, _source, _database, _userid, _password, _minpoolsize, _maxpoolsize);
            return str;
        }

        /// <summary>
        /// Lets a SqlServerInfo be passed wherever a connection string is expected; a null info
        /// throws NullReferenceException.
        /// </summary>
        public static implicit operator string(SqlServerInfo info)
        {
            return info.ToConnectionString();
        }

    }
}
