/*
 * Holds the columns and the on/off switch for the order by clause that SqlCreater builds.
 */
using System.ComponentModel;
namespace Depth.Web.Component.SqlCreater
{
	[ToolboxItem(false)]
	public class OrderByObject:System.ComponentModel.Component
	{
		private bool Enabled_value = true;
		private System.ComponentModel.Container components = null;
		public OrderByObject(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			Columns_value=new DataColumnCollection();
		}
		public OrderByObject()
		{
			InitializeComponent();
			Columns_value=new DataColumnCollection();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		/// <summary>
		/// Never null. Columns are written in list order, joined by ", ", without aliases, and an
		/// empty list drops the clause.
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
