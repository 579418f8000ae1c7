// Stand-in for the commercial Infragistics WinForms controls (UltraWinTree, UltraWinDock,
// UltraWinTabs), with only the members 001_BusinessControl and 008_common call. The tree keeps its
// nodes, keys, texts, tags, images and selection; the dock manager keeps its areas and panes and
// shows, activates and pins them on the panes' controls. Neither draws an Infragistics look.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public class Appearance
	{
		public object Image { get; set; }
	}
}

namespace Infragistics.Win.UltraWinTree
{
	public class Override
	{
		public Infragistics.Win.Appearance NodeAppearance { get; } = new Infragistics.Win.Appearance();
	}

	public class TreeNodesCollection : List<UltraTreeNode>
	{
		public new UltraTreeNode Add(UltraTreeNode node)
		{
			base.Add(node);
			return node;
		}

		public UltraTreeNode Add(string key, string text)
		{
			UltraTreeNode node = new UltraTreeNode();
			node.Key = key;
			node.Text = text;
			return Add(node);
		}
	}

	public class UltraTreeNode
	{
		public string Key { get; set; }
		public string Text { get; set; }
		public object Tag { get; set; }
		public bool Expanded { get; set; }
		public bool Selected { get; set; }
		public Override Override { get; } = new Override();
		public TreeNodesCollection Nodes { get; } = new TreeNodesCollection();
	}

	public class UltraTree : Control
	{
		public TreeNodesCollection Nodes { get; } = new TreeNodesCollection();

		/// <summary>A snapshot of the selected nodes, walking the whole tree.</summary>
		public List<UltraTreeNode> SelectedNodes
		{
			get
			{
				List<UltraTreeNode> selected = new List<UltraTreeNode>();
				Stack<UltraTreeNode> todo = new Stack<UltraTreeNode>(Nodes);
				while (todo.Count > 0)
				{
					UltraTreeNode n = todo.Pop();
					if (n.Selected) selected.Add(n);
					foreach (UltraTreeNode c in n.Nodes) todo.Push(c);
				}
				return selected;
			}
		}
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabSizing { AutoSize, Fixed, Justified, SizeToFit, TabsPerRow, Compressed }

	public class TabGroupSettings
	{
		public TabSizing TabSizing { get; set; }
	}
}

namespace Infragistics.Win.UltraWinDock
{
	public enum ChildPaneStyle { HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup }

	public class PaneSettings
	{
		public Infragistics.Win.Appearance TabAppearance { get; } = new Infragistics.Win.Appearance();
	}

	public class DockableControlPane
	{
		public DockableControlPane(string key, string text, Control control)
		{
			Key = key;
			Text = text;
			Control = control;
		}

		public string Key { get; set; }
		public string Text { get; set; }
		public string TextTab { get; set; }
		public Control Control { get; }
		public bool Closed { get; set; }
		public PaneSettings Settings { get; } = new PaneSettings();

		public void Show()
		{
			Closed = false;
			Control.Visible = true;
		}

		public void Activate()
		{
			Control.BringToFront();
		}
	}

	public class DockAreaPane
	{
		public List<DockableControlPane> Panes { get; } = new List<DockableControlPane>();
		public ChildPaneStyle ChildPaneStyle { get; set; }
		public Size Size { get; set; }
		public Infragistics.Win.UltraWinTabs.TabGroupSettings GroupSettings { get; } = new Infragistics.Win.UltraWinTabs.TabGroupSettings();
		public bool Pinned { get; private set; }

		public void Pin()
		{
			Pinned = true;
		}
	}

	public class DockAreasCollection : List<DockAreaPane>
	{
		/// <summary>An area is held once; adding it again keeps the panes added to it since.</summary>
		public new void Add(DockAreaPane area)
		{
			if (!Contains(area)) base.Add(area);
		}
	}

	public class UltraDockManager : System.ComponentModel.Component
	{
		public DockAreasCollection DockAreas { get; } = new DockAreasCollection();

		/// <summary>The control panes of all areas, in the order they were added.</summary>
		public List<DockableControlPane> ControlPanes
		{
			get
			{
				List<DockableControlPane> panes = new List<DockableControlPane>();
				foreach (DockAreaPane area in DockAreas) panes.AddRange(area.Panes);
				return panes;
			}
		}
	}
}
