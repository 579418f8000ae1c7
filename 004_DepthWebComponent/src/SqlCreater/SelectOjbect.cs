/*
 * Settings for the select list: the columns, an on/off switch and an optional top count.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// 设置Sql语句Select后面的内容
	/// </summary>
	[ToolboxItem(false)]
	public class SelectOjbect:System.ComponentModel.Component
	{
		public bool EnableTop
		{
			get
			{
				return EnableTop_value;
			}
			set
			{
				EnableTop_value = value;
			}
		}

		private bool EnableTop_value = true;
		/// <summary>
		/// When false, GetSql writes no select keyword or column list, and the text starts at "
		/// from".
		/// </summary>
		private bool Enabled_value=true;
		public int TopCount
		{
			get
			{
				return TopCount_value;
			}
			set
			{
				TopCount_value = value;
			}
		}
		/// <summary>
		/// Default 500, so while EnableTop stays true the query begins "select top 500 ".
		/// </summary>
		private int TopCount_value = 500;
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
		public SelectOjbect()
		{
			Columns_value=new DataColumnCollection();
		}
		/// <summary>
		/// An empty list makes the select list "*".
		/// </summary>
		private DataColumnCollection Columns_value;
		public DataColumnCollection Columns
		{
			get
			{
				return Columns_value;
			}
		}
	}
}
