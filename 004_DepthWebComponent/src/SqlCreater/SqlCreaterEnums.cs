namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// 控件选定的方式
	/// </summary>
	public enum SelectMode
	{
		/// <summary>
		/// Chooses between selecting by the control itself and by its value.
		/// </summary>
		Control,
		Value
	}
	/// <summary>
	/// SQL语句间的逻辑关系
	/// </summary>
	public enum EnumRelation
	{
		/// <summary>
		/// Joins query conditions with AND or OR.
		/// </summary>
		and,or
	}
}
