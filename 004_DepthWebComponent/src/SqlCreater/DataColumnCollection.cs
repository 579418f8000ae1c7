/*
 * A list of DataColumn items, read by index in SqlCreater.ColumnList.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// 选择查询子句中所用的字段的集合
	/// </summary>
	[ToolboxItem(false)]
	public class DataColumnCollection:System.Collections.CollectionBase
	{
		public DataColumn this[int index]
		{
			get
			{
				// Casts on read, so a stored item of another type throws InvalidCastException
				// here.
				return (DataColumn)List[index];
			}
		}
	}
}
