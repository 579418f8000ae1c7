/*
 * Settings shared by where and having conditions and read by SqlCreater.Conditions: field name,
 * data type, a fixed value or source control, negation and an enable switch. Subclasses choose the
 * operator kind.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Sql_Expression 的摘要说明。
	/// </summary>
	[ToolboxItem(false)]
	public abstract class Sql_Expression : System.ComponentModel.Component
	{
		[Description("设置预查询字段的数据类型")] 
		public System.Data.SqlDbType DataType
		{
			get
			{
				return DataType_value;
			}
			set
			{
				DataType_value = value;
			}
		}
		[Description("设置或读取数据库字段名称")] 
		public string FiledName
		{
			get
			{
				return FiledName_value;
			}
			set
			{
				FiledName_value = value;
			}
		}
		[Description("设置或读取查确定的值")] 
		public string Value
		{
			get
			{
				return Value_value;
			}
			set
			{
				Value_value = value;
			}
		}
		[Description("控制该条件是否启用")] 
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
		/// Only controls that implement ITextControl are read; for any other control Value is used
		/// even in Control mode.
		/// </summary>
		[Description("设置或读取条件中使用的控件")] 
		public System.Web.UI.WebControls.WebControl Control
		{
			get
			{
				return Control_value;
			}
			set
			{
                Control_value = value;
			}
		}
		[Description("设置或读取该条件是根据控件值生成语句还是使用确定值,如设置为Value则设置Control将无意义")] 
		public SelectMode Mode
		{
			get
			{
				return Mode_value;
			}
			set
			{
				Mode_value = value;
			}
		}
		[Description("控制是否在此条件前加Not关键字")] 
		public bool IsNot
		{
			get
			{
				return IsNot_value;
			}
			set
			{
				IsNot_value = value;
			}
		}
		/// <summary>
		/// Left at SqlDbType's zero member, BigInt, so a value that parses as a number is written
		/// unquoted unless DataType is set.
		/// </summary>
		private System.Data.SqlDbType DataType_value;
		/// <summary>
		/// Written into the SQL exactly as given.
		/// </summary>
		private string FiledName_value="";
		private string Value_value="";
		private System.Web.UI.WebControls.WebControl Control_value;
		private SelectMode Mode_value;
		private bool Enabled_value=true;
		private bool IsNot_value=false;
		protected Sql_Expression()
		{
		}
	}
}
