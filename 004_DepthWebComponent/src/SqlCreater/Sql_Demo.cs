using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Sql_Demo 的摘要说明。
	/// </summary>
	[ToolboxItem(false)]
	public class Sql_Demo:Sql_Expression
	{
        private string Demo_value="";
		/// <summary>
		/// 设置或读取范例值
		/// </summary>
		public string Demo
		{
			get
			{
				return Demo_value;
			}
			set
			{
				Demo_value = value;
			}
		}
		/// <summary>
		/// This class adds only the Demo sample value, which starts empty, to the base condition.
		/// </summary>
		public Sql_Demo()
		{
		}
	}
}
