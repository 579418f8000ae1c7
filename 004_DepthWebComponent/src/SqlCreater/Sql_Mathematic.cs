/*
 * A condition whose Operator text goes between the field name and the value; ">=" gives "age >=
 * 18".
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Sql_Mathematic 的摘要说明。
	/// </summary>
	[ToolboxItem(false)]
	public class Sql_Mathematic:Sql_Expression
	{
		/// <summary>
		/// Written as is; other condition kinds use "=" instead.
		/// </summary>
		private string Operator_value="";
		/// <summary>
		/// 设置或读取运算符
		/// </summary>
		public string Operator
		{
			get
			{
				return Operator_value;
			}
			set
			{
				Operator_value = value;
			}
		}
		public Sql_Mathematic()
		{
		}
	}
}
