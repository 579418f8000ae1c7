/*
 * A raw SQL fragment added to a where or having clause in parentheses when it is enabled and not
 * empty. It has no field, value or negation.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	/// <summary>
	/// Sql_Snippet 的摘要说明。
	/// </summary>
	[ToolboxItem(false)]
	public class Sql_Snippet:System.ComponentModel.Component
	{
		/// <summary>
		/// Inserted verbatim, so "a=1 or b=2" becomes (a=1 or b=2).
		/// </summary>
		private string Expression_value="";
		private bool Enabled_value=true;
		public string Expression
		{
			get
			{
				return Expression_value;
			}
			set
			{
				Expression_value = value;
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
		public Sql_Snippet()
		{
		}
	}
}
