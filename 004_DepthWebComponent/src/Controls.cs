/*
 * Adds a TextBox whose SafeText is re-encoded from Text on every read while Text stays raw, and a
 * CollectionEditor that passes its Type straight to the base.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;

namespace Depth.Web.Controls
{
	/// <summary>
	/// 文本框,SafeText返回经HTML编码的文本,可直接输出到页面
	/// </summary>
	public class SafeTextBox : TextBox
	{
		public string SafeText
		{
			get { return HttpUtility.HtmlEncode(Text); }
		}
	}
}

namespace Depth.Web
{
	/// <summary>
	/// 集合属性的设计时编辑器,由子类给出可新建的项类型
	/// </summary>
	public class ItemCollectionEditor : CollectionEditor
	{
		public ItemCollectionEditor(Type type) : base(type)
		{
		}
	}
}
