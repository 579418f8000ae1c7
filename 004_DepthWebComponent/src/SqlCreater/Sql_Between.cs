/*
 * Holds a between condition with a start bound and an end bound. Each bound comes from a fixed
 * string or a web control, chosen by its own mode. It also has a data type, negation and an enable
 * switch.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Sql_between 的摘要说明。
	/// </summary>
	[ToolboxItem(false)]
	public class Sql_Between:System.ComponentModel.Component
	{
		/// <summary>
		/// Backs BetweenEndValue, while Value_value1 backs BetweenStartValue, so the unsuffixed
		/// value field is the end bound.
		/// </summary>
		private string Value_value="";

		private string Value_value1="";
		/// <summary>
		/// Mode_value and Control_value belong to the start bound and the fields ending in 1 to the
		/// end bound, the reverse of the value fields.
		/// </summary>
		private SelectMode Mode_value;
		private SelectMode Mode_value1;
		private System.Web.UI.WebControls.WebControl Control_value;
		private System.Web.UI.WebControls.WebControl Control_value1;
		private bool IsNot_value=false;
		/// <summary>
		/// Left at SqlDbType's zero member, BigInt, until set.
		/// </summary>
		private System.Data.SqlDbType DataType_value;
		private bool Enabled_value=true;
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
		public SelectMode ModeStart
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
		public SelectMode ModeEnd
		{
			get
			{
				return Mode_value1;
			}
			set
			{
				Mode_value1 = value;
			}
		}
		public System.Web.UI.WebControls.WebControl BetweenStartControl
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
		public System.Web.UI.WebControls.WebControl BetweenEndControl
		{
			get
			{
				return Control_value1;
			}
			set
			{
				Control_value1 = value;
			}
		}
		public string BetweenEndValue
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
		public string BetweenStartValue
		{
			get
			{
				return Value_value1;
			}
			set
			{
				Value_value1 = value;
			}
		}
		public Sql_Between()
		{
			
		}
	}
}
