/*
 * Design-time collection editor for condition lists that offers six kinds of new item.
 */
using System;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// SqlConditionEditer 的摘要说明。
	/// </summary>
	public class SqlConditionEditer: ItemCollectionEditor
	{
		public SqlConditionEditer(Type type):base(type)
		{
		}
		/// <summary>
		/// Each type listed can be created as a new item, and they are offered in this order.
		/// </summary>
		protected override Type[] CreateNewItemTypes()
		{
			Type[] types = new Type[6];
			types[0] = typeof(Sql_Mathematic);
			types[1] = typeof(Sql_Like);
			types[2] = typeof(Sql_In);
			types[3] = typeof(Sql_Between);
			types[4] = typeof(Sql_Snippet);
			types[5] = typeof(Sql_Demo);
			return types;
		}
	}
}
