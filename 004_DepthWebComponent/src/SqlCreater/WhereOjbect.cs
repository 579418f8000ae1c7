/*
 * Holds the where conditions, the relation that joins them and an on/off switch. ParseChildren
 * with "Conditions" lets condition items be written as the component's inner content in markup.
 */
using System.ComponentModel;
using System.Web.UI;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Where子句的类
	/// </summary>
	[ToolboxItem(false)]
	[ParseChildren(true,"Conditions")]
	public class WhereOjbect:System.ComponentModel.Component
	{
		private bool Enabled_value = true;

		public WhereOjbect()
		{
			Where_value=new Sql_ExpressionCollection();
		}
		/// <summary>
		/// 控制所有Where条件是否启用
		/// </summary>
		[Description("控制所有Where条件是否启用")] 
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
		private Sql_ExpressionCollection Where_value;

		public virtual Sql_ExpressionCollection Conditions
		{
			get
			{
				return Where_value;
			}
			// Unlike Having's list, this one can be replaced, even with null, which GetSql checks
			// before use.
			set
			{
				Where_value=value;
			}
		}
		/// <summary>
		/// Its enum name is written between the where conditions.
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
	}
}
