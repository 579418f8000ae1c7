/*
 * Builds UltraTree nodes from DataTable rows, either as a parent/child hierarchy or as a flat list
 * under the tree or under one node. Each node gets the row's trimmed CHS text, an ObjTreeNodeTag
 * copy of the row, an expanded state and an image that GetImg loads from the BITMAP file name.
 */
using System;
using System.Data;
using Infragistics.Win.UltraWinTree;
using System.Collections;
using System.IO;
using System.Drawing;

namespace common
{
	public class MetaBuildTree
	{
		public MetaBuildTree()
		{}

		//增加新节点
		public static void BuildTree(DataTable dt, UltraTree tre,bool isNewTre,string Imagespath)
		{
			UltraTreeNode tndChild;
			// When isNewTre is true, the selection is cleared and every existing node removed, so
			// the rows replace the tree; otherwise they are added beside the current nodes.
			if( isNewTre )
			{
				foreach ( UltraTreeNode tnd in tre.SelectedNodes )
					tnd.Selected = false;

				tre.Nodes.Clear();
			}
			DataView dv = new DataView(dt);
			// Rows with shorter lenpath come first, because a row with a non-empty path looks up
			// its parent in h1; if that parent was not added earlier, the lookup yields null and
			// the Add call throws.
			dv.Sort=" lenpath asc ";
			// Maps each trimmed METAOBJRELATIONS_IDN to its node; a duplicate id makes
			// Hashtable.Add throw.
			System.Collections.Hashtable h1 = new Hashtable();
			
			for ( int i = 0; i< dv.Count ; i++ )
			{
				if ( string.Format("{0}",dv[i]["path"]).Trim().Length > 0 )
				{
					UltraTreeNode parent = (UltraTreeNode)h1[dv[i]["PARENTREL_IDN"].ToString().Trim()];

					tndChild = parent.Nodes.Add("", dv[i]["CHS"].ToString().Trim()); 
					tndChild.Tag = new ObjTreeNodeTag(dv[i]);
					tndChild.Expanded = true;
					tndChild.Override.NodeAppearance.Image=GetImg(dv[i]["BITMAP"].ToString().Trim(),Imagespath);
					h1.Add(dv[i]["METAOBJRELATIONS_IDN"].ToString().Trim(),tndChild);
				}
				else
				{
					// A row whose path is empty or only whitespace becomes a top-level node.
					UltraTreeNode t = tre.Nodes.Add("", dv[i]["CHS"].ToString().Trim()); 
					t.Tag = new ObjTreeNodeTag(dv[i]);
					t.Expanded = true;
					t.Override.NodeAppearance.Image=GetImg(dv[i]["BITMAP"].ToString().Trim(),Imagespath);
					h1.Add(dv[i]["METAOBJRELATIONS_IDN"].ToString().Trim(),t);
				}
			}

		}

		public static void BuildTree(DataTable dt, UltraTree tre,string Imagespath)
		{
			System.Data.DataView dv = new DataView(dt);
			// Rows are added in view order as top-level nodes, with no hierarchy.
			for ( int i = 0; i< dt.Rows.Count ; i++ )
			{
				UltraTreeNode t = tre.Nodes.Add("", dv[i]["CHS"].ToString().Trim());  
				t.Tag = new ObjTreeNodeTag(dv[i]);
				t.Expanded = true;
				t.Override.NodeAppearance.Image = GetImg(dv[i]["BITMAP"].ToString().Trim(),Imagespath);  
			}

		}

		
		public static void BuildTree(DataTable dt, UltraTreeNode tnd,string Imagespath)
		{
			System.Data.DataView dv = new DataView(dt);
			for ( int i = 0; i< dt.Rows.Count ; i++ )
			{
				// Same as the previous overload, but the rows become children of tnd.
				UltraTreeNode t = tnd.Nodes.Add("", dv[i]["CHS"].ToString().Trim());  
				t.Tag = new ObjTreeNodeTag(dv[i]);
				t.Expanded = true;
				t.Override.NodeAppearance.Image = GetImg(dv[i]["BITMAP"].ToString().Trim(),Imagespath);  
			}

		}
		
		/// <summary>
		/// 封装读取图片的方法
		/// </summary>
		private static object GetImg(string fileName,string Imagespath)
		{
			// For example, Imagespath "C:\app" and file "a.bmp" give "C:\app\Images\a.bmp"; a
			// missing file returns null and the node shows no image.
			fileName = Imagespath + @"\Images\" + fileName;
			if( File.Exists(fileName) )
			{
				return Image.FromFile(fileName);  
			}
			else
				return null;
		}
	}
}
