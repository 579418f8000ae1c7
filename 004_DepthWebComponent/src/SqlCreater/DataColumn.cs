/*
 * Holds one column name and an optional alias, read by SqlCreater's column lists.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// 数据表字段所需的数据表名与字段名
	/// </summary>
	[ToolboxItem(false)]
	public class DataColumn : System.ComponentModel.Component
	{
		public DataColumn()
		{
			
		}
		/// <summary>
		/// Only the select list uses it; null or empty means no "as" clause.
		/// </summary>
		private string AsName_value;
		private string ColumnName_value;
		/// <summary>
		/// 设置或得到数据库字段名
		/// </summary>
		public string ColumnName
		{
			get
			{
				return ColumnName_value;
			}
			set
			{
				ColumnName_value = value;
			}
		}
		/// <summary>
		/// 设置或得到Sql语句中字段的别名，如果为空，则不产生别名
		/// </summary>
		public string AsName
		{
			get
			{
				return AsName_value;
			}
			set
			{
				AsName_value = value;
			}
		}
	}
}
