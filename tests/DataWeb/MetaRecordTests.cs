/*
 * Checks how the meta record classes build their Delete statements, using Recorder, an operator
 * that keeps the last SQL, parameter list and values instead of running them. METAOBJECTS keeps
 * only the numeric ids or quotes string ids. METAATTRIBUTES throws on a non-numeric id before any
 * SQL is built. The relation classes bind ids as typed parameters.
 */
using System;
using System.Data;
using DataAccess;
using Web.DataObjects;
using Xunit;

namespace DataWeb.Tests
{
    // C12: the three rules of the 018 Delete variants, on an operator that records the SQL.
    public class MetaRecordTests
    {
        /// <summary>
        /// Only the two ExecuteNonQuery overloads Delete uses record anything; every read throws
        /// NotSupportedException, so a Delete that queried first would fail the test. Transaction
        /// calls and Close do nothing.
        /// </summary>
        class Recorder : BaseOperator
        {
            public string Sql, Params;
            public object[] Values;
            public override int ExecuteNonQuery(string sql) { Sql = sql; return 1; }
            public override int ExecuteNonQuery(string sql, string paramlist, params object[] values) { Sql = sql; Params = paramlist; Values = values; return 1; }
            /// <summary>
            /// Left empty so Delete never needs a real connection.
            /// </summary>
            public override void CheckConnectionIsOpen() { }
            public override int ExecuteNonQuery(string sql, IDbDataParameter[] p) { throw new NotSupportedException(); }
            public override DataTable GetDataTable(string sql) { throw new NotSupportedException(); }
            public override DataTable GetDataTable(string sql, string p, params object[] v) { throw new NotSupportedException(); }
            public override void FillDataSet(DataSet ds, string sql, string t) { throw new NotSupportedException(); }
            public override void FillDataSet(DataSet ds, string sql, string t, string p, params object[] v) { throw new NotSupportedException(); }
            public override object ExecuteScalar(string sql) { throw new NotSupportedException(); }
            public override IDataReader ExecuteReader(string sql) { throw new NotSupportedException(); }
            public override IDataReader ExecuteReader(string sql, string p, params object[] v) { throw new NotSupportedException(); }
            public override IDataReader ExecuteReader(string sql, IDbDataParameter[] p) { throw new NotSupportedException(); }
            public override void BeginTransaction() { }
            public override void Commit() { }
            public override void Roback() { }
            public override void Close() { }
        }

        [Fact]
        public void MetaObjectsDropsNonNumericIdsAndQuotesStrings()
        {
            Recorder r = new Recorder();
            // "3, 7" becomes 3 and 7 and "x" is dropped, giving (3,7,12).
            new METAOBJECTS { Connection = r }.Delete(new[] { "3, 7", "x", "12" }, false);
            Assert.Equal("delete METAOBJECTS where [METAOBJECTS_IDN] in (3,7,12)", r.Sql);
            // With the string flag set, the id is quoted and its single quote doubled: a'b becomes
            // 'a''b'.
            new METAOBJECTS { Connection = r }.Delete("a'b", true);
            Assert.Equal("delete METAOBJECTS where [METAOBJECTS_IDN] in ('a''b')", r.Sql);
        }

        [Fact]
        public void MetaAttributesRefusesNonNumericIds()
        {
            Recorder r = new Recorder();
            // "x" throws FormatException before any statement is recorded, so Sql stays null.
            Assert.Throws<FormatException>(() => new METAATTRIBUTES { Connection = r }.Delete(new[] { "1", "x" }, false));
            Assert.Null(r.Sql);
            // Ids are parsed as numbers, so 07 is written as 7.
            new METAATTRIBUTES { Connection = r }.Delete(new[] { "07", "2" }, false);
            Assert.Equal("delete METAATTRIBUTES where [METAATTRIBUTES_IDN] in (7,2)", r.Sql);
        }

        [Fact]
        public void RelationsBindIdsAsParameters()
        {
            Recorder r = new Recorder();
            new METAOBJRELATIONS { Connection = r }.Delete(new[] { "4", "9" }, false);
            // Each id gets its own parameter @ID0, @ID1 and so on, typed int, with the parsed ints
            // as values.
            Assert.Equal("delete METAOBJRELATIONS where [METAOBJRELATIONS_IDN] in (@ID0,@ID1)", r.Sql);
            Assert.Equal("@ID0,int;@ID1,int", r.Params);
            Assert.Equal(new object[] { 4, 9 }, r.Values);
            // With the string flag set, the parameter is varchar and the value stays as given,
            // quote included.
            new METAOBJATTRRELATIONS { Connection = r }.Delete("k'1", true);
            Assert.Equal("@ID0,varchar", r.Params);
            Assert.Equal(new object[] { "k'1" }, r.Values);
        }

        [Fact]
        public void RecordsNeedAConnection()
        {
            // Without a Connection, Delete throws with the NoConnect key, even on METAOBJECTS.
            Assert.Equal("METAOBJRELATIONS.NoConnect", Assert.Throws<Exception>(() => new METAOBJECTS().Delete("1", false)).Message);
        }
    }
}
