/*
 * Saves and restores the input state of a Panel's direct child controls through a Hashtable.
 * GetAsText clears the shared table, fills it with one entry per supported child keyed by control
 * ID, and hands it to StringIO to turn into a string. LoadDataFromText goes the other way: it
 * replaces the table with one parsed from a string and writes each entry back to the control found
 * under that key. The panel must be set through ThePanel before either call, and the same controls
 * and item lists should exist when loading as when saving.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Depth.Web.Component
{
	public class PanelSaver : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Starts as an empty Panel, so calls made before a panel is assigned see no controls.
		/// </summary>
		private Panel thePanel = new Panel();
		/// <summary>
		/// The save and load paths share this table: GetIDAndValueToHashTable clears and refills
		/// it, and LoadDataFromText replaces it.
		/// </summary>
		Hashtable ht=new Hashtable();
		
		public PanelSaver(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public PanelSaver()
		{
			InitializeComponent();
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		/// <summary>
		/// 需要保存和读取的平铺容器
		/// </summary>
		public System.Web.UI.WebControls.Panel ThePanel
		{
			get
			{
				return thePanel;	
			}
			set
			{
				thePanel=value;	
			}
		}

		/// <summary>
		/// 取得容器中的Id
		/// </summary>
		public string[] GetControlsIDInPanel()
		{
			System.Collections.ArrayList ar=new ArrayList();
			// Only direct children are listed and nested controls are not visited. LiteralControl
			// children are skipped, so each returned slot is a control's ID, which is null for a
			// control without one.
			for(int i=0;i<ThePanel.Controls.Count;i++)
			{
				if(ThePanel.Controls[i].GetType()!=typeof(LiteralControl))
				ar.Add(ThePanel.Controls[i].ID);
			}
			string[] idest=new string[ar.Count];
			ar.CopyTo(idest);
			return idest;
		}
		
		
		/// <summary>
		/// 将改容器内支持的类型的控件的ID和数据存储到哈希表中
		/// </summary>
		/// <returns>存储信息的哈希表</returns>
		private Hashtable GetIDAndValueToHashTable()
		{
			// The clear is needed because the table is a field; without it a second save would
			// call Add with keys already present and throw.
			ht.Clear();
			for(int i=0;i<ThePanel.Controls.Count;i++)
			{
				SetControlInfoToHashTable(ht,ThePanel.Controls[i]);
			}
			return ht;
		} 
		/// <summary>
		/// Each branch tests the exact runtime type, so a class derived from one of these controls
		/// falls through to the exception. Hashtable.Add throws when two children share an ID or an
		/// ID is null.
		/// </summary>
		private void SetControlInfoToHashTable(Hashtable table,Control control)
		{
			if(control.GetType()==typeof(LiteralControl))
			{
				return;
			}
			if(control.GetType()==typeof(TextBox))
			{
				table.Add(((TextBox)control).ID,((TextBox)control).Text);
			}
			else if(control.GetType()==typeof(ListBox))
			{
				ListBox lb=(ListBox)control;
				// ListBox and DropDownList store the selected index, which is -1 when nothing is
				// selected.
				table.Add(lb.ID,lb.SelectedIndex);
			}
			else if(control.GetType()==typeof(DropDownList))
			{
				DropDownList ddl=(DropDownList)control;
				table.Add(ddl.ID,ddl.SelectedIndex);
			}
			else if(control.GetType()==typeof(RadioButton))
			{
				RadioButton rb=(RadioButton)control;
				// An unchecked box stores a single space, so that it differs from an empty Text.
				// Restore compares the stored value with Text, so the checked state comes back
				// only if Text is unchanged.
				if(rb.Checked==true)
					table.Add(rb.ID,rb.Text);
				else
					table.Add(rb.ID," ");
			}
			else if(control.GetType()==typeof(CheckBox))
			{
				CheckBox cb=(CheckBox)control;
				if(cb.Checked==true)
					table.Add(cb.ID,cb.Text);
				else
					table.Add(cb.ID," ");
			}
			else if(control.GetType()==typeof(RadioButtonList))
			{
				RadioButtonList rbl=(RadioButtonList)control;
				// A selected item's Text is stored, and an empty string when there is no
				// selection.
				if(rbl.SelectedIndex!=-1)
					table.Add(rbl.ID,rbl.SelectedItem.Text);
				else
					table.Add(rbl.ID,"");
			}
			else if(control.GetType()==typeof(CheckBoxList))
			{
				CheckBoxList cbl=(CheckBoxList)control;
				// There is one slot per item: the item Value when it is checked, a single space
				// otherwise. For example, items A, B and C with only B checked give {" ","B"," "}.
				string[] s=new string[cbl.Items.Count];
				for(int i=0;i<cbl.Items.Count;i++)
				{
					if(cbl.Items[i].Selected)
						s[i]=cbl.Items[i].Value;
					else
						s[i]=" ";
				}
				table.Add(cbl.ID,s);
			}
			else if(control.GetType()==typeof(Label))
			{
				Label l=(Label)control;
				table.Add(l.ID,l.Text);
			}
			else
				throw new Exception("发现不能识别的控件!控件类型："+control.GetType());
		}

		private void hashToControl(Hashtable table)
		{
			// The loop walks the table rather than the panel, so keys without a matching control
			// are ignored and controls absent from the table keep their current state.
			IDictionaryEnumerator enumerator=table.GetEnumerator();
			while(enumerator.MoveNext())
			{
				Control obj=ThePanel.FindControl(enumerator.Key.ToString());
				if(obj!=null&&obj.GetType()!=typeof(LiteralControl))
				{
					if(obj.GetType()==typeof(TextBox))
					{
						((TextBox)obj).Text=enumerator.Value.ToString();
					}
					else if(obj.GetType()==typeof(ListBox))
					{
						// The index is parsed from its text form; a value of -1 clears the
						// selection.
						int ss=int.Parse(enumerator.Value.ToString());
						((ListBox)obj).SelectedIndex=ss;
					}
					else if(obj.GetType()==typeof(DropDownList))
					{
						((DropDownList)obj).SelectedIndex=Convert.ToInt32(enumerator.Value);
					}
					else if(obj.GetType()==typeof(RadioButton))
					{
						if(enumerator.Value.ToString()==((RadioButton)obj).Text)
							((RadioButton)obj).Checked=true;
						else
							((RadioButton)obj).Checked=false;
					}
					else if(obj.GetType()==typeof(CheckBox))
					{
						if(((CheckBox)obj).Text!=enumerator.Value.ToString())
							((CheckBox)obj).Checked=false;
						else
							((CheckBox)obj).Checked=true;
					}
					else if(obj.GetType()==typeof(RadioButtonList))
					{
						if(enumerator.Value!=null||enumerator.Value.ToString()!="")
						{
							for(int i=0;i<((RadioButtonList)obj).Items.Count;i++)
							{
								// This matches on the item Text, as saving stores
								// SelectedItem.Text.
								if(((RadioButtonList)obj).Items[i].Text==enumerator.Value.ToString())
								{
									((RadioButtonList)obj).SelectedIndex=i;
									break;
								}
							}
						}		
					}
					else if(obj.GetType()==typeof(CheckBoxList))
					{
						CheckBoxList cbl=(CheckBoxList)obj;
						string[] s=new string[cbl.Items.Count];
						// Restore expects '|'-separated text matched to items by position, and
						// item i is checked only when part i equals its Value. For example, "|B|"
						// splits into {"","B",""} and checks only the second item. Without a '|',
						// every slot stays null, so every item ends up unchecked.
						if(enumerator.Value.ToString().IndexOf('|')!=-1)
							s=enumerator.Value.ToString().Split('|');
						for(int i=0;i<cbl.Items.Count;i++)
						{
							if(cbl.Items[i].Value.ToString()==s[i])
								cbl.Items[i].Selected=true;
							else
								cbl.Items[i].Selected=false;
						}
					}
					else if(obj.GetType()==typeof(Label))
					{
						((Label)obj).Text=enumerator.Value.ToString();
					}
					else
						throw new Exception("发现不能识别的控件!控件类型："+obj.GetType());
				}
			}
		}
		/// <summary>
		/// 以字符串的形式返回当前容器内指定类型的信息数据
		/// </summary>
		/// <returns>返回的字符串</returns>
		public string GetAsText()
		{
			// The table is refilled first, so the returned text reflects the controls as they are
			// now.
			GetIDAndValueToHashTable();
			return Depth.String.StringIO.HashTableToString(ht);
		}

		/// <summary>
		/// 从特定格式的字符串中装载数据
		/// </summary>
		/// <param name="s">包含数据的字符串</param>
		public void LoadDataFromText(string s)
		{
			// The parsed table replaces the field, and the next save clears it.
			ht=Depth.String.StringIO.StringToHashTable(s);
			hashToControl(ht);
		}
	}
}
