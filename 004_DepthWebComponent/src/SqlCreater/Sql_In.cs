using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Sql_In 的摘要说明。
	/// </summary>
	[ToolboxItem(false)]
	public class Sql_In:Sql_Expression
	{
		/// <summary>
		/// This class adds no members. It differs from Sql_Expression only by its type.
		/// </summary>
		public Sql_In()
		{
		}
	}
}
