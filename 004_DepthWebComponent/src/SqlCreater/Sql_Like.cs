using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Sql_Like 的摘要说明。
	/// </summary>
	[ToolboxItem(false)]
	public class Sql_Like:Sql_Expression
	{
		/// <summary>
		/// This class adds no members. It differs from Sql_Expression only by its type.
		/// </summary>
		public Sql_Like()
		{
		}
	}
}
