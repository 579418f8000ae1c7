using System.ComponentModel;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Depth.Web.Component
{
	/// <summary>
	/// PanelCover 的摘要说明。
	/// </summary>
	public class PanelCover : System.ComponentModel.Component
	{
		/// <summary>
		/// Duplicates are allowed, and the same panel may be added twice.
		/// </summary>
		private ArrayList Panels = new ArrayList();
		/// <summary>
		/// 该构造函数,通过按钮控制面版的切换，效果看起来就像是标签页。
		/// </summary>
		public PanelCover()
		{
			

		}
		/// <summary>
		/// 把面板加到集合类中
		/// </summary>
		/// <param name="panel"></param>
		public void Add(Panel panel)
		{
			Panels.Add(panel);
		}
		/// <summary>
		/// 隐藏所有面板;
		/// </summary>
		/// <param name="hide">true隐藏；False显示</param>
		public void HideAllPanels(bool hide)
		{
			// Passing false shows every registered panel.
			foreach(Panel p in Panels)
				p.Visible = !hide;
		}
		/// <summary>
		/// 只显示指定的面板
		/// </summary>
		/// <param name="panel">指定的面板</param>
		public void ShowPanel(Panel panel)
		{
			// Panels are compared by reference. Passing an unregistered panel hides them all.
			foreach(Panel p in Panels)
				if (p == panel)
				p.Visible = true;
			else
				p.Visible = false;
		}
		/// <summary>
		/// 只显示指定的多个面板
		/// </summary>
		/// <param name="somePanle">面板数组</param>
		public void ShowPanels(Panel[] somePanle)
		{
			// Registered panels missing from the array are hidden. Each panel passed in is shown if
			// registered and hidden otherwise.
			HideAllPanels(true);
			foreach(Panel p in somePanle)
			{
				foreach(Panel panelObjInList in Panels)
				{
					if (panelObjInList == p)
					{
						p.Visible = true;
						break;
					}
					else
					{
						p.Visible = false;
					}
				}
			}
		}
	}
}
