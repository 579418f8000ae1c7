/*
 * Writes an alert script into the current response. Backslashes are doubled before quotes are
 * escaped, so the added backslashes aren't doubled again.
 */
using System;
using System.Web;

namespace Depth.Web
{
	/// <summary>
	/// 向当前页面输出客户端脚本
	/// </summary>
	public class JScript
	{
		//弹出提示框
		public static void Alert(string message)
		{
			HttpContext.Current.Response.Write("<script language=\"javascript\">alert('" + message.Replace("\\", "\\\\").Replace("'", "\\'") + "');</script>");
		}
	}
}
