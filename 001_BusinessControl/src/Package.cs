using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BusinessControl
{
	[Serializable]
	[DesignerCategory("code")]
	[ToolboxItem(true)]
	[XmlSchemaProvider("GetTypedDataSetSchema")]
	[XmlRoot("Package")]
	[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
	[System.ComponentModel.Design.HelpKeyword("vs.data.DataSet")]
	public class Package : DataSet
	{
		private PACKAGE_DETECTIONDataTable tablePACKAGE_DETECTION;
		private PACKAGE_FILESDataTable tablePACKAGE_FILES;
		private PACKAGE_FILES_HASHDataTable tablePACKAGE_FILES_HASH;
		private PACKAGE_PRE_REQSDataTable tablePACKAGE_PRE_REQS;
		private PACKAGE_RELATIONSHIPSDataTable tablePACKAGE_RELATIONSHIPS;
		private PACKAGEDataTable tablePACKAGE;
		private DMO_CodecsDataTable tableDMO_Codecs;
		private DMO_computerDataTable tableDMO_computer;
		private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.IncludeSchema;

		[DebuggerNonUserCode]
		public Package()
		{
			this.BeginInit();
			this.InitClass();
			CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
			base.Tables.CollectionChanged += schemaChangedHandler;
			base.Relations.CollectionChanged += schemaChangedHandler;
			this.EndInit();
		}

		[DebuggerNonUserCode]
		protected Package(SerializationInfo info, StreamingContext context) : base(info, context, false)
		{
			if (this.IsBinarySerialized(info, context))
			{
				this.InitVars(false);
				CollectionChangeEventHandler schemaChangedHandler1 = new CollectionChangeEventHandler(this.SchemaChanged);
				this.Tables.CollectionChanged += schemaChangedHandler1;
				this.Relations.CollectionChanged += schemaChangedHandler1;
				return;
			}
			string strSchema = (string)info.GetValue("XmlSchema", typeof(string));
			if (this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)
			{
				DataSet ds = new DataSet();
				ds.ReadXmlSchema(new XmlTextReader(new StringReader(strSchema)));
				if (ds.Tables["PACKAGE_DETECTION"] != null)
				{
					base.Tables.Add(new PACKAGE_DETECTIONDataTable(ds.Tables["PACKAGE_DETECTION"]));
				}
				if (ds.Tables["PACKAGE_FILES"] != null)
				{
					base.Tables.Add(new PACKAGE_FILESDataTable(ds.Tables["PACKAGE_FILES"]));
				}
				if (ds.Tables["PACKAGE_FILES_HASH"] != null)
				{
					base.Tables.Add(new PACKAGE_FILES_HASHDataTable(ds.Tables["PACKAGE_FILES_HASH"]));
				}
				if (ds.Tables["PACKAGE_PRE_REQS"] != null)
				{
					base.Tables.Add(new PACKAGE_PRE_REQSDataTable(ds.Tables["PACKAGE_PRE_REQS"]));
				}
				if (ds.Tables["PACKAGE_RELATIONSHIPS"] != null)
				{
					base.Tables.Add(new PACKAGE_RELATIONSHIPSDataTable(ds.Tables["PACKAGE_RELATIONSHIPS"]));
				}
				if (ds.Tables["PACKAGE"] != null)
				{
					base.Tables.Add(new PACKAGEDataTable(ds.Tables["PACKAGE"]));
				}
				if (ds.Tables["DMO_Codecs"] != null)
				{
					base.Tables.Add(new DMO_CodecsDataTable(ds.Tables["DMO_Codecs"]));
				}
				if (ds.Tables["DMO_computer"] != null)
				{
					base.Tables.Add(new DMO_computerDataTable(ds.Tables["DMO_computer"]));
				}
				this.DataSetName = ds.DataSetName;
				this.Prefix = ds.Prefix;
				this.Namespace = ds.Namespace;
				this.Locale = ds.Locale;
				this.CaseSensitive = ds.CaseSensitive;
				this.EnforceConstraints = ds.EnforceConstraints;
				this.Merge(ds, false, MissingSchemaAction.Add);
				this.InitVars();
			}
			else
			{
				this.ReadXmlSchema(new XmlTextReader(new StringReader(strSchema)));
			}
			this.GetSerializationData(info, context);
			CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
			base.Tables.CollectionChanged += schemaChangedHandler;
			this.Relations.CollectionChanged += schemaChangedHandler;
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PACKAGE_DETECTIONDataTable PACKAGE_DETECTION
		{
			get { return this.tablePACKAGE_DETECTION; }
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PACKAGE_FILESDataTable PACKAGE_FILES
		{
			get { return this.tablePACKAGE_FILES; }
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PACKAGE_FILES_HASHDataTable PACKAGE_FILES_HASH
		{
			get { return this.tablePACKAGE_FILES_HASH; }
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PACKAGE_PRE_REQSDataTable PACKAGE_PRE_REQS
		{
			get { return this.tablePACKAGE_PRE_REQS; }
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PACKAGE_RELATIONSHIPSDataTable PACKAGE_RELATIONSHIPS
		{
			get { return this.tablePACKAGE_RELATIONSHIPS; }
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PACKAGEDataTable PACKAGE
		{
			get { return this.tablePACKAGE; }
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DMO_CodecsDataTable DMO_Codecs
		{
			get { return this.tableDMO_Codecs; }
		}

		[DebuggerNonUserCode]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DMO_computerDataTable DMO_computer
		{
			get { return this.tableDMO_computer; }
		}

		[DebuggerNonUserCode]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override SchemaSerializationMode SchemaSerializationMode
		{
			get { return this._schemaSerializationMode; }
			set { this._schemaSerializationMode = value; }
		}

		[DebuggerNonUserCode]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new DataTableCollection Tables
		{
			get { return base.Tables; }
		}

		[DebuggerNonUserCode]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new DataRelationCollection Relations
		{
			get { return base.Relations; }
		}

		[DebuggerNonUserCode]
		protected override void InitializeDerivedDataSet()
		{
			this.BeginInit();
			this.InitClass();
			this.EndInit();
		}

		[DebuggerNonUserCode]
		public override DataSet Clone()
		{
			Package cln = (Package)base.Clone();
			cln.InitVars();
			cln.SchemaSerializationMode = this.SchemaSerializationMode;
			return cln;
		}

		[DebuggerNonUserCode]
		protected override bool ShouldSerializeTables()
		{
			return false;
		}

		[DebuggerNonUserCode]
		protected override bool ShouldSerializeRelations()
		{
			return false;
		}

		[DebuggerNonUserCode]
		protected override void ReadXmlSerializable(XmlReader reader)
		{
			if (this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)
			{
				this.Reset();
				DataSet ds = new DataSet();
				ds.ReadXml(reader);
				if (ds.Tables["PACKAGE_DETECTION"] != null)
				{
					base.Tables.Add(new PACKAGE_DETECTIONDataTable(ds.Tables["PACKAGE_DETECTION"]));
				}
				if (ds.Tables["PACKAGE_FILES"] != null)
				{
					base.Tables.Add(new PACKAGE_FILESDataTable(ds.Tables["PACKAGE_FILES"]));
				}
				if (ds.Tables["PACKAGE_FILES_HASH"] != null)
				{
					base.Tables.Add(new PACKAGE_FILES_HASHDataTable(ds.Tables["PACKAGE_FILES_HASH"]));
				}
				if (ds.Tables["PACKAGE_PRE_REQS"] != null)
				{
					base.Tables.Add(new PACKAGE_PRE_REQSDataTable(ds.Tables["PACKAGE_PRE_REQS"]));
				}
				if (ds.Tables["PACKAGE_RELATIONSHIPS"] != null)
				{
					base.Tables.Add(new PACKAGE_RELATIONSHIPSDataTable(ds.Tables["PACKAGE_RELATIONSHIPS"]));
				}
				if (ds.Tables["PACKAGE"] != null)
				{
					base.Tables.Add(new PACKAGEDataTable(ds.Tables["PACKAGE"]));
				}
				if (ds.Tables["DMO_Codecs"] != null)
				{
					base.Tables.Add(new DMO_CodecsDataTable(ds.Tables["DMO_Codecs"]));
				}
				if (ds.Tables["DMO_computer"] != null)
				{
					base.Tables.Add(new DMO_computerDataTable(ds.Tables["DMO_computer"]));
				}
				this.DataSetName = ds.DataSetName;
				this.Prefix = ds.Prefix;
				this.Namespace = ds.Namespace;
				this.Locale = ds.Locale;
				this.CaseSensitive = ds.CaseSensitive;
				this.EnforceConstraints = ds.EnforceConstraints;
				this.Merge(ds, false, MissingSchemaAction.Add);
				this.InitVars();
			}
			else
			{
				this.ReadXml(reader);
				this.InitVars();
			}
		}

		[DebuggerNonUserCode]
		protected override XmlSchema GetSchemaSerializable()
		{
			MemoryStream stream = new MemoryStream();
			this.WriteXmlSchema(new XmlTextWriter(stream, null));
			stream.Position = 0;
			return XmlSchema.Read(new XmlTextReader(stream), null);
		}

		[DebuggerNonUserCode]
		internal void InitVars()
		{
			this.InitVars(true);
		}

		[DebuggerNonUserCode]
		internal void InitVars(bool initTable)
		{
			this.tablePACKAGE_DETECTION = (PACKAGE_DETECTIONDataTable)base.Tables["PACKAGE_DETECTION"];
			if (initTable)
			{
				if (this.tablePACKAGE_DETECTION != null)
				{
					this.tablePACKAGE_DETECTION.InitVars();
				}
			}
			this.tablePACKAGE_FILES = (PACKAGE_FILESDataTable)base.Tables["PACKAGE_FILES"];
			if (initTable)
			{
				if (this.tablePACKAGE_FILES != null)
				{
					this.tablePACKAGE_FILES.InitVars();
				}
			}
			this.tablePACKAGE_FILES_HASH = (PACKAGE_FILES_HASHDataTable)base.Tables["PACKAGE_FILES_HASH"];
			if (initTable)
			{
				if (this.tablePACKAGE_FILES_HASH != null)
				{
					this.tablePACKAGE_FILES_HASH.InitVars();
				}
			}
			this.tablePACKAGE_PRE_REQS = (PACKAGE_PRE_REQSDataTable)base.Tables["PACKAGE_PRE_REQS"];
			if (initTable)
			{
				if (this.tablePACKAGE_PRE_REQS != null)
				{
					this.tablePACKAGE_PRE_REQS.InitVars();
				}
			}
			this.tablePACKAGE_RELATIONSHIPS = (PACKAGE_RELATIONSHIPSDataTable)base.Tables["PACKAGE_RELATIONSHIPS"];
			if (initTable)
			{
				if (this.tablePACKAGE_RELATIONSHIPS != null)
				{
					this.tablePACKAGE_RELATIONSHIPS.InitVars();
				}
			}
			this.tablePACKAGE = (PACKAGEDataTable)base.Tables["PACKAGE"];
			if (initTable)
			{
				if (this.tablePACKAGE != null)
				{
					this.tablePACKAGE.InitVars();
				}
			}
			this.tableDMO_Codecs = (DMO_CodecsDataTable)base.Tables["DMO_Codecs"];
			if (initTable)
			{
				if (this.tableDMO_Codecs != null)
				{
					this.tableDMO_Codecs.InitVars();
				}
			}
			this.tableDMO_computer = (DMO_computerDataTable)base.Tables["DMO_computer"];
			if (initTable)
			{
				if (this.tableDMO_computer != null)
				{
					this.tableDMO_computer.InitVars();
				}
			}
		}

		[DebuggerNonUserCode]
		private void InitClass()
		{
			this.DataSetName = "Package";
			this.Prefix = "";
			this.Namespace = "http://tempuri.org/Package.xsd";
			this.EnforceConstraints = true;
			this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
			this.tablePACKAGE_DETECTION = new PACKAGE_DETECTIONDataTable();
			base.Tables.Add(this.tablePACKAGE_DETECTION);
			this.tablePACKAGE_FILES = new PACKAGE_FILESDataTable();
			base.Tables.Add(this.tablePACKAGE_FILES);
			this.tablePACKAGE_FILES_HASH = new PACKAGE_FILES_HASHDataTable();
			base.Tables.Add(this.tablePACKAGE_FILES_HASH);
			this.tablePACKAGE_PRE_REQS = new PACKAGE_PRE_REQSDataTable();
			base.Tables.Add(this.tablePACKAGE_PRE_REQS);
			this.tablePACKAGE_RELATIONSHIPS = new PACKAGE_RELATIONSHIPSDataTable();
			base.Tables.Add(this.tablePACKAGE_RELATIONSHIPS);
			this.tablePACKAGE = new PACKAGEDataTable();
			base.Tables.Add(this.tablePACKAGE);
			this.tableDMO_Codecs = new DMO_CodecsDataTable();
			base.Tables.Add(this.tableDMO_Codecs);
			this.tableDMO_computer = new DMO_computerDataTable();
			base.Tables.Add(this.tableDMO_computer);
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializePACKAGE_DETECTION()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializePACKAGE_FILES()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializePACKAGE_FILES_HASH()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializePACKAGE_PRE_REQS()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializePACKAGE_RELATIONSHIPS()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializePACKAGE()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializeDMO_Codecs()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private bool ShouldSerializeDMO_computer()
		{
			return false;
		}

		[DebuggerNonUserCode]
		private void SchemaChanged(object sender, CollectionChangeEventArgs e)
		{
			if (e.Action == CollectionChangeAction.Remove)
			{
				this.InitVars();
			}
		}

		[DebuggerNonUserCode]
		public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
		{
			Package ds = new Package();
			XmlSchemaComplexType type = new XmlSchemaComplexType();
			XmlSchemaSequence sequence = new XmlSchemaSequence();
			xs.Add(ds.GetSchemaSerializable());
			XmlSchemaAny any = new XmlSchemaAny();
			any.Namespace = ds.Namespace;
			sequence.Items.Add(any);
			type.Particle = sequence;
			return type;
		}

		public delegate void DMO_CodecsRowChangeEventHandler(object sender, DMO_CodecsRowChangeEvent e);

		public delegate void DMO_computerRowChangeEventHandler(object sender, DMO_computerRowChangeEvent e);

		public delegate void PACKAGERowChangeEventHandler(object sender, PACKAGERowChangeEvent e);

		public delegate void PACKAGE_DETECTIONRowChangeEventHandler(object sender, PACKAGE_DETECTIONRowChangeEvent e);

		public delegate void PACKAGE_FILESRowChangeEventHandler(object sender, PACKAGE_FILESRowChangeEvent e);

		public delegate void PACKAGE_FILES_HASHRowChangeEventHandler(object sender, PACKAGE_FILES_HASHRowChangeEvent e);

		public delegate void PACKAGE_PRE_REQSRowChangeEventHandler(object sender, PACKAGE_PRE_REQSRowChangeEvent e);

		public delegate void PACKAGE_RELATIONSHIPSRowChangeEventHandler(object sender, PACKAGE_RELATIONSHIPSRowChangeEvent e);

		private static XmlSchemaComplexType BuildTypedTableSchema(XmlSchemaSet xs, string tableTypeName)
		{
			XmlSchemaComplexType type = new XmlSchemaComplexType();
			XmlSchemaSequence sequence = new XmlSchemaSequence();
			Package ds = new Package();
			xs.Add(ds.GetSchemaSerializable());
			XmlSchemaAny any1 = new XmlSchemaAny();
			any1.Namespace = "http://www.w3.org/2001/XMLSchema";
			any1.MinOccurs = new decimal(0);
			any1.MaxOccurs = decimal.MaxValue;
			any1.ProcessContents = XmlSchemaContentProcessing.Lax;
			sequence.Items.Add(any1);
			XmlSchemaAny any2 = new XmlSchemaAny();
			any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
			any2.MinOccurs = new decimal(1);
			any2.ProcessContents = XmlSchemaContentProcessing.Lax;
			sequence.Items.Add(any2);
			XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
			attribute1.Name = "namespace";
			attribute1.FixedValue = ds.Namespace;
			type.Attributes.Add(attribute1);
			XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
			attribute2.Name = "tableTypeName";
			attribute2.FixedValue = tableTypeName;
			type.Attributes.Add(attribute2);
			type.Particle = sequence;
			return type;
		}

		private static void CopyTableSettings(DataTable target, DataTable table)
		{
			target.TableName = table.TableName;
			if (table.CaseSensitive != table.DataSet.CaseSensitive)
			{
				target.CaseSensitive = table.CaseSensitive;
			}
			if (table.Locale.ToString() != table.DataSet.Locale.ToString())
			{
				target.Locale = table.Locale;
			}
			if (table.Namespace != table.DataSet.Namespace)
			{
				target.Namespace = table.Namespace;
			}
			target.Prefix = table.Prefix;
			target.MinimumCapacity = table.MinimumCapacity;
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_DETECTIONDataTable : DataTable, IEnumerable
		{
			private DataColumn columnPACKAGE_IDN;
			private DataColumn columnNAME;
			private DataColumn columnVALUE;
			private DataColumn columnITEM_ORDER;

			[DebuggerNonUserCode]
			public PACKAGE_DETECTIONDataTable()
			{
				this.TableName = "PACKAGE_DETECTION";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal PACKAGE_DETECTIONDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected PACKAGE_DETECTIONDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_IDNColumn
			{
				get { return this.columnPACKAGE_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn NAMEColumn
			{
				get { return this.columnNAME; }
			}

			[DebuggerNonUserCode]
			public DataColumn VALUEColumn
			{
				get { return this.columnVALUE; }
			}

			[DebuggerNonUserCode]
			public DataColumn ITEM_ORDERColumn
			{
				get { return this.columnITEM_ORDER; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public PACKAGE_DETECTIONRow this[int index]
			{
				get { return (PACKAGE_DETECTIONRow)this.Rows[index]; }
			}

			public event PACKAGE_DETECTIONRowChangeEventHandler PACKAGE_DETECTIONRowChanging;

			public event PACKAGE_DETECTIONRowChangeEventHandler PACKAGE_DETECTIONRowChanged;

			public event PACKAGE_DETECTIONRowChangeEventHandler PACKAGE_DETECTIONRowDeleting;

			public event PACKAGE_DETECTIONRowChangeEventHandler PACKAGE_DETECTIONRowDeleted;

			[DebuggerNonUserCode]
			public void AddPACKAGE_DETECTIONRow(PACKAGE_DETECTIONRow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public PACKAGE_DETECTIONRow AddPACKAGE_DETECTIONRow(string PACKAGE_IDN, string NAME, string VALUE, int ITEM_ORDER)
			{
				PACKAGE_DETECTIONRow rowPACKAGE_DETECTIONRow = (PACKAGE_DETECTIONRow)this.NewRow();
				rowPACKAGE_DETECTIONRow.ItemArray = new object[] { PACKAGE_IDN, NAME, VALUE, ITEM_ORDER };
				this.Rows.Add(rowPACKAGE_DETECTIONRow);
				return rowPACKAGE_DETECTIONRow;
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				PACKAGE_DETECTIONDataTable cln = (PACKAGE_DETECTIONDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new PACKAGE_DETECTIONDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columnPACKAGE_IDN = this.Columns["PACKAGE_IDN"];
				this.columnNAME = this.Columns["NAME"];
				this.columnVALUE = this.Columns["VALUE"];
				this.columnITEM_ORDER = this.Columns["ITEM_ORDER"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columnPACKAGE_IDN = new DataColumn("PACKAGE_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_IDN);
				this.columnNAME = new DataColumn("NAME", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnNAME);
				this.columnVALUE = new DataColumn("VALUE", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnVALUE);
				this.columnITEM_ORDER = new DataColumn("ITEM_ORDER", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnITEM_ORDER);
				this.columnPACKAGE_IDN.AllowDBNull = false;
				this.columnNAME.AllowDBNull = false;
				this.columnITEM_ORDER.AllowDBNull = false;
			}

			[DebuggerNonUserCode]
			public PACKAGE_DETECTIONRow NewPACKAGE_DETECTIONRow()
			{
				return (PACKAGE_DETECTIONRow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PACKAGE_DETECTIONRow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(PACKAGE_DETECTIONRow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.PACKAGE_DETECTIONRowChanged != null)
				{
					this.PACKAGE_DETECTIONRowChanged(this, new PACKAGE_DETECTIONRowChangeEvent((PACKAGE_DETECTIONRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.PACKAGE_DETECTIONRowChanging != null)
				{
					this.PACKAGE_DETECTIONRowChanging(this, new PACKAGE_DETECTIONRowChangeEvent((PACKAGE_DETECTIONRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.PACKAGE_DETECTIONRowDeleted != null)
				{
					this.PACKAGE_DETECTIONRowDeleted(this, new PACKAGE_DETECTIONRowChangeEvent((PACKAGE_DETECTIONRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.PACKAGE_DETECTIONRowDeleting != null)
				{
					this.PACKAGE_DETECTIONRowDeleting(this, new PACKAGE_DETECTIONRowChangeEvent((PACKAGE_DETECTIONRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemovePACKAGE_DETECTIONRow(PACKAGE_DETECTIONRow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "PACKAGE_DETECTIONDataTable");
			}
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_FILESDataTable : DataTable, IEnumerable
		{
			private DataColumn columnPACKAGE_FILES_IDN;
			private DataColumn columnPACKAGE_IDN;
			private DataColumn columnPACKAGE_FILES_HASH_IDN;
			private DataColumn columnFLAGS;
			private DataColumn columnCOMMAND_LINE;

			[DebuggerNonUserCode]
			public PACKAGE_FILESDataTable()
			{
				this.TableName = "PACKAGE_FILES";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal PACKAGE_FILESDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected PACKAGE_FILESDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_FILES_IDNColumn
			{
				get { return this.columnPACKAGE_FILES_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_IDNColumn
			{
				get { return this.columnPACKAGE_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_FILES_HASH_IDNColumn
			{
				get { return this.columnPACKAGE_FILES_HASH_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn FLAGSColumn
			{
				get { return this.columnFLAGS; }
			}

			[DebuggerNonUserCode]
			public DataColumn COMMAND_LINEColumn
			{
				get { return this.columnCOMMAND_LINE; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILESRow this[int index]
			{
				get { return (PACKAGE_FILESRow)this.Rows[index]; }
			}

			public event PACKAGE_FILESRowChangeEventHandler PACKAGE_FILESRowChanging;

			public event PACKAGE_FILESRowChangeEventHandler PACKAGE_FILESRowChanged;

			public event PACKAGE_FILESRowChangeEventHandler PACKAGE_FILESRowDeleting;

			public event PACKAGE_FILESRowChangeEventHandler PACKAGE_FILESRowDeleted;

			[DebuggerNonUserCode]
			public void AddPACKAGE_FILESRow(PACKAGE_FILESRow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILESRow AddPACKAGE_FILESRow(string PACKAGE_FILES_IDN, string PACKAGE_IDN, string PACKAGE_FILES_HASH_IDN, int FLAGS, string COMMAND_LINE)
			{
				PACKAGE_FILESRow rowPACKAGE_FILESRow = (PACKAGE_FILESRow)this.NewRow();
				rowPACKAGE_FILESRow.ItemArray = new object[] { PACKAGE_FILES_IDN, PACKAGE_IDN, PACKAGE_FILES_HASH_IDN, FLAGS, COMMAND_LINE };
				this.Rows.Add(rowPACKAGE_FILESRow);
				return rowPACKAGE_FILESRow;
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILESRow FindByPACKAGE_FILES_IDN(string PACKAGE_FILES_IDN)
			{
				return (PACKAGE_FILESRow)this.Rows.Find(new object[] { PACKAGE_FILES_IDN });
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				PACKAGE_FILESDataTable cln = (PACKAGE_FILESDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new PACKAGE_FILESDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columnPACKAGE_FILES_IDN = this.Columns["PACKAGE_FILES_IDN"];
				this.columnPACKAGE_IDN = this.Columns["PACKAGE_IDN"];
				this.columnPACKAGE_FILES_HASH_IDN = this.Columns["PACKAGE_FILES_HASH_IDN"];
				this.columnFLAGS = this.Columns["FLAGS"];
				this.columnCOMMAND_LINE = this.Columns["COMMAND_LINE"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columnPACKAGE_FILES_IDN = new DataColumn("PACKAGE_FILES_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_FILES_IDN);
				this.columnPACKAGE_IDN = new DataColumn("PACKAGE_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_IDN);
				this.columnPACKAGE_FILES_HASH_IDN = new DataColumn("PACKAGE_FILES_HASH_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_FILES_HASH_IDN);
				this.columnFLAGS = new DataColumn("FLAGS", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnFLAGS);
				this.columnCOMMAND_LINE = new DataColumn("COMMAND_LINE", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnCOMMAND_LINE);
				this.Constraints.Add(new UniqueConstraint("PackageKey2", new DataColumn[] { this.columnPACKAGE_FILES_IDN }, true));
				this.columnPACKAGE_FILES_IDN.AllowDBNull = false;
				this.columnPACKAGE_FILES_IDN.Unique = true;
				this.columnPACKAGE_IDN.AllowDBNull = false;
				this.columnPACKAGE_FILES_HASH_IDN.AllowDBNull = false;
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILESRow NewPACKAGE_FILESRow()
			{
				return (PACKAGE_FILESRow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PACKAGE_FILESRow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(PACKAGE_FILESRow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.PACKAGE_FILESRowChanged != null)
				{
					this.PACKAGE_FILESRowChanged(this, new PACKAGE_FILESRowChangeEvent((PACKAGE_FILESRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.PACKAGE_FILESRowChanging != null)
				{
					this.PACKAGE_FILESRowChanging(this, new PACKAGE_FILESRowChangeEvent((PACKAGE_FILESRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.PACKAGE_FILESRowDeleted != null)
				{
					this.PACKAGE_FILESRowDeleted(this, new PACKAGE_FILESRowChangeEvent((PACKAGE_FILESRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.PACKAGE_FILESRowDeleting != null)
				{
					this.PACKAGE_FILESRowDeleting(this, new PACKAGE_FILESRowChangeEvent((PACKAGE_FILESRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemovePACKAGE_FILESRow(PACKAGE_FILESRow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "PACKAGE_FILESDataTable");
			}
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_FILES_HASHDataTable : DataTable, IEnumerable
		{
			private DataColumn columnPACKAGE_FILES_HASH_IDN;
			private DataColumn columnFULL_PATH;

			[DebuggerNonUserCode]
			public PACKAGE_FILES_HASHDataTable()
			{
				this.TableName = "PACKAGE_FILES_HASH";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal PACKAGE_FILES_HASHDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected PACKAGE_FILES_HASHDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_FILES_HASH_IDNColumn
			{
				get { return this.columnPACKAGE_FILES_HASH_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn FULL_PATHColumn
			{
				get { return this.columnFULL_PATH; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILES_HASHRow this[int index]
			{
				get { return (PACKAGE_FILES_HASHRow)this.Rows[index]; }
			}

			public event PACKAGE_FILES_HASHRowChangeEventHandler PACKAGE_FILES_HASHRowChanging;

			public event PACKAGE_FILES_HASHRowChangeEventHandler PACKAGE_FILES_HASHRowChanged;

			public event PACKAGE_FILES_HASHRowChangeEventHandler PACKAGE_FILES_HASHRowDeleting;

			public event PACKAGE_FILES_HASHRowChangeEventHandler PACKAGE_FILES_HASHRowDeleted;

			[DebuggerNonUserCode]
			public void AddPACKAGE_FILES_HASHRow(PACKAGE_FILES_HASHRow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILES_HASHRow AddPACKAGE_FILES_HASHRow(string PACKAGE_FILES_HASH_IDN, string FULL_PATH)
			{
				PACKAGE_FILES_HASHRow rowPACKAGE_FILES_HASHRow = (PACKAGE_FILES_HASHRow)this.NewRow();
				rowPACKAGE_FILES_HASHRow.ItemArray = new object[] { PACKAGE_FILES_HASH_IDN, FULL_PATH };
				this.Rows.Add(rowPACKAGE_FILES_HASHRow);
				return rowPACKAGE_FILES_HASHRow;
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILES_HASHRow FindByPACKAGE_FILES_HASH_IDN(string PACKAGE_FILES_HASH_IDN)
			{
				return (PACKAGE_FILES_HASHRow)this.Rows.Find(new object[] { PACKAGE_FILES_HASH_IDN });
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				PACKAGE_FILES_HASHDataTable cln = (PACKAGE_FILES_HASHDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new PACKAGE_FILES_HASHDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columnPACKAGE_FILES_HASH_IDN = this.Columns["PACKAGE_FILES_HASH_IDN"];
				this.columnFULL_PATH = this.Columns["FULL_PATH"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columnPACKAGE_FILES_HASH_IDN = new DataColumn("PACKAGE_FILES_HASH_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_FILES_HASH_IDN);
				this.columnFULL_PATH = new DataColumn("FULL_PATH", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnFULL_PATH);
				this.Constraints.Add(new UniqueConstraint("PackageKey3", new DataColumn[] { this.columnPACKAGE_FILES_HASH_IDN }, true));
				this.columnPACKAGE_FILES_HASH_IDN.AllowDBNull = false;
				this.columnPACKAGE_FILES_HASH_IDN.Unique = true;
				this.columnFULL_PATH.AllowDBNull = false;
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILES_HASHRow NewPACKAGE_FILES_HASHRow()
			{
				return (PACKAGE_FILES_HASHRow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PACKAGE_FILES_HASHRow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(PACKAGE_FILES_HASHRow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.PACKAGE_FILES_HASHRowChanged != null)
				{
					this.PACKAGE_FILES_HASHRowChanged(this, new PACKAGE_FILES_HASHRowChangeEvent((PACKAGE_FILES_HASHRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.PACKAGE_FILES_HASHRowChanging != null)
				{
					this.PACKAGE_FILES_HASHRowChanging(this, new PACKAGE_FILES_HASHRowChangeEvent((PACKAGE_FILES_HASHRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.PACKAGE_FILES_HASHRowDeleted != null)
				{
					this.PACKAGE_FILES_HASHRowDeleted(this, new PACKAGE_FILES_HASHRowChangeEvent((PACKAGE_FILES_HASHRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.PACKAGE_FILES_HASHRowDeleting != null)
				{
					this.PACKAGE_FILES_HASHRowDeleting(this, new PACKAGE_FILES_HASHRowChangeEvent((PACKAGE_FILES_HASHRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemovePACKAGE_FILES_HASHRow(PACKAGE_FILES_HASHRow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "PACKAGE_FILES_HASHDataTable");
			}
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_PRE_REQSDataTable : DataTable, IEnumerable
		{
			private DataColumn columnPACKAGE_PRE_REQS_IDN;
			private DataColumn columnPRE_REQ_QUERY_IDN;
			private DataColumn columnCOMPUTER_IDN;

			[DebuggerNonUserCode]
			public PACKAGE_PRE_REQSDataTable()
			{
				this.TableName = "PACKAGE_PRE_REQS";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal PACKAGE_PRE_REQSDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected PACKAGE_PRE_REQSDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_PRE_REQS_IDNColumn
			{
				get { return this.columnPACKAGE_PRE_REQS_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn PRE_REQ_QUERY_IDNColumn
			{
				get { return this.columnPRE_REQ_QUERY_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn COMPUTER_IDNColumn
			{
				get { return this.columnCOMPUTER_IDN; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public PACKAGE_PRE_REQSRow this[int index]
			{
				get { return (PACKAGE_PRE_REQSRow)this.Rows[index]; }
			}

			public event PACKAGE_PRE_REQSRowChangeEventHandler PACKAGE_PRE_REQSRowChanging;

			public event PACKAGE_PRE_REQSRowChangeEventHandler PACKAGE_PRE_REQSRowChanged;

			public event PACKAGE_PRE_REQSRowChangeEventHandler PACKAGE_PRE_REQSRowDeleting;

			public event PACKAGE_PRE_REQSRowChangeEventHandler PACKAGE_PRE_REQSRowDeleted;

			[DebuggerNonUserCode]
			public void AddPACKAGE_PRE_REQSRow(PACKAGE_PRE_REQSRow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public PACKAGE_PRE_REQSRow AddPACKAGE_PRE_REQSRow(string PACKAGE_PRE_REQS_IDN, string PRE_REQ_QUERY_IDN, string COMPUTER_IDN)
			{
				PACKAGE_PRE_REQSRow rowPACKAGE_PRE_REQSRow = (PACKAGE_PRE_REQSRow)this.NewRow();
				rowPACKAGE_PRE_REQSRow.ItemArray = new object[] { PACKAGE_PRE_REQS_IDN, PRE_REQ_QUERY_IDN, COMPUTER_IDN };
				this.Rows.Add(rowPACKAGE_PRE_REQSRow);
				return rowPACKAGE_PRE_REQSRow;
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				PACKAGE_PRE_REQSDataTable cln = (PACKAGE_PRE_REQSDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new PACKAGE_PRE_REQSDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columnPACKAGE_PRE_REQS_IDN = this.Columns["PACKAGE_PRE_REQS_IDN"];
				this.columnPRE_REQ_QUERY_IDN = this.Columns["PRE_REQ_QUERY_IDN"];
				this.columnCOMPUTER_IDN = this.Columns["COMPUTER_IDN"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columnPACKAGE_PRE_REQS_IDN = new DataColumn("PACKAGE_PRE_REQS_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_PRE_REQS_IDN);
				this.columnPRE_REQ_QUERY_IDN = new DataColumn("PRE_REQ_QUERY_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPRE_REQ_QUERY_IDN);
				this.columnCOMPUTER_IDN = new DataColumn("COMPUTER_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnCOMPUTER_IDN);
				this.columnPACKAGE_PRE_REQS_IDN.AllowDBNull = false;
				this.columnPRE_REQ_QUERY_IDN.AllowDBNull = false;
				this.columnCOMPUTER_IDN.AllowDBNull = false;
			}

			[DebuggerNonUserCode]
			public PACKAGE_PRE_REQSRow NewPACKAGE_PRE_REQSRow()
			{
				return (PACKAGE_PRE_REQSRow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PACKAGE_PRE_REQSRow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(PACKAGE_PRE_REQSRow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.PACKAGE_PRE_REQSRowChanged != null)
				{
					this.PACKAGE_PRE_REQSRowChanged(this, new PACKAGE_PRE_REQSRowChangeEvent((PACKAGE_PRE_REQSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.PACKAGE_PRE_REQSRowChanging != null)
				{
					this.PACKAGE_PRE_REQSRowChanging(this, new PACKAGE_PRE_REQSRowChangeEvent((PACKAGE_PRE_REQSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.PACKAGE_PRE_REQSRowDeleted != null)
				{
					this.PACKAGE_PRE_REQSRowDeleted(this, new PACKAGE_PRE_REQSRowChangeEvent((PACKAGE_PRE_REQSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.PACKAGE_PRE_REQSRowDeleting != null)
				{
					this.PACKAGE_PRE_REQSRowDeleting(this, new PACKAGE_PRE_REQSRowChangeEvent((PACKAGE_PRE_REQSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemovePACKAGE_PRE_REQSRow(PACKAGE_PRE_REQSRow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "PACKAGE_PRE_REQSDataTable");
			}
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_RELATIONSHIPSDataTable : DataTable, IEnumerable
		{
			private DataColumn columnPACKAGE_RELATIONSHIPS_IDN;
			private DataColumn columnPACKAGE_IDN;
			private DataColumn columnRELATIONSHIP_IDN;
			private DataColumn columnTYPE;

			[DebuggerNonUserCode]
			public PACKAGE_RELATIONSHIPSDataTable()
			{
				this.TableName = "PACKAGE_RELATIONSHIPS";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal PACKAGE_RELATIONSHIPSDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected PACKAGE_RELATIONSHIPSDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_RELATIONSHIPS_IDNColumn
			{
				get { return this.columnPACKAGE_RELATIONSHIPS_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_IDNColumn
			{
				get { return this.columnPACKAGE_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn RELATIONSHIP_IDNColumn
			{
				get { return this.columnRELATIONSHIP_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn TYPEColumn
			{
				get { return this.columnTYPE; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public PACKAGE_RELATIONSHIPSRow this[int index]
			{
				get { return (PACKAGE_RELATIONSHIPSRow)this.Rows[index]; }
			}

			public event PACKAGE_RELATIONSHIPSRowChangeEventHandler PACKAGE_RELATIONSHIPSRowChanging;

			public event PACKAGE_RELATIONSHIPSRowChangeEventHandler PACKAGE_RELATIONSHIPSRowChanged;

			public event PACKAGE_RELATIONSHIPSRowChangeEventHandler PACKAGE_RELATIONSHIPSRowDeleting;

			public event PACKAGE_RELATIONSHIPSRowChangeEventHandler PACKAGE_RELATIONSHIPSRowDeleted;

			[DebuggerNonUserCode]
			public void AddPACKAGE_RELATIONSHIPSRow(PACKAGE_RELATIONSHIPSRow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public PACKAGE_RELATIONSHIPSRow AddPACKAGE_RELATIONSHIPSRow(string PACKAGE_RELATIONSHIPS_IDN, string PACKAGE_IDN, string RELATIONSHIP_IDN, int TYPE)
			{
				PACKAGE_RELATIONSHIPSRow rowPACKAGE_RELATIONSHIPSRow = (PACKAGE_RELATIONSHIPSRow)this.NewRow();
				rowPACKAGE_RELATIONSHIPSRow.ItemArray = new object[] { PACKAGE_RELATIONSHIPS_IDN, PACKAGE_IDN, RELATIONSHIP_IDN, TYPE };
				this.Rows.Add(rowPACKAGE_RELATIONSHIPSRow);
				return rowPACKAGE_RELATIONSHIPSRow;
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				PACKAGE_RELATIONSHIPSDataTable cln = (PACKAGE_RELATIONSHIPSDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new PACKAGE_RELATIONSHIPSDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columnPACKAGE_RELATIONSHIPS_IDN = this.Columns["PACKAGE_RELATIONSHIPS_IDN"];
				this.columnPACKAGE_IDN = this.Columns["PACKAGE_IDN"];
				this.columnRELATIONSHIP_IDN = this.Columns["RELATIONSHIP_IDN"];
				this.columnTYPE = this.Columns["TYPE"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columnPACKAGE_RELATIONSHIPS_IDN = new DataColumn("PACKAGE_RELATIONSHIPS_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_RELATIONSHIPS_IDN);
				this.columnPACKAGE_IDN = new DataColumn("PACKAGE_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_IDN);
				this.columnRELATIONSHIP_IDN = new DataColumn("RELATIONSHIP_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnRELATIONSHIP_IDN);
				this.columnTYPE = new DataColumn("TYPE", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnTYPE);
				this.columnPACKAGE_RELATIONSHIPS_IDN.AllowDBNull = false;
				this.columnPACKAGE_IDN.AllowDBNull = false;
				this.columnRELATIONSHIP_IDN.AllowDBNull = false;
				this.columnTYPE.AllowDBNull = false;
			}

			[DebuggerNonUserCode]
			public PACKAGE_RELATIONSHIPSRow NewPACKAGE_RELATIONSHIPSRow()
			{
				return (PACKAGE_RELATIONSHIPSRow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PACKAGE_RELATIONSHIPSRow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(PACKAGE_RELATIONSHIPSRow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.PACKAGE_RELATIONSHIPSRowChanged != null)
				{
					this.PACKAGE_RELATIONSHIPSRowChanged(this, new PACKAGE_RELATIONSHIPSRowChangeEvent((PACKAGE_RELATIONSHIPSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.PACKAGE_RELATIONSHIPSRowChanging != null)
				{
					this.PACKAGE_RELATIONSHIPSRowChanging(this, new PACKAGE_RELATIONSHIPSRowChangeEvent((PACKAGE_RELATIONSHIPSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.PACKAGE_RELATIONSHIPSRowDeleted != null)
				{
					this.PACKAGE_RELATIONSHIPSRowDeleted(this, new PACKAGE_RELATIONSHIPSRowChangeEvent((PACKAGE_RELATIONSHIPSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.PACKAGE_RELATIONSHIPSRowDeleting != null)
				{
					this.PACKAGE_RELATIONSHIPSRowDeleting(this, new PACKAGE_RELATIONSHIPSRowChangeEvent((PACKAGE_RELATIONSHIPSRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemovePACKAGE_RELATIONSHIPSRow(PACKAGE_RELATIONSHIPSRow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "PACKAGE_RELATIONSHIPSDataTable");
			}
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGEDataTable : DataTable, IEnumerable
		{
			private DataColumn columnPACKAGE_IDN;
			private DataColumn columnTYPE;
			private DataColumn columnNAME;
			private DataColumn columnDESCRIPTION;
			private DataColumn columnPACKAGE_FILES_HASH_IDN;
			private DataColumn columnINSTALL;
			private DataColumn columnCOMMAND_LINE;
			private DataColumn columnHEAL_OPTIONS;
			private DataColumn columnBACKGROUND;
			private DataColumn columnPRE_REQ_QUERY_IDN;
			private DataColumn columnPACKAGE_GUID;
			private DataColumn columnLegacyApmGuid;

			[DebuggerNonUserCode]
			public PACKAGEDataTable()
			{
				this.TableName = "PACKAGE";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal PACKAGEDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected PACKAGEDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_IDNColumn
			{
				get { return this.columnPACKAGE_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn TYPEColumn
			{
				get { return this.columnTYPE; }
			}

			[DebuggerNonUserCode]
			public DataColumn NAMEColumn
			{
				get { return this.columnNAME; }
			}

			[DebuggerNonUserCode]
			public DataColumn DESCRIPTIONColumn
			{
				get { return this.columnDESCRIPTION; }
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_FILES_HASH_IDNColumn
			{
				get { return this.columnPACKAGE_FILES_HASH_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn INSTALLColumn
			{
				get { return this.columnINSTALL; }
			}

			[DebuggerNonUserCode]
			public DataColumn COMMAND_LINEColumn
			{
				get { return this.columnCOMMAND_LINE; }
			}

			[DebuggerNonUserCode]
			public DataColumn HEAL_OPTIONSColumn
			{
				get { return this.columnHEAL_OPTIONS; }
			}

			[DebuggerNonUserCode]
			public DataColumn BACKGROUNDColumn
			{
				get { return this.columnBACKGROUND; }
			}

			[DebuggerNonUserCode]
			public DataColumn PRE_REQ_QUERY_IDNColumn
			{
				get { return this.columnPRE_REQ_QUERY_IDN; }
			}

			[DebuggerNonUserCode]
			public DataColumn PACKAGE_GUIDColumn
			{
				get { return this.columnPACKAGE_GUID; }
			}

			[DebuggerNonUserCode]
			public DataColumn LegacyApmGuidColumn
			{
				get { return this.columnLegacyApmGuid; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public PACKAGERow this[int index]
			{
				get { return (PACKAGERow)this.Rows[index]; }
			}

			public event PACKAGERowChangeEventHandler PACKAGERowChanging;

			public event PACKAGERowChangeEventHandler PACKAGERowChanged;

			public event PACKAGERowChangeEventHandler PACKAGERowDeleting;

			public event PACKAGERowChangeEventHandler PACKAGERowDeleted;

			[DebuggerNonUserCode]
			public void AddPACKAGERow(PACKAGERow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public PACKAGERow AddPACKAGERow(string PACKAGE_IDN, int TYPE, string NAME, string DESCRIPTION, string PACKAGE_FILES_HASH_IDN, int INSTALL, string COMMAND_LINE, int HEAL_OPTIONS, int BACKGROUND, int PRE_REQ_QUERY_IDN, string PACKAGE_GUID, string LegacyApmGuid)
			{
				PACKAGERow rowPACKAGERow = (PACKAGERow)this.NewRow();
				rowPACKAGERow.ItemArray = new object[] {
					PACKAGE_IDN,
					TYPE,
					NAME,
					DESCRIPTION,
					PACKAGE_FILES_HASH_IDN,
					INSTALL,
					COMMAND_LINE,
					HEAL_OPTIONS,
					BACKGROUND,
					PRE_REQ_QUERY_IDN,
					PACKAGE_GUID,
					LegacyApmGuid };
				this.Rows.Add(rowPACKAGERow);
				return rowPACKAGERow;
			}

			[DebuggerNonUserCode]
			public PACKAGERow FindByPACKAGE_IDN(string PACKAGE_IDN)
			{
				return (PACKAGERow)this.Rows.Find(new object[] { PACKAGE_IDN });
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				PACKAGEDataTable cln = (PACKAGEDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new PACKAGEDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columnPACKAGE_IDN = this.Columns["PACKAGE_IDN"];
				this.columnTYPE = this.Columns["TYPE"];
				this.columnNAME = this.Columns["NAME"];
				this.columnDESCRIPTION = this.Columns["DESCRIPTION"];
				this.columnPACKAGE_FILES_HASH_IDN = this.Columns["PACKAGE_FILES_HASH_IDN"];
				this.columnINSTALL = this.Columns["INSTALL"];
				this.columnCOMMAND_LINE = this.Columns["COMMAND_LINE"];
				this.columnHEAL_OPTIONS = this.Columns["HEAL_OPTIONS"];
				this.columnBACKGROUND = this.Columns["BACKGROUND"];
				this.columnPRE_REQ_QUERY_IDN = this.Columns["PRE_REQ_QUERY_IDN"];
				this.columnPACKAGE_GUID = this.Columns["PACKAGE_GUID"];
				this.columnLegacyApmGuid = this.Columns["LegacyApmGuid"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columnPACKAGE_IDN = new DataColumn("PACKAGE_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_IDN);
				this.columnTYPE = new DataColumn("TYPE", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnTYPE);
				this.columnNAME = new DataColumn("NAME", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnNAME);
				this.columnDESCRIPTION = new DataColumn("DESCRIPTION", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnDESCRIPTION);
				this.columnPACKAGE_FILES_HASH_IDN = new DataColumn("PACKAGE_FILES_HASH_IDN", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_FILES_HASH_IDN);
				this.columnINSTALL = new DataColumn("INSTALL", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnINSTALL);
				this.columnCOMMAND_LINE = new DataColumn("COMMAND_LINE", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnCOMMAND_LINE);
				this.columnHEAL_OPTIONS = new DataColumn("HEAL_OPTIONS", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnHEAL_OPTIONS);
				this.columnBACKGROUND = new DataColumn("BACKGROUND", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnBACKGROUND);
				this.columnPRE_REQ_QUERY_IDN = new DataColumn("PRE_REQ_QUERY_IDN", typeof(int), null, MappingType.Element);
				this.Columns.Add(this.columnPRE_REQ_QUERY_IDN);
				this.columnPACKAGE_GUID = new DataColumn("PACKAGE_GUID", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnPACKAGE_GUID);
				this.columnLegacyApmGuid = new DataColumn("LegacyApmGuid", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnLegacyApmGuid);
				this.Constraints.Add(new UniqueConstraint("PackageKey1", new DataColumn[] { this.columnPACKAGE_IDN }, true));
				this.columnPACKAGE_IDN.AllowDBNull = false;
				this.columnPACKAGE_IDN.Unique = true;
				this.columnTYPE.AllowDBNull = false;
			}

			[DebuggerNonUserCode]
			public PACKAGERow NewPACKAGERow()
			{
				return (PACKAGERow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new PACKAGERow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(PACKAGERow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.PACKAGERowChanged != null)
				{
					this.PACKAGERowChanged(this, new PACKAGERowChangeEvent((PACKAGERow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.PACKAGERowChanging != null)
				{
					this.PACKAGERowChanging(this, new PACKAGERowChangeEvent((PACKAGERow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.PACKAGERowDeleted != null)
				{
					this.PACKAGERowDeleted(this, new PACKAGERowChangeEvent((PACKAGERow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.PACKAGERowDeleting != null)
				{
					this.PACKAGERowDeleting(this, new PACKAGERowChangeEvent((PACKAGERow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemovePACKAGERow(PACKAGERow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "PACKAGEDataTable");
			}
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class DMO_CodecsDataTable : DataTable, IEnumerable
		{
			private DataColumn columncomputerid;
			private DataColumn columnCodecs_Id;
			private DataColumn columnDescription;
			private DataColumn columnFileSize;
			private DataColumn columnFileType;
			private DataColumn columnCodecGroup;
			private DataColumn columnManufacturer;
			private DataColumn columnCodecName;
			private DataColumn columnversion;
			private DataColumn columnFileName;
			private DataColumn columnExtension;

			[DebuggerNonUserCode]
			public DMO_CodecsDataTable()
			{
				this.TableName = "DMO_Codecs";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal DMO_CodecsDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected DMO_CodecsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn computeridColumn
			{
				get { return this.columncomputerid; }
			}

			[DebuggerNonUserCode]
			public DataColumn Codecs_IdColumn
			{
				get { return this.columnCodecs_Id; }
			}

			[DebuggerNonUserCode]
			public DataColumn DescriptionColumn
			{
				get { return this.columnDescription; }
			}

			[DebuggerNonUserCode]
			public DataColumn FileSizeColumn
			{
				get { return this.columnFileSize; }
			}

			[DebuggerNonUserCode]
			public DataColumn FileTypeColumn
			{
				get { return this.columnFileType; }
			}

			[DebuggerNonUserCode]
			public DataColumn CodecGroupColumn
			{
				get { return this.columnCodecGroup; }
			}

			[DebuggerNonUserCode]
			public DataColumn ManufacturerColumn
			{
				get { return this.columnManufacturer; }
			}

			[DebuggerNonUserCode]
			public DataColumn CodecNameColumn
			{
				get { return this.columnCodecName; }
			}

			[DebuggerNonUserCode]
			public DataColumn versionColumn
			{
				get { return this.columnversion; }
			}

			[DebuggerNonUserCode]
			public DataColumn FileNameColumn
			{
				get { return this.columnFileName; }
			}

			[DebuggerNonUserCode]
			public DataColumn ExtensionColumn
			{
				get { return this.columnExtension; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public DMO_CodecsRow this[int index]
			{
				get { return (DMO_CodecsRow)this.Rows[index]; }
			}

			public event DMO_CodecsRowChangeEventHandler DMO_CodecsRowChanging;

			public event DMO_CodecsRowChangeEventHandler DMO_CodecsRowChanged;

			public event DMO_CodecsRowChangeEventHandler DMO_CodecsRowDeleting;

			public event DMO_CodecsRowChangeEventHandler DMO_CodecsRowDeleted;

			[DebuggerNonUserCode]
			public void AddDMO_CodecsRow(DMO_CodecsRow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public DMO_CodecsRow AddDMO_CodecsRow(string computerid, string Codecs_Id, string Description, string FileSize, string FileType, string CodecGroup, string Manufacturer, string CodecName, string version, string FileName, string Extension)
			{
				DMO_CodecsRow rowDMO_CodecsRow = (DMO_CodecsRow)this.NewRow();
				rowDMO_CodecsRow.ItemArray = new object[] {
					computerid,
					Codecs_Id,
					Description,
					FileSize,
					FileType,
					CodecGroup,
					Manufacturer,
					CodecName,
					version,
					FileName,
					Extension };
				this.Rows.Add(rowDMO_CodecsRow);
				return rowDMO_CodecsRow;
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				DMO_CodecsDataTable cln = (DMO_CodecsDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new DMO_CodecsDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columncomputerid = this.Columns["computerid"];
				this.columnCodecs_Id = this.Columns["Codecs_Id"];
				this.columnDescription = this.Columns["Description"];
				this.columnFileSize = this.Columns["FileSize"];
				this.columnFileType = this.Columns["FileType"];
				this.columnCodecGroup = this.Columns["CodecGroup"];
				this.columnManufacturer = this.Columns["Manufacturer"];
				this.columnCodecName = this.Columns["CodecName"];
				this.columnversion = this.Columns["version"];
				this.columnFileName = this.Columns["FileName"];
				this.columnExtension = this.Columns["Extension"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columncomputerid = new DataColumn("computerid", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columncomputerid);
				this.columnCodecs_Id = new DataColumn("Codecs_Id", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnCodecs_Id);
				this.columnDescription = new DataColumn("Description", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnDescription);
				this.columnFileSize = new DataColumn("FileSize", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnFileSize);
				this.columnFileType = new DataColumn("FileType", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnFileType);
				this.columnCodecGroup = new DataColumn("CodecGroup", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnCodecGroup);
				this.columnManufacturer = new DataColumn("Manufacturer", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnManufacturer);
				this.columnCodecName = new DataColumn("CodecName", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnCodecName);
				this.columnversion = new DataColumn("version", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnversion);
				this.columnFileName = new DataColumn("FileName", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnFileName);
				this.columnExtension = new DataColumn("Extension", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnExtension);
			}

			[DebuggerNonUserCode]
			public DMO_CodecsRow NewDMO_CodecsRow()
			{
				return (DMO_CodecsRow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new DMO_CodecsRow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(DMO_CodecsRow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.DMO_CodecsRowChanged != null)
				{
					this.DMO_CodecsRowChanged(this, new DMO_CodecsRowChangeEvent((DMO_CodecsRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.DMO_CodecsRowChanging != null)
				{
					this.DMO_CodecsRowChanging(this, new DMO_CodecsRowChangeEvent((DMO_CodecsRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.DMO_CodecsRowDeleted != null)
				{
					this.DMO_CodecsRowDeleted(this, new DMO_CodecsRowChangeEvent((DMO_CodecsRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.DMO_CodecsRowDeleting != null)
				{
					this.DMO_CodecsRowDeleting(this, new DMO_CodecsRowChangeEvent((DMO_CodecsRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemoveDMO_CodecsRow(DMO_CodecsRow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "DMO_CodecsDataTable");
			}
		}

		[Serializable]
		[XmlSchemaProvider("GetTypedTableSchema")]
		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class DMO_computerDataTable : DataTable, IEnumerable
		{
			private DataColumn columnid;
			private DataColumn columncomputername;
			private DataColumn columncomputerip;
			private DataColumn columnostype;
			private DataColumn columncgroup;
			private DataColumn columnMacAddr;
			private DataColumn columnstatus;
			private DataColumn columnVALastScanDate;
			private DataColumn columnSpywareLastScanDate;
			private DataColumn columnSecurityLastScanDate;
			private DataColumn columnUpdateLastScanDate;
			private DataColumn columnUserDefinedLastScanDate;
			private DataColumn columnBlockedLastScanDate;
			private DataColumn columnHWLastScanDate;
			private DataColumn columnmanufacturer;
			private DataColumn columncomment;

			[DebuggerNonUserCode]
			public DMO_computerDataTable()
			{
				this.TableName = "DMO_computer";
				this.BeginInit();
				this.InitClass();
				this.EndInit();
			}

			[DebuggerNonUserCode]
			internal DMO_computerDataTable(DataTable table)
			{
				CopyTableSettings(this, table);
			}

			[DebuggerNonUserCode]
			protected DMO_computerDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				this.InitVars();
			}

			[DebuggerNonUserCode]
			public DataColumn idColumn
			{
				get { return this.columnid; }
			}

			[DebuggerNonUserCode]
			public DataColumn computernameColumn
			{
				get { return this.columncomputername; }
			}

			[DebuggerNonUserCode]
			public DataColumn computeripColumn
			{
				get { return this.columncomputerip; }
			}

			[DebuggerNonUserCode]
			public DataColumn ostypeColumn
			{
				get { return this.columnostype; }
			}

			[DebuggerNonUserCode]
			public DataColumn cgroupColumn
			{
				get { return this.columncgroup; }
			}

			[DebuggerNonUserCode]
			public DataColumn MacAddrColumn
			{
				get { return this.columnMacAddr; }
			}

			[DebuggerNonUserCode]
			public DataColumn statusColumn
			{
				get { return this.columnstatus; }
			}

			[DebuggerNonUserCode]
			public DataColumn VALastScanDateColumn
			{
				get { return this.columnVALastScanDate; }
			}

			[DebuggerNonUserCode]
			public DataColumn SpywareLastScanDateColumn
			{
				get { return this.columnSpywareLastScanDate; }
			}

			[DebuggerNonUserCode]
			public DataColumn SecurityLastScanDateColumn
			{
				get { return this.columnSecurityLastScanDate; }
			}

			[DebuggerNonUserCode]
			public DataColumn UpdateLastScanDateColumn
			{
				get { return this.columnUpdateLastScanDate; }
			}

			[DebuggerNonUserCode]
			public DataColumn UserDefinedLastScanDateColumn
			{
				get { return this.columnUserDefinedLastScanDate; }
			}

			[DebuggerNonUserCode]
			public DataColumn BlockedLastScanDateColumn
			{
				get { return this.columnBlockedLastScanDate; }
			}

			[DebuggerNonUserCode]
			public DataColumn HWLastScanDateColumn
			{
				get { return this.columnHWLastScanDate; }
			}

			[DebuggerNonUserCode]
			public DataColumn manufacturerColumn
			{
				get { return this.columnmanufacturer; }
			}

			[DebuggerNonUserCode]
			public DataColumn commentColumn
			{
				get { return this.columncomment; }
			}

			[DebuggerNonUserCode]
			[Browsable(false)]
			public int Count
			{
				get { return this.Rows.Count; }
			}

			[DebuggerNonUserCode]
			public DMO_computerRow this[int index]
			{
				get { return (DMO_computerRow)this.Rows[index]; }
			}

			public event DMO_computerRowChangeEventHandler DMO_computerRowChanging;

			public event DMO_computerRowChangeEventHandler DMO_computerRowChanged;

			public event DMO_computerRowChangeEventHandler DMO_computerRowDeleting;

			public event DMO_computerRowChangeEventHandler DMO_computerRowDeleted;

			[DebuggerNonUserCode]
			public void AddDMO_computerRow(DMO_computerRow row)
			{
				this.Rows.Add(row);
			}

			[DebuggerNonUserCode]
			public DMO_computerRow AddDMO_computerRow(string id, string computername, string computerip, string ostype, string cgroup, string MacAddr, string status, string VALastScanDate, string SpywareLastScanDate, string SecurityLastScanDate, string UpdateLastScanDate, string UserDefinedLastScanDate, string BlockedLastScanDate, string HWLastScanDate, string manufacturer, string comment)
			{
				DMO_computerRow rowDMO_computerRow = (DMO_computerRow)this.NewRow();
				rowDMO_computerRow.ItemArray = new object[] {
					id,
					computername,
					computerip,
					ostype,
					cgroup,
					MacAddr,
					status,
					VALastScanDate,
					SpywareLastScanDate,
					SecurityLastScanDate,
					UpdateLastScanDate,
					UserDefinedLastScanDate,
					BlockedLastScanDate,
					HWLastScanDate,
					manufacturer,
					comment };
				this.Rows.Add(rowDMO_computerRow);
				return rowDMO_computerRow;
			}

			[DebuggerNonUserCode]
			public DMO_computerRow FindByid(string id)
			{
				return (DMO_computerRow)this.Rows.Find(new object[] { id });
			}

			[DebuggerNonUserCode]
			public virtual IEnumerator GetEnumerator()
			{
				return this.Rows.GetEnumerator();
			}

			[DebuggerNonUserCode]
			public override DataTable Clone()
			{
				DMO_computerDataTable cln = (DMO_computerDataTable)base.Clone();
				cln.InitVars();
				return cln;
			}

			[DebuggerNonUserCode]
			protected override DataTable CreateInstance()
			{
				return new DMO_computerDataTable();
			}

			[DebuggerNonUserCode]
			internal void InitVars()
			{
				this.columnid = this.Columns["id"];
				this.columncomputername = this.Columns["computername"];
				this.columncomputerip = this.Columns["computerip"];
				this.columnostype = this.Columns["ostype"];
				this.columncgroup = this.Columns["cgroup"];
				this.columnMacAddr = this.Columns["MacAddr"];
				this.columnstatus = this.Columns["status"];
				this.columnVALastScanDate = this.Columns["VALastScanDate"];
				this.columnSpywareLastScanDate = this.Columns["SpywareLastScanDate"];
				this.columnSecurityLastScanDate = this.Columns["SecurityLastScanDate"];
				this.columnUpdateLastScanDate = this.Columns["UpdateLastScanDate"];
				this.columnUserDefinedLastScanDate = this.Columns["UserDefinedLastScanDate"];
				this.columnBlockedLastScanDate = this.Columns["BlockedLastScanDate"];
				this.columnHWLastScanDate = this.Columns["HWLastScanDate"];
				this.columnmanufacturer = this.Columns["manufacturer"];
				this.columncomment = this.Columns["comment"];
			}

			[DebuggerNonUserCode]
			private void InitClass()
			{
				this.columnid = new DataColumn("id", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnid);
				this.columncomputername = new DataColumn("computername", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columncomputername);
				this.columncomputerip = new DataColumn("computerip", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columncomputerip);
				this.columnostype = new DataColumn("ostype", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnostype);
				this.columncgroup = new DataColumn("cgroup", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columncgroup);
				this.columnMacAddr = new DataColumn("MacAddr", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnMacAddr);
				this.columnstatus = new DataColumn("status", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnstatus);
				this.columnVALastScanDate = new DataColumn("VALastScanDate", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnVALastScanDate);
				this.columnSpywareLastScanDate = new DataColumn("SpywareLastScanDate", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnSpywareLastScanDate);
				this.columnSecurityLastScanDate = new DataColumn("SecurityLastScanDate", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnSecurityLastScanDate);
				this.columnUpdateLastScanDate = new DataColumn("UpdateLastScanDate", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnUpdateLastScanDate);
				this.columnUserDefinedLastScanDate = new DataColumn("UserDefinedLastScanDate", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnUserDefinedLastScanDate);
				this.columnBlockedLastScanDate = new DataColumn("BlockedLastScanDate", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnBlockedLastScanDate);
				this.columnHWLastScanDate = new DataColumn("HWLastScanDate", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnHWLastScanDate);
				this.columnmanufacturer = new DataColumn("manufacturer", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columnmanufacturer);
				this.columncomment = new DataColumn("comment", typeof(string), null, MappingType.Element);
				this.Columns.Add(this.columncomment);
				this.Constraints.Add(new UniqueConstraint("PackageKey4", new DataColumn[] { this.columnid }, true));
				this.columnid.AllowDBNull = false;
				this.columnid.Unique = true;
			}

			[DebuggerNonUserCode]
			public DMO_computerRow NewDMO_computerRow()
			{
				return (DMO_computerRow)this.NewRow();
			}

			[DebuggerNonUserCode]
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new DMO_computerRow(builder);
			}

			[DebuggerNonUserCode]
			protected override Type GetRowType()
			{
				return typeof(DMO_computerRow);
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanged(DataRowChangeEventArgs e)
			{
				base.OnRowChanged(e);
				if (this.DMO_computerRowChanged != null)
				{
					this.DMO_computerRowChanged(this, new DMO_computerRowChangeEvent((DMO_computerRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (this.DMO_computerRowChanging != null)
				{
					this.DMO_computerRowChanging(this, new DMO_computerRowChangeEvent((DMO_computerRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleted(DataRowChangeEventArgs e)
			{
				base.OnRowDeleted(e);
				if (this.DMO_computerRowDeleted != null)
				{
					this.DMO_computerRowDeleted(this, new DMO_computerRowChangeEvent((DMO_computerRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			protected override void OnRowDeleting(DataRowChangeEventArgs e)
			{
				base.OnRowDeleting(e);
				if (this.DMO_computerRowDeleting != null)
				{
					this.DMO_computerRowDeleting(this, new DMO_computerRowChangeEvent((DMO_computerRow)e.Row, e.Action));
				}
			}

			[DebuggerNonUserCode]
			public void RemoveDMO_computerRow(DMO_computerRow row)
			{
				this.Rows.Remove(row);
			}

			[DebuggerNonUserCode]
			public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
			{
				return BuildTypedTableSchema(xs, "DMO_computerDataTable");
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_DETECTIONRow : DataRow
		{
			private PACKAGE_DETECTIONDataTable tablePACKAGE_DETECTION;

			[DebuggerNonUserCode]
			internal PACKAGE_DETECTIONRow(DataRowBuilder rb) : base(rb)
			{
				this.tablePACKAGE_DETECTION = (PACKAGE_DETECTIONDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string PACKAGE_IDN
			{
				get { return (string)this[this.tablePACKAGE_DETECTION.PACKAGE_IDNColumn]; }
				set { this[this.tablePACKAGE_DETECTION.PACKAGE_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string NAME
			{
				get { return (string)this[this.tablePACKAGE_DETECTION.NAMEColumn]; }
				set { this[this.tablePACKAGE_DETECTION.NAMEColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string VALUE
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE_DETECTION.VALUEColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE_DETECTION”中列“VALUE”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE_DETECTION.VALUEColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int ITEM_ORDER
			{
				get { return (int)this[this.tablePACKAGE_DETECTION.ITEM_ORDERColumn]; }
				set { this[this.tablePACKAGE_DETECTION.ITEM_ORDERColumn] = value; }
			}

			[DebuggerNonUserCode]
			public bool IsVALUENull()
			{
				return this.IsNull(this.tablePACKAGE_DETECTION.VALUEColumn);
			}

			[DebuggerNonUserCode]
			public void SetVALUENull()
			{
				this[this.tablePACKAGE_DETECTION.VALUEColumn] = Convert.DBNull;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_FILESRow : DataRow
		{
			private PACKAGE_FILESDataTable tablePACKAGE_FILES;

			[DebuggerNonUserCode]
			internal PACKAGE_FILESRow(DataRowBuilder rb) : base(rb)
			{
				this.tablePACKAGE_FILES = (PACKAGE_FILESDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string PACKAGE_FILES_IDN
			{
				get { return (string)this[this.tablePACKAGE_FILES.PACKAGE_FILES_IDNColumn]; }
				set { this[this.tablePACKAGE_FILES.PACKAGE_FILES_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string PACKAGE_IDN
			{
				get { return (string)this[this.tablePACKAGE_FILES.PACKAGE_IDNColumn]; }
				set { this[this.tablePACKAGE_FILES.PACKAGE_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string PACKAGE_FILES_HASH_IDN
			{
				get { return (string)this[this.tablePACKAGE_FILES.PACKAGE_FILES_HASH_IDNColumn]; }
				set { this[this.tablePACKAGE_FILES.PACKAGE_FILES_HASH_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int FLAGS
			{
				get
				{
					try
					{
						return (int)this[this.tablePACKAGE_FILES.FLAGSColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE_FILES”中列“FLAGS”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE_FILES.FLAGSColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string COMMAND_LINE
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE_FILES.COMMAND_LINEColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE_FILES”中列“COMMAND_LINE”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE_FILES.COMMAND_LINEColumn] = value; }
			}

			[DebuggerNonUserCode]
			public bool IsFLAGSNull()
			{
				return this.IsNull(this.tablePACKAGE_FILES.FLAGSColumn);
			}

			[DebuggerNonUserCode]
			public void SetFLAGSNull()
			{
				this[this.tablePACKAGE_FILES.FLAGSColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsCOMMAND_LINENull()
			{
				return this.IsNull(this.tablePACKAGE_FILES.COMMAND_LINEColumn);
			}

			[DebuggerNonUserCode]
			public void SetCOMMAND_LINENull()
			{
				this[this.tablePACKAGE_FILES.COMMAND_LINEColumn] = Convert.DBNull;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_FILES_HASHRow : DataRow
		{
			private PACKAGE_FILES_HASHDataTable tablePACKAGE_FILES_HASH;

			[DebuggerNonUserCode]
			internal PACKAGE_FILES_HASHRow(DataRowBuilder rb) : base(rb)
			{
				this.tablePACKAGE_FILES_HASH = (PACKAGE_FILES_HASHDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string PACKAGE_FILES_HASH_IDN
			{
				get { return (string)this[this.tablePACKAGE_FILES_HASH.PACKAGE_FILES_HASH_IDNColumn]; }
				set { this[this.tablePACKAGE_FILES_HASH.PACKAGE_FILES_HASH_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string FULL_PATH
			{
				get { return (string)this[this.tablePACKAGE_FILES_HASH.FULL_PATHColumn]; }
				set { this[this.tablePACKAGE_FILES_HASH.FULL_PATHColumn] = value; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_PRE_REQSRow : DataRow
		{
			private PACKAGE_PRE_REQSDataTable tablePACKAGE_PRE_REQS;

			[DebuggerNonUserCode]
			internal PACKAGE_PRE_REQSRow(DataRowBuilder rb) : base(rb)
			{
				this.tablePACKAGE_PRE_REQS = (PACKAGE_PRE_REQSDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string PACKAGE_PRE_REQS_IDN
			{
				get { return (string)this[this.tablePACKAGE_PRE_REQS.PACKAGE_PRE_REQS_IDNColumn]; }
				set { this[this.tablePACKAGE_PRE_REQS.PACKAGE_PRE_REQS_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string PRE_REQ_QUERY_IDN
			{
				get { return (string)this[this.tablePACKAGE_PRE_REQS.PRE_REQ_QUERY_IDNColumn]; }
				set { this[this.tablePACKAGE_PRE_REQS.PRE_REQ_QUERY_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string COMPUTER_IDN
			{
				get { return (string)this[this.tablePACKAGE_PRE_REQS.COMPUTER_IDNColumn]; }
				set { this[this.tablePACKAGE_PRE_REQS.COMPUTER_IDNColumn] = value; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_RELATIONSHIPSRow : DataRow
		{
			private PACKAGE_RELATIONSHIPSDataTable tablePACKAGE_RELATIONSHIPS;

			[DebuggerNonUserCode]
			internal PACKAGE_RELATIONSHIPSRow(DataRowBuilder rb) : base(rb)
			{
				this.tablePACKAGE_RELATIONSHIPS = (PACKAGE_RELATIONSHIPSDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string PACKAGE_RELATIONSHIPS_IDN
			{
				get { return (string)this[this.tablePACKAGE_RELATIONSHIPS.PACKAGE_RELATIONSHIPS_IDNColumn]; }
				set { this[this.tablePACKAGE_RELATIONSHIPS.PACKAGE_RELATIONSHIPS_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string PACKAGE_IDN
			{
				get { return (string)this[this.tablePACKAGE_RELATIONSHIPS.PACKAGE_IDNColumn]; }
				set { this[this.tablePACKAGE_RELATIONSHIPS.PACKAGE_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string RELATIONSHIP_IDN
			{
				get { return (string)this[this.tablePACKAGE_RELATIONSHIPS.RELATIONSHIP_IDNColumn]; }
				set { this[this.tablePACKAGE_RELATIONSHIPS.RELATIONSHIP_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int TYPE
			{
				get { return (int)this[this.tablePACKAGE_RELATIONSHIPS.TYPEColumn]; }
				set { this[this.tablePACKAGE_RELATIONSHIPS.TYPEColumn] = value; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGERow : DataRow
		{
			private PACKAGEDataTable tablePACKAGE;

			[DebuggerNonUserCode]
			internal PACKAGERow(DataRowBuilder rb) : base(rb)
			{
				this.tablePACKAGE = (PACKAGEDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string PACKAGE_IDN
			{
				get { return (string)this[this.tablePACKAGE.PACKAGE_IDNColumn]; }
				set { this[this.tablePACKAGE.PACKAGE_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int TYPE
			{
				get { return (int)this[this.tablePACKAGE.TYPEColumn]; }
				set { this[this.tablePACKAGE.TYPEColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string NAME
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE.NAMEColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“NAME”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.NAMEColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string DESCRIPTION
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE.DESCRIPTIONColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“DESCRIPTION”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.DESCRIPTIONColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string PACKAGE_FILES_HASH_IDN
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE.PACKAGE_FILES_HASH_IDNColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“PACKAGE_FILES_HASH_IDN”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.PACKAGE_FILES_HASH_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int INSTALL
			{
				get
				{
					try
					{
						return (int)this[this.tablePACKAGE.INSTALLColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“INSTALL”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.INSTALLColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string COMMAND_LINE
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE.COMMAND_LINEColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“COMMAND_LINE”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.COMMAND_LINEColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int HEAL_OPTIONS
			{
				get
				{
					try
					{
						return (int)this[this.tablePACKAGE.HEAL_OPTIONSColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“HEAL_OPTIONS”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.HEAL_OPTIONSColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int BACKGROUND
			{
				get
				{
					try
					{
						return (int)this[this.tablePACKAGE.BACKGROUNDColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“BACKGROUND”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.BACKGROUNDColumn] = value; }
			}

			[DebuggerNonUserCode]
			public int PRE_REQ_QUERY_IDN
			{
				get
				{
					try
					{
						return (int)this[this.tablePACKAGE.PRE_REQ_QUERY_IDNColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“PRE_REQ_QUERY_IDN”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.PRE_REQ_QUERY_IDNColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string PACKAGE_GUID
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE.PACKAGE_GUIDColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“PACKAGE_GUID”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.PACKAGE_GUIDColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string LegacyApmGuid
			{
				get
				{
					try
					{
						return (string)this[this.tablePACKAGE.LegacyApmGuidColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“PACKAGE”中列“LegacyApmGuid”的值为 DBNull。", e);
					}
				}
				set { this[this.tablePACKAGE.LegacyApmGuidColumn] = value; }
			}

			[DebuggerNonUserCode]
			public bool IsNAMENull()
			{
				return this.IsNull(this.tablePACKAGE.NAMEColumn);
			}

			[DebuggerNonUserCode]
			public void SetNAMENull()
			{
				this[this.tablePACKAGE.NAMEColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsDESCRIPTIONNull()
			{
				return this.IsNull(this.tablePACKAGE.DESCRIPTIONColumn);
			}

			[DebuggerNonUserCode]
			public void SetDESCRIPTIONNull()
			{
				this[this.tablePACKAGE.DESCRIPTIONColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsPACKAGE_FILES_HASH_IDNNull()
			{
				return this.IsNull(this.tablePACKAGE.PACKAGE_FILES_HASH_IDNColumn);
			}

			[DebuggerNonUserCode]
			public void SetPACKAGE_FILES_HASH_IDNNull()
			{
				this[this.tablePACKAGE.PACKAGE_FILES_HASH_IDNColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsINSTALLNull()
			{
				return this.IsNull(this.tablePACKAGE.INSTALLColumn);
			}

			[DebuggerNonUserCode]
			public void SetINSTALLNull()
			{
				this[this.tablePACKAGE.INSTALLColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsCOMMAND_LINENull()
			{
				return this.IsNull(this.tablePACKAGE.COMMAND_LINEColumn);
			}

			[DebuggerNonUserCode]
			public void SetCOMMAND_LINENull()
			{
				this[this.tablePACKAGE.COMMAND_LINEColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsHEAL_OPTIONSNull()
			{
				return this.IsNull(this.tablePACKAGE.HEAL_OPTIONSColumn);
			}

			[DebuggerNonUserCode]
			public void SetHEAL_OPTIONSNull()
			{
				this[this.tablePACKAGE.HEAL_OPTIONSColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsBACKGROUNDNull()
			{
				return this.IsNull(this.tablePACKAGE.BACKGROUNDColumn);
			}

			[DebuggerNonUserCode]
			public void SetBACKGROUNDNull()
			{
				this[this.tablePACKAGE.BACKGROUNDColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsPRE_REQ_QUERY_IDNNull()
			{
				return this.IsNull(this.tablePACKAGE.PRE_REQ_QUERY_IDNColumn);
			}

			[DebuggerNonUserCode]
			public void SetPRE_REQ_QUERY_IDNNull()
			{
				this[this.tablePACKAGE.PRE_REQ_QUERY_IDNColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsPACKAGE_GUIDNull()
			{
				return this.IsNull(this.tablePACKAGE.PACKAGE_GUIDColumn);
			}

			[DebuggerNonUserCode]
			public void SetPACKAGE_GUIDNull()
			{
				this[this.tablePACKAGE.PACKAGE_GUIDColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsLegacyApmGuidNull()
			{
				return this.IsNull(this.tablePACKAGE.LegacyApmGuidColumn);
			}

			[DebuggerNonUserCode]
			public void SetLegacyApmGuidNull()
			{
				this[this.tablePACKAGE.LegacyApmGuidColumn] = Convert.DBNull;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class DMO_CodecsRow : DataRow
		{
			private DMO_CodecsDataTable tableDMO_Codecs;

			[DebuggerNonUserCode]
			internal DMO_CodecsRow(DataRowBuilder rb) : base(rb)
			{
				this.tableDMO_Codecs = (DMO_CodecsDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string computerid
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.computeridColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“computerid”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.computeridColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string Codecs_Id
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.Codecs_IdColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“Codecs_Id”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.Codecs_IdColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string Description
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.DescriptionColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“Description”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.DescriptionColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string FileSize
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.FileSizeColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“FileSize”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.FileSizeColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string FileType
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.FileTypeColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“FileType”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.FileTypeColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string CodecGroup
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.CodecGroupColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“CodecGroup”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.CodecGroupColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string Manufacturer
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.ManufacturerColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“Manufacturer”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.ManufacturerColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string CodecName
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.CodecNameColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“CodecName”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.CodecNameColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string version
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.versionColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“version”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.versionColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string FileName
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.FileNameColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“FileName”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.FileNameColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string Extension
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_Codecs.ExtensionColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_Codecs”中列“Extension”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_Codecs.ExtensionColumn] = value; }
			}

			[DebuggerNonUserCode]
			public bool IscomputeridNull()
			{
				return this.IsNull(this.tableDMO_Codecs.computeridColumn);
			}

			[DebuggerNonUserCode]
			public void SetcomputeridNull()
			{
				this[this.tableDMO_Codecs.computeridColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsCodecs_IdNull()
			{
				return this.IsNull(this.tableDMO_Codecs.Codecs_IdColumn);
			}

			[DebuggerNonUserCode]
			public void SetCodecs_IdNull()
			{
				this[this.tableDMO_Codecs.Codecs_IdColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsDescriptionNull()
			{
				return this.IsNull(this.tableDMO_Codecs.DescriptionColumn);
			}

			[DebuggerNonUserCode]
			public void SetDescriptionNull()
			{
				this[this.tableDMO_Codecs.DescriptionColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsFileSizeNull()
			{
				return this.IsNull(this.tableDMO_Codecs.FileSizeColumn);
			}

			[DebuggerNonUserCode]
			public void SetFileSizeNull()
			{
				this[this.tableDMO_Codecs.FileSizeColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsFileTypeNull()
			{
				return this.IsNull(this.tableDMO_Codecs.FileTypeColumn);
			}

			[DebuggerNonUserCode]
			public void SetFileTypeNull()
			{
				this[this.tableDMO_Codecs.FileTypeColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsCodecGroupNull()
			{
				return this.IsNull(this.tableDMO_Codecs.CodecGroupColumn);
			}

			[DebuggerNonUserCode]
			public void SetCodecGroupNull()
			{
				this[this.tableDMO_Codecs.CodecGroupColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsManufacturerNull()
			{
				return this.IsNull(this.tableDMO_Codecs.ManufacturerColumn);
			}

			[DebuggerNonUserCode]
			public void SetManufacturerNull()
			{
				this[this.tableDMO_Codecs.ManufacturerColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsCodecNameNull()
			{
				return this.IsNull(this.tableDMO_Codecs.CodecNameColumn);
			}

			[DebuggerNonUserCode]
			public void SetCodecNameNull()
			{
				this[this.tableDMO_Codecs.CodecNameColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsversionNull()
			{
				return this.IsNull(this.tableDMO_Codecs.versionColumn);
			}

			[DebuggerNonUserCode]
			public void SetversionNull()
			{
				this[this.tableDMO_Codecs.versionColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsFileNameNull()
			{
				return this.IsNull(this.tableDMO_Codecs.FileNameColumn);
			}

			[DebuggerNonUserCode]
			public void SetFileNameNull()
			{
				this[this.tableDMO_Codecs.FileNameColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsExtensionNull()
			{
				return this.IsNull(this.tableDMO_Codecs.ExtensionColumn);
			}

			[DebuggerNonUserCode]
			public void SetExtensionNull()
			{
				this[this.tableDMO_Codecs.ExtensionColumn] = Convert.DBNull;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class DMO_computerRow : DataRow
		{
			private DMO_computerDataTable tableDMO_computer;

			[DebuggerNonUserCode]
			internal DMO_computerRow(DataRowBuilder rb) : base(rb)
			{
				this.tableDMO_computer = (DMO_computerDataTable)this.Table;
			}

			[DebuggerNonUserCode]
			public string id
			{
				get { return (string)this[this.tableDMO_computer.idColumn]; }
				set { this[this.tableDMO_computer.idColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string computername
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.computernameColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“computername”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.computernameColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string computerip
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.computeripColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“computerip”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.computeripColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string ostype
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.ostypeColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“ostype”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.ostypeColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string cgroup
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.cgroupColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“cgroup”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.cgroupColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string MacAddr
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.MacAddrColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“MacAddr”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.MacAddrColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string status
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.statusColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“status”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.statusColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string VALastScanDate
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.VALastScanDateColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“VALastScanDate”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.VALastScanDateColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string SpywareLastScanDate
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.SpywareLastScanDateColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“SpywareLastScanDate”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.SpywareLastScanDateColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string SecurityLastScanDate
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.SecurityLastScanDateColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“SecurityLastScanDate”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.SecurityLastScanDateColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string UpdateLastScanDate
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.UpdateLastScanDateColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“UpdateLastScanDate”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.UpdateLastScanDateColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string UserDefinedLastScanDate
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.UserDefinedLastScanDateColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“UserDefinedLastScanDate”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.UserDefinedLastScanDateColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string BlockedLastScanDate
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.BlockedLastScanDateColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“BlockedLastScanDate”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.BlockedLastScanDateColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string HWLastScanDate
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.HWLastScanDateColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“HWLastScanDate”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.HWLastScanDateColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string manufacturer
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.manufacturerColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“manufacturer”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.manufacturerColumn] = value; }
			}

			[DebuggerNonUserCode]
			public string comment
			{
				get
				{
					try
					{
						return (string)this[this.tableDMO_computer.commentColumn];
					}
					catch (InvalidCastException e)
					{
						throw new StrongTypingException("表“DMO_computer”中列“comment”的值为 DBNull。", e);
					}
				}
				set { this[this.tableDMO_computer.commentColumn] = value; }
			}

			[DebuggerNonUserCode]
			public bool IscomputernameNull()
			{
				return this.IsNull(this.tableDMO_computer.computernameColumn);
			}

			[DebuggerNonUserCode]
			public void SetcomputernameNull()
			{
				this[this.tableDMO_computer.computernameColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IscomputeripNull()
			{
				return this.IsNull(this.tableDMO_computer.computeripColumn);
			}

			[DebuggerNonUserCode]
			public void SetcomputeripNull()
			{
				this[this.tableDMO_computer.computeripColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsostypeNull()
			{
				return this.IsNull(this.tableDMO_computer.ostypeColumn);
			}

			[DebuggerNonUserCode]
			public void SetostypeNull()
			{
				this[this.tableDMO_computer.ostypeColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IscgroupNull()
			{
				return this.IsNull(this.tableDMO_computer.cgroupColumn);
			}

			[DebuggerNonUserCode]
			public void SetcgroupNull()
			{
				this[this.tableDMO_computer.cgroupColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsMacAddrNull()
			{
				return this.IsNull(this.tableDMO_computer.MacAddrColumn);
			}

			[DebuggerNonUserCode]
			public void SetMacAddrNull()
			{
				this[this.tableDMO_computer.MacAddrColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsstatusNull()
			{
				return this.IsNull(this.tableDMO_computer.statusColumn);
			}

			[DebuggerNonUserCode]
			public void SetstatusNull()
			{
				this[this.tableDMO_computer.statusColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsVALastScanDateNull()
			{
				return this.IsNull(this.tableDMO_computer.VALastScanDateColumn);
			}

			[DebuggerNonUserCode]
			public void SetVALastScanDateNull()
			{
				this[this.tableDMO_computer.VALastScanDateColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsSpywareLastScanDateNull()
			{
				return this.IsNull(this.tableDMO_computer.SpywareLastScanDateColumn);
			}

			[DebuggerNonUserCode]
			public void SetSpywareLastScanDateNull()
			{
				this[this.tableDMO_computer.SpywareLastScanDateColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsSecurityLastScanDateNull()
			{
				return this.IsNull(this.tableDMO_computer.SecurityLastScanDateColumn);
			}

			[DebuggerNonUserCode]
			public void SetSecurityLastScanDateNull()
			{
				this[this.tableDMO_computer.SecurityLastScanDateColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsUpdateLastScanDateNull()
			{
				return this.IsNull(this.tableDMO_computer.UpdateLastScanDateColumn);
			}

			[DebuggerNonUserCode]
			public void SetUpdateLastScanDateNull()
			{
				this[this.tableDMO_computer.UpdateLastScanDateColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsUserDefinedLastScanDateNull()
			{
				return this.IsNull(this.tableDMO_computer.UserDefinedLastScanDateColumn);
			}

			[DebuggerNonUserCode]
			public void SetUserDefinedLastScanDateNull()
			{
				this[this.tableDMO_computer.UserDefinedLastScanDateColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsBlockedLastScanDateNull()
			{
				return this.IsNull(this.tableDMO_computer.BlockedLastScanDateColumn);
			}

			[DebuggerNonUserCode]
			public void SetBlockedLastScanDateNull()
			{
				this[this.tableDMO_computer.BlockedLastScanDateColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsHWLastScanDateNull()
			{
				return this.IsNull(this.tableDMO_computer.HWLastScanDateColumn);
			}

			[DebuggerNonUserCode]
			public void SetHWLastScanDateNull()
			{
				this[this.tableDMO_computer.HWLastScanDateColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IsmanufacturerNull()
			{
				return this.IsNull(this.tableDMO_computer.manufacturerColumn);
			}

			[DebuggerNonUserCode]
			public void SetmanufacturerNull()
			{
				this[this.tableDMO_computer.manufacturerColumn] = Convert.DBNull;
			}

			[DebuggerNonUserCode]
			public bool IscommentNull()
			{
				return this.IsNull(this.tableDMO_computer.commentColumn);
			}

			[DebuggerNonUserCode]
			public void SetcommentNull()
			{
				this[this.tableDMO_computer.commentColumn] = Convert.DBNull;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_DETECTIONRowChangeEvent : EventArgs
		{
			private PACKAGE_DETECTIONRow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public PACKAGE_DETECTIONRowChangeEvent(PACKAGE_DETECTIONRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public PACKAGE_DETECTIONRow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_FILESRowChangeEvent : EventArgs
		{
			private PACKAGE_FILESRow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public PACKAGE_FILESRowChangeEvent(PACKAGE_FILESRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILESRow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_FILES_HASHRowChangeEvent : EventArgs
		{
			private PACKAGE_FILES_HASHRow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public PACKAGE_FILES_HASHRowChangeEvent(PACKAGE_FILES_HASHRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public PACKAGE_FILES_HASHRow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_PRE_REQSRowChangeEvent : EventArgs
		{
			private PACKAGE_PRE_REQSRow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public PACKAGE_PRE_REQSRowChangeEvent(PACKAGE_PRE_REQSRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public PACKAGE_PRE_REQSRow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGE_RELATIONSHIPSRowChangeEvent : EventArgs
		{
			private PACKAGE_RELATIONSHIPSRow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public PACKAGE_RELATIONSHIPSRowChangeEvent(PACKAGE_RELATIONSHIPSRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public PACKAGE_RELATIONSHIPSRow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class PACKAGERowChangeEvent : EventArgs
		{
			private PACKAGERow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public PACKAGERowChangeEvent(PACKAGERow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public PACKAGERow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class DMO_CodecsRowChangeEvent : EventArgs
		{
			private DMO_CodecsRow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public DMO_CodecsRowChangeEvent(DMO_CodecsRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public DMO_CodecsRow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
		public class DMO_computerRowChangeEvent : EventArgs
		{
			private DMO_computerRow eventRow;
			private DataRowAction eventAction;

			[DebuggerNonUserCode]
			public DMO_computerRowChangeEvent(DMO_computerRow row, DataRowAction action)
			{
				this.eventRow = row;
				this.eventAction = action;
			}

			[DebuggerNonUserCode]
			public DMO_computerRow Row
			{
				get { return this.eventRow; }
			}

			[DebuggerNonUserCode]
			public DataRowAction Action
			{
				get { return this.eventAction; }
			}
		}
	}
}
