/*
 * Holds the table list and the distinct flag that SqlCreater.GetSql reads.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// From语句的对象
	/// </summary>
	[ToolboxItem(false)]
	public class FromObject : System.ComponentModel.Component
	{
		/// <summary>
		/// On by default; when false, GetSql leaves out the from clause.
		/// </summary>
		private bool Enabled_value = true;
		private System.ComponentModel.Container components = null;
		public  FromObject(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		public FromObject()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		public bool Enabled
		{
			get
			{
				return Enabled_value;
			}
			set
			{
				Enabled_value = value;
			}
		}
		/// <summary>
		/// Written verbatim after " from ", so several tables go in as one string, such as "a, b"
		/// or a join.
		/// </summary>
		private string TableNames_value;
		/// <summary>
		/// Read for the select clause, not the from clause: true puts "distinct " right after
		/// "select ".
		/// </summary>
		private bool IsDistinct_value;
		/// <summary>
		/// 设置或得到将要查询的表名,(表的数量可大于等于1)
		/// </summary>
		[Description("设置或得到将要查询的表名,(表的数量可大于等于1)")] 
		public string TableNames
		{
			get
			{
				return TableNames_value;
			}
			set
			{
				TableNames_value = value;
			}
		}
		/// <summary>
		/// 设置或得到Sql语句中是否加入distinct
		/// </summary>
		[Description("设置或得到Sql语句中是否加入distinct")] 
		public bool IsDistinct
		{
			get
			{
				return IsDistinct_value;
			}
			set
			{
				IsDistinct_value = value;
			}
		}
	}
}
