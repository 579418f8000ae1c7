// 001 BusinessControl: C11 the meta-object tree under a root node of the console's tree, with
// the node images from ..\..\Images as the console's layout has them.
using System;
using System.Drawing;
using BusinessControl;
using DataAccess;
using Infragistics.Win.UltraWinTree;

namespace DataWeb
{
    public static class BusinessControlExample
    {
        public static void C11()
        {
            // The same operator inserts the rows, reads their ids, and at the end deletes them, so
            // the only rows this job adds to METAOBJECTS and METAOBJRELATIONS are removed again.
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
            // Each name gets a METAOBJECTS row and a relation under parent 0. The new id is read
            // back as the largest METAOBJECTS_IDN right after the insert and kept in ids for the
            // relation and the deletes.
            foreach (string name in new[] { "DMO_computer", "DMO_biosinfo" })
            {
                bo.ExecuteNonQuery("insert METAOBJECTS(OBJECTNAME,CHS,ENU)values(@n,@chs,@n)", "@n,varchar;@chs,nvarchar", name, name == "DMO_computer" ? "计算机" : "BIOS");
                ids.Add(Convert.ToInt32(bo.ExecuteScalar("select max(METAOBJECTS_IDN) from METAOBJECTS")));
                // The bitmap is named after the object, but only DMO_computer.bmp is written
                // below, so the two nodes differ in whether their image file exists.
                bo.ExecuteNonQuery("insert METAOBJRELATIONS(PARENTREL_IDN,METAOBJECTS_IDN,BITMAP)values(0,@id,@bmp)", "@id,int;@bmp,varchar", ids[ids.Count - 1], name + ".bmp");
            }
            System.IO.Directory.CreateDirectory("../../Images");
            new Bitmap(16, 16).Save("../../Images/DMO_computer.bmp", System.Drawing.Imaging.ImageFormat.Bmp);

            // ShowObjectTree fills this root's Nodes. The loop prints each child's key, the
            // tableName of its DetailNodeTag and whether its node appearance got an image.
            UltraTreeNode root = new UltraTreeNode { Key = "root", Text = "资产" };
            TreeHelper.ShowObjectTree(root);
            foreach (UltraTreeNode node in root.Nodes)
                Console.WriteLine(root.Text + " / " + node.Text + ": key " + node.Key + ", table " + ((DetailNodeTag)node.Tag).tableName + ", image " + (node.Override.NodeAppearance.Image != null));

            // Relations are deleted before the objects they point at, the reverse of the insert
            // order.
            foreach (int id in ids)
            {
                bo.ExecuteNonQuery("delete METAOBJRELATIONS where METAOBJECTS_IDN=@id", "@id,int", id);
                bo.ExecuteNonQuery("delete METAOBJECTS where METAOBJECTS_IDN=@id", "@id,int", id);
            }
            bo.Close();
        }
    }
}
