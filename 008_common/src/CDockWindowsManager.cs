/*
 * Embeds a form as a tab in a docked Infragistics pane, or brings back the pane it already has.
 * SetDockWindows searches the manager's control panes for a key equal to the form's Name. A match
 * is shown if closed, then activated. With no match, InitDockWindows wraps the form through
 * AddDockTab and docks the given area.
 */
using Infragistics.Win.UltraWinDock;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;
namespace common
{
	public class CDockWindowsManager
	{
		public CDockWindowsManager()
		{
		}

		public static void SetDockWindows(UltraDockManager udm,Form form,Form mdiform,int imgIndex,DockAreaPane dockAreaLeft)
		{
			if (udm.ControlPanes.Count > 0)
			{
				for (int i = 0; i < udm.ControlPanes.Count; i++)
				{
					// The match test runs before the last-index test, so a match at the final pane
					// stops the loop before a second pane is made.
					if (udm.ControlPanes[i].Key == form.Name)
					{
						if (udm.ControlPanes[i].Closed == true)
						{
							udm.ControlPanes[i].Show();
							udm.ControlPanes[i].Activate();
							break;
						}
						else
						{
							udm.ControlPanes[i].Activate();
							break;
						}
					}
					// Reached only when no pane matched.
					if (i == udm.ControlPanes.Count - 1 )
					{
						InitDockWindows(udm,form,mdiform,imgIndex,dockAreaLeft);
						break;
					}
				}
			}
			else
			{
				InitDockWindows(udm,form,mdiform,imgIndex,dockAreaLeft);
			}
		}

		private static void InitDockWindows(UltraDockManager udm,Form form,Form mdiform,int imgIndex,DockAreaPane dockAreaLeft)
		{
			dockAreaLeft.Panes.Add(AddDockTab(form,mdiform,imgIndex));
			dockAreaLeft.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
			dockAreaLeft.Size = new System.Drawing.Size(200,270);
			dockAreaLeft.GroupSettings.TabSizing = Infragistics.Win.UltraWinTabs.TabSizing.Justified;
			dockAreaLeft.Pin();
			udm.DockAreas.Add(dockAreaLeft);
			// Activates the last control pane, taken to be the one just added.
			udm.ControlPanes[udm.ControlPanes.Count-1].Activate();
		}

		private static DockableControlPane AddDockTab(Form form,Form midform,int imgIndex)
		{
			System.Windows.Forms.Panel pnlControl = new System.Windows.Forms.Panel();
			midform.Controls.Add(pnlControl);

			// Parenting the form to the panel requires it not to be top-level.
			form.TopLevel=false;
			form.MdiParent =midform;
			form.Parent = pnlControl;
			form.Visible =true;
			form.Dock = DockStyle.Fill;
			form.FormBorderStyle=FormBorderStyle.None;//沒有FormBorderStyle會整個重畫
			DockableControlPane dkPane = new DockableControlPane(form.Name, form.Text, pnlControl);
			dkPane.Key = form.Name;
			dkPane.Text = form.Text;
			dkPane.TextTab = form.Text;
			dkPane.Settings.TabAppearance.Image = imgIndex;
			pnlControl.Visible =true;
			return dkPane;
		}		

	}
}
