/*
 * Holds the having conditions and the relation that joins them in SqlCreater.GetSql.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Having语句的对象
	/// </summary>
	[ToolboxItem(false)]
	public class HavingObject:System.ComponentModel.Component
	{
		private bool Enabled_value = true;
		public HavingObject()
		{
			Having_value=new Sql_ExpressionCollection();
		}
		/// <summary>
		/// Its enum name is written between conditions, with a space on each side.
		/// </summary>
		private EnumRelation Relation_value;
		public EnumRelation Relation
		{
			get
			{
				return Relation_value;
			}
			set
			{
				Relation_value = value;
			}
		}
		/// <summary>
		/// Created in the constructor and read-only. If no condition yields text, no having clause
		/// appears.
		/// </summary>
		private Sql_ExpressionCollection Having_value;
		public virtual Sql_ExpressionCollection Conditions
		{
			get
			{
				return Having_value;
			}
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
	}
}
