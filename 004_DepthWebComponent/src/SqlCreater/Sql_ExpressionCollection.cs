/*
 * A typed list of conditions, edited at design time by SqlConditionEditer. The indexer casts, so a
 * Sql_Snippet read through it throws, which is why SqlCreater enumerates items as plain objects.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	[ToolboxItem(false)]
	[System.ComponentModel.Editor(typeof(SqlConditionEditer),typeof(System.Drawing.Design.UITypeEditor))]
	public class Sql_ExpressionCollection : System.Collections.CollectionBase
	{
		public Sql_Expression this[int index]
		{
			get
			{
				return (Sql_Expression)List[index];
			}
		}
	}
}
