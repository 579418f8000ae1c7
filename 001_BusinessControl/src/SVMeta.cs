/*
 * Builds a metadata DataSet with four tables. Two of them are typed subclasses whose rows expose a
 * few columns as properties, and two are plain DataTables that the constructor fills in column by
 * column. AddColumns adds one column per name, all of one type, and returns the table, so calls
 * can be chained into Tables.Add. Languages appends nine language-code names after the given
 * names. Every accessor looks up its table by name, so a table name must match the string used
 * when the table was built, or the lookup yields null.
 */
using System;
using System.Data;

namespace BusinessControl
{
	/// <summary>
	/// 元数据对象的四张表(列同 Web.DataObjects 的各记录类);各 _IDN 以字符串保存,与树节点的 Key 一致
	/// </summary>
	[Serializable]
	public class SVMeta : DataSet
	{
		public SVMeta()
		{
			DataSetName = "SVMeta";
			Tables.Add(new METAOBJRELATIONSDataTable());
			Tables.Add(new METAOBJECTSDataTable());
			// Because AddColumns returns its table, METAOBJATTRRELATIONS is created, given five
			// string columns and added in one step. The next two calls fetch it by name, so its
			// column order is these strings, then the int columns, then three more strings.
			Tables.Add(AddColumns(new DataTable("METAOBJATTRRELATIONS"), typeof(string), "METAOBJATTRRELATIONS_IDN", "METAATTRIBUTES_IDN", "METAOBJRELATIONS_IDN", "TABLENAME", "PARENTTABLE"));
			AddColumns(Tables["METAOBJATTRRELATIONS"], typeof(int), "PKEY", "DISPORDER", "SCAN", "ROLLUP", "TRACKHIST", "IDENTITYATTRIBUTE", "RELATIONSHIPTYPE",
				"REQUIREDATTR", "UNIQUEATTR", "SHOWINSUMMARY", "DISPTYPE", "ISKEY");
			AddColumns(Tables["METAOBJATTRRELATIONS"], typeof(string), "FOREIGNRELATIONSHIP_IDN", "AM_SECTIONS_IDN", "INPUTMASK");
			Tables.Add(AddColumns(new DataTable("METAATTRIBUTES"), typeof(string), "METAATTRIBUTES_IDN", "ATTRNAME"));
			AddColumns(Tables["METAATTRIBUTES"], typeof(int), "LENGTH");
			// Languages("DATATYPE", "DISPLAYMASK", "DEF") gives those three names followed by ENU
			// through RUS. That adds twelve string columns, so METAATTRIBUTES ends with fifteen.
			AddColumns(Tables["METAATTRIBUTES"], typeof(string), Languages("DATATYPE", "DISPLAYMASK", "DEF"));
		}

		public METAOBJRELATIONSDataTable METAOBJRELATIONS { get { return (METAOBJRELATIONSDataTable)Tables["METAOBJRELATIONS"]; } }

		public METAOBJECTSDataTable METAOBJECTS { get { return (METAOBJECTSDataTable)Tables["METAOBJECTS"]; } }

		public DataTable METAOBJATTRRELATIONS { get { return Tables["METAOBJATTRRELATIONS"]; } }

		public DataTable METAATTRIBUTES { get { return Tables["METAATTRIBUTES"]; } }

		/// <summary>
		/// Adds one column of the given type per name, in order. A name already in the table makes
		/// Columns.Add throw DuplicateNameException.
		/// </summary>
		private static DataTable AddColumns(DataTable table, Type type, params string[] names)
		{
			foreach (string name in names)
				table.Columns.Add(name, type);
			return table;
		}

		private static string[] Languages(params string[] first)
		{
			// Example: Languages("DEF") returns a 10-element array, DEF first and then the nine
			// codes. The input names always keep their order and come before the codes.
			string[] langs = { "ENU", "DEU", "FRA", "JPN", "CHS", "PTB", "ESP", "CHT", "RUS" };
			string[] all = new string[first.Length + langs.Length];
			first.CopyTo(all, 0);
			langs.CopyTo(all, first.Length);
			return all;
		}

		[Serializable]
		public class METAOBJRELATIONSDataTable : DataTable
		{
			public METAOBJRELATIONSDataTable() : base("METAOBJRELATIONS")
			{
				AddColumns(this, typeof(string), "METAOBJRELATIONS_IDN", "PARENTREL_IDN", "METAOBJECTS_IDN", "BITMAP");
			}

			public int Count { get { return Rows.Count; } }

			public METAOBJRELATIONSRow this[int index] { get { return (METAOBJRELATIONSRow)Rows[index]; } }

			/// <summary>
			/// GetRowType and NewRowFromBuilder together make every row created in this table a
			/// METAOBJRELATIONSRow, which the indexer's cast relies on.
			/// </summary>
			protected override Type GetRowType() { return typeof(METAOBJRELATIONSRow); }

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new METAOBJRELATIONSRow(builder); }
		}

		[Serializable]
		public class METAOBJECTSDataTable : DataTable
		{
			public METAOBJECTSDataTable() : base("METAOBJECTS")
			{
				AddColumns(this, typeof(string), "METAOBJECTS_IDN", "OBJECTNAME");
				AddColumns(this, typeof(int), "OBJTYPE", "INVDATA", "RELTBL", "TBLRESET");
				// Adds DEF plus the nine language columns, which include the CHS column read by
				// METAOBJECTSRow.
				AddColumns(this, typeof(string), Languages("DEF"));
			}

			public int Count { get { return Rows.Count; } }

			public METAOBJECTSRow this[int index] { get { return (METAOBJECTSRow)Rows[index]; } }

			protected override Type GetRowType() { return typeof(METAOBJECTSRow); }

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new METAOBJECTSRow(builder); }
		}

		public class METAOBJRELATIONSRow : DataRow
		{
			internal METAOBJRELATIONSRow(DataRowBuilder rb) : base(rb) { }

			/// <summary>
			/// The getter casts the raw cell, so a cell still holding DBNull makes it throw
			/// InvalidCastException. Call IsNull first where the value may be unset.
			/// </summary>
			public string METAOBJECTS_IDN { get { return (string)this["METAOBJECTS_IDN"]; } set { this["METAOBJECTS_IDN"] = value; } }

			public string BITMAP { get { return (string)this["BITMAP"]; } set { this["BITMAP"] = value; } }
		}

		public class METAOBJECTSRow : DataRow
		{
			internal METAOBJECTSRow(DataRowBuilder rb) : base(rb) { }

			public string METAOBJECTS_IDN { get { return (string)this["METAOBJECTS_IDN"]; } set { this["METAOBJECTS_IDN"] = value; } }

			public string OBJECTNAME { get { return (string)this["OBJECTNAME"]; } set { this["OBJECTNAME"] = value; } }

			public string CHS { get { return (string)this["CHS"]; } set { this["CHS"] = value; } }
		}
	}
}
