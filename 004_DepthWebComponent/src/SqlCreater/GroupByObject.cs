/*
 * Holds the columns and the on/off switch for the group by clause that SqlCreater builds.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	[ToolboxItem(false)]
	public class GroupByObject:System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;
		private bool Enabled_value = true;
		public GroupByObject(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			Columns_value=new DataColumnCollection();
		}
		public GroupByObject()
		{
			InitializeComponent();
			Columns_value=new DataColumnCollection();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		/// <summary>
		/// Created by both constructors and read-only, so never null. An empty list leaves the
		/// clause out, and aliases are ignored here.
		/// </summary>
		private DataColumnCollection Columns_value;
		public DataColumnCollection Columns
		{
			get
			{
				return Columns_value;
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
	}
}
