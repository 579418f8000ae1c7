/*
 * Builds tree nodes from the cached metadata, adding one child under the given node for each
 * METAOBJRELATIONS row, in PARENTREL_IDN order. Each child's key comes from the relation row, and
 * its text comes from the METAOBJECTS row with that id, found by GetObjById. Its icon is an image
 * file named by the relation's BITMAP, if that file exists. A DetailNodeTag holding the object's
 * table name and id is attached to each child.
 */
using System;
using System.Text;
using Infragistics.Win.UltraWinTree;
using DataAccess;
using System.Data;
using System.Drawing;
using PublicResource;

namespace BusinessControl
{
    public class DetailNodeTag
    {
        public string tableName = "";
        public string tableText = "";
        public string id = "";
        public string pid = "";
        public string path = "";
    }
    public class TreeHelper
    {
        public static void  ShowObjectTree(UltraTreeNode pNode)
        {
 
            SVMeta mo = MetaObjs.MetaObject;
            for (int i = 0; i < mo.METAOBJRELATIONS.Count; i++)
            {
                UltraTreeNode newNode = new UltraTreeNode();
                newNode.Expanded = true;
                newNode.Key = mo.METAOBJRELATIONS[i].METAOBJECTS_IDN;
                // Throws if no METAOBJECTS row matches the relation's object id.
                SVMeta.METAOBJECTSRow r  = GetObjById(newNode.Key);
                newNode.Text = r.CHS;
                // The image path is resolved relative to the process's current directory, two
                // levels up, and the icon is skipped when the file is absent.
                if (System.IO.File.Exists(System.IO.Path.Combine("..", "..", "Images", mo.METAOBJRELATIONS[i].BITMAP)))
                {
                    newNode.Override.NodeAppearance.Image =
                        Image.FromFile(System.IO.Path.Combine("..", "..", "Images", mo.METAOBJRELATIONS[i].BITMAP));
                }
                // Only tableName and id are set here; the other tag fields keep their empty-string
                // defaults.
                DetailNodeTag tag = new DetailNodeTag();
                tag.tableName = r.OBJECTNAME;
                tag.id = r.METAOBJECTS_IDN;
                newNode.Tag = tag;
                
                pNode.Nodes.Add(newNode);
            }
        }
        /// <summary>
        /// Scans METAOBJECTS in order and returns the first row whose id equals objId; if none
        /// matches, it throws an exception with a localized message.
        /// </summary>
        static SVMeta.METAOBJECTSRow  GetObjById(string objId)
        {
            SVMeta mo = MetaObjs.MetaObject;
            for (int j = 0; j < mo.METAOBJECTS.Count; j++)
            {
                if (mo.METAOBJECTS[j].METAOBJECTS_IDN == objId )
                {
                    
                    return mo.METAOBJECTS[j];
                }
            }
            string msg = ResourceLib.GetString("BusinessControl.TreeHelper.GetObjById.Msg1", typeof(BusinessControlFrm));
            throw new Exception(msg);
        }
    }
}
