using System.ComponentModel;
using System.Web.UI;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// SqlCreater 的摘要说明。
	/// </summary>
	[ParseChildren(true, "Where")]
	public class SqlCreater : System.ComponentModel.Component
	{
		/// <summary>
		/// ParseChildren maps inner markup to the Where property.
		/// </summary>
		private FromObject From_value;
		public SelectOjbect Select
		{
			get
			{
				return Select_value;
			}
		}
		public WhereOjbect Where
		{
			get
			{
				return Where_value;
			}
		}
		public HavingObject Having
		{
			get
			{
				return Having_value;
			}
		}
		public GroupByObject GroupBy
		{
			get
			{
				return GroupBy_value;
			}
		}
		public OrderByObject OrderBy
		{
			get
			{
				return OrderBy_value;
			}
		}
		public FromObject From
		{
			get
			{
				return From_value;
			}
		}
		/// <summary>
		/// Every clause object is created here, and none has a setter, so these properties are
		/// never null.
		/// </summary>
		public SqlCreater()
		{
			From_value=new FromObject();
			Where_value=new WhereOjbect();
			Having_value=new HavingObject();			
			GroupBy_value=new GroupByObject();
			OrderBy_value=new OrderByObject();
			Select_value=new SelectOjbect();
		}
		private WhereOjbect Where_value;
		private HavingObject Having_value;
		private GroupByObject GroupBy_value;
		private OrderByObject OrderBy_value;
		private SelectOjbect Select_value;

		/// <summary>
		/// 获取Sql语句
		/// </summary>
		public string GetSql()
		{
			string Sql="";
			return Sql;
		}
	}
}
