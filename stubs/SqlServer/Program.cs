// Stand-in for Microsoft SQL Server (stubs/SqlServer). SQL Server can't be had here, so this
// program listens for TDS on 127.0.0.1 (port 1433, or --port N) and runs what the project's
// SqlClient code sends on PostgreSQL (--pg "<Npgsql connection string>" names the server and the
// role that sets it up). At start it creates the database SVDesktopManager and, when that is
// empty or was made from another version of the schema script 009_nordaRex/sql/SVDesktopManager.sql
// (--schema FILE), (re)makes its tables by running the script through the same T-SQL translation
// as every other batch. A SQL login is passed on to PostgreSQL as role and password; database
// master is PostgreSQL's database postgres.
// --trace prints each batch and its PostgreSQL form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
    static class Program
    {
        public const string ServerName = "SQLSTANDIN";
        public const string Database = "SVDesktopManager";
        static NpgsqlConnectionStringBuilder _pg;
        static bool _trace;
        /// <summary>Lower-case name -> the spelling of the schema script, for column and table names in replies.</summary>
        public static readonly Dictionary<string, string> Spelling = new Dictionary<string, string>();

        static int Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = 1433;
            string pg = "Host=127.0.0.1;Port=5432;Username=sa;Password=sa";
            string schema = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--pg") pg = args[++i];
                else if (args[i] == "--schema") schema = args[++i];
                else if (args[i] == "--trace") _trace = true;
                else { Console.Error.WriteLine("usage: SqlServerStandIn [--port 1433] [--pg \"Host=..;Username=..;Password=..\"] [--schema SVDesktopManager.sql] [--trace]"); return 2; }
            }
            _pg = new NpgsqlConnectionStringBuilder(pg) { Pooling = false };
            schema ??= FindSchema();
            try { Prepare(schema); }
            catch (Exception e) { Console.Error.WriteLine("setting up PostgreSQL failed: " + e.Message); return 1; }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Log("listening on 127.0.0.1:" + port + ", PostgreSQL " + _pg.Host + ":" + _pg.Port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => { using (client) new Session(client.GetStream()).Run(); }) { IsBackground = true }.Start();
            }
        }

        static string FindSchema()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                var f = Path.Combine(d.FullName, "009_nordaRex", "sql", "SVDesktopManager.sql");
                if (File.Exists(f)) return f;
            }
            return null;
        }

        public static NpgsqlConnection OpenPostgres(string user, string password, string database)
        {
            var b = new NpgsqlConnectionStringBuilder(_pg.ConnectionString)
            {
                Database = database.Equals("master", StringComparison.OrdinalIgnoreCase) ? "postgres" : database,
                Options = "-c DateStyle=ISO,MDY",
                IncludeErrorDetail = true,
            };
            if (!string.IsNullOrEmpty(user)) { b.Username = user; b.Password = password; }
            var c = new NpgsqlConnection(b.ConnectionString);
            c.Open();
            return c;
        }

        /// <summary>Creates the database, the helper objects of Setup.sql, and the schema when the database is empty.</summary>
        static void Prepare(string schema)
        {
            string setup = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Setup.sql"));
            using (var c = OpenPostgres(null, null, "master"))
            {
                using (var cmd = new NpgsqlCommand("select count(*) from pg_database where datname = @d", c))
                {
                    cmd.Parameters.AddWithValue("d", Database);
                    if ((long)cmd.ExecuteScalar() == 0)
                        new NpgsqlCommand("create database \"" + Database + "\"", c).ExecuteNonQuery();
                }
                new NpgsqlCommand(setup, c).ExecuteNonQuery();
            }
            if (schema == null) { Log("no schema script found"); return; }
            string script = File.ReadAllText(schema);
            foreach (var t in TSql.Lex(script))
                if ((t.Kind == Tok.Word || t.Kind == Tok.Quoted) && !Spelling.ContainsKey(t.Text.ToLowerInvariant()))
                    Spelling[t.Text.ToLowerInvariant()] = t.Text;
            using (var c = OpenPostgres(null, null, Database))
            {
                new NpgsqlCommand(setup, c).ExecuteNonQuery();
                string hash = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(script)));
                if (hash.Equals(new NpgsqlCommand("select max(hash) from tsql_schema", c).ExecuteScalar())) return;
                Log("creating the schema from " + schema);
                new NpgsqlCommand("begin", c).ExecuteNonQuery();
                var tables = (long)new NpgsqlCommand("select count(*) from information_schema.tables where table_schema = current_schema() and table_type = 'BASE TABLE' and table_name not like 'tsql\\_%'", c).ExecuteScalar();
                if (tables > 0)
                {
                    // The script has changed since the tables were made: the database is made anew.
                    new NpgsqlCommand("drop schema public cascade; create schema public", c).ExecuteNonQuery();
                    new NpgsqlCommand(setup, c).ExecuteNonQuery();
                }
                var session = new Session(c);
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (!session.RunBatch(batch, new Dictionary<string, object>(), 0xFD))
                    {
                        new NpgsqlCommand("rollback", c).ExecuteNonQuery();
                        throw new Exception("schema script: " + string.Join("; ", session.Errors));
                    }
                new NpgsqlCommand("delete from tsql_schema; insert into tsql_schema values('" + hash + "'); commit", c).ExecuteNonQuery();
            }
        }

        public static void Log(string s) { lock (Console.Error) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + s); }
        public static void Trace(string s) { if (_trace) Log(s); }
    }
}
