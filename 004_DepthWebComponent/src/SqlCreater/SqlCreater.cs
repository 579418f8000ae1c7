/*
 * Builds a select statement as text from six clause objects created in the constructor. GetSql
 * appends each enabled clause in a fixed order: select list, from, where, group by, having, order
 * by. ColumnList turns column collections into comma lists. Conditions turns condition collections
 * into one joined predicate, taking each value from a fixed string or from a page control's text.
 * Quote writes numeric values bare and everything else as single-quoted literals with inner quotes
 * doubled.
 */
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
			// With defaults, no columns and TableNames "t", the result is "select top 500 * from
			// t".
			string Sql="";
			if(Select.Enabled)
			{
				// The distinct flag comes from From, not Select, and precedes top: "select
				// distinct top 500 ".
				Sql="select "+(From.IsDistinct?"distinct ":"")+(Select.EnableTop?"top "+Select.TopCount+" ":"");
				Sql+=Select.Columns.Count==0?"*":ColumnList(Select.Columns,true);
			}
			if(From.Enabled)
				Sql+=" from "+From.TableNames;
			// Where's list can be replaced through its setter, so it is checked for null; Having's
			// list is fixed and never null.
			if(Where.Enabled&&Where.Conditions!=null)
				Sql+=Conditions(" where ",Where.Conditions,Where.Relation);
			if(GroupBy.Enabled&&GroupBy.Columns.Count>0)
				Sql+=" group by "+ColumnList(GroupBy.Columns,false);
			if(Having.Enabled)
				Sql+=Conditions(" having ",Having.Conditions,Having.Relation);
			if(OrderBy.Enabled&&OrderBy.Columns.Count>0)
				Sql+=" order by "+ColumnList(OrderBy.Columns,false);
			return Sql;
		}

		//字段列表,AsName不为空时加别名
		private static string ColumnList(DataColumnCollection columns,bool withAs)
		{
			string[] names=new string[columns.Count];
			for(int i=0;i<columns.Count;i++)
				names[i]=columns[i].ColumnName+(withAs&&columns[i].AsName!=null&&columns[i].AsName!=""?" as "+columns[i].AsName:"");
			return string.Join(", ",names);
		}

		//启用的条件按Relation连接;值为空(或等于范例值)的条件不参与查询
		private static string Conditions(string keyword,Sql_ExpressionCollection conditions,EnumRelation relation)
		{
			System.Collections.ArrayList parts=new System.Collections.ArrayList();
			foreach(object item in conditions)
			{
				Sql_Expression e=item as Sql_Expression;
				// Snippets are added in parentheses as written. Any item that is not a
				// Sql_Expression then meets the next check and is skipped.
				if(item is Sql_Snippet&&((Sql_Snippet)item).Enabled&&((Sql_Snippet)item).Expression!="")
					parts.Add("("+((Sql_Snippet)item).Expression+")");
				if(e==null||!e.Enabled)
					continue;
				// Control mode reads the text of a control that implements ITextControl; in every
				// other case the fixed Value is used.
				string value=e.Mode==SelectMode.Control&&e.Control is ITextControl?((ITextControl)e.Control).Text:e.Value;
				// A Sql_Demo whose value still equals its Demo text counts as blank and adds
				// nothing.
				if(value==null||value==""||(e is Sql_Demo&&value==((Sql_Demo)e).Demo))
					continue;
				string part;
				// Like always quotes as VarChar and wraps the value in %, so "ab" gives name like
				// '%ab%'.
				if(e is Sql_Like)
					part=e.FiledName+" like "+Quote("%"+value+"%",System.Data.SqlDbType.VarChar);
				else if(e is Sql_In)
				{
					// Each item is trimmed and quoted on its own: with Int type, "1, 2,x" gives in
					// (1,2,'x').
					string[] values=value.Split(',');
					for(int i=0;i<values.Length;i++)
						values[i]=Quote(values[i].Trim(),e.DataType);
					part=e.FiledName+" in ("+string.Join(",",values)+")";
				}
				else
					part=e.FiledName+" "+(e is Sql_Mathematic?((Sql_Mathematic)e).Operator:"=")+" "+Quote(value,e.DataType);
				// IsNot wraps the whole part, giving not (a = 1).
				parts.Add(e.IsNot?"not ("+part+")":part);
			}
			if(parts.Count==0)
				return "";
			// Parts are joined by the relation's enum name R, giving " where p1 R p2".
			return keyword+string.Join(" "+relation+" ",(string[])parts.ToArray(typeof(string)));
		}

		//数值类型不加引号,其余加单引号并转义
		private static string Quote(string value,System.Data.SqlDbType type)
		{
			switch(type)
			{
				case System.Data.SqlDbType.BigInt: case System.Data.SqlDbType.Int: case System.Data.SqlDbType.SmallInt: case System.Data.SqlDbType.TinyInt:
				case System.Data.SqlDbType.Bit: case System.Data.SqlDbType.Decimal: case System.Data.SqlDbType.Float: case System.Data.SqlDbType.Real:
				case System.Data.SqlDbType.Money: case System.Data.SqlDbType.SmallMoney:
					decimal number;
					// NumberStyles.Number allows a sign, a decimal point and thousands separators
					// but no exponent, so "-1,000.5" stays bare while "1e5" is quoted even for
					// Float.
					if(decimal.TryParse(value,System.Globalization.NumberStyles.Number,System.Globalization.CultureInfo.InvariantCulture,out number))
						return value;
					break;
			}
			// Non-numeric types and numeric values that fail to parse end here; it's becomes
			// 'it''s'.
			return "'"+value.Replace("'","''")+"'";
		}
	}
}
