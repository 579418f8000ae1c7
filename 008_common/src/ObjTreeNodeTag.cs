/*
 * Copies seven columns of a data row into public string fields, so a tree node's Tag carries the
 * row's ids, path, bitmap name and text without keeping the row itself.
 */
using System;
using System.Data;

namespace common
{
	public class ObjTreeNodeTag
	{
		public string METAOBJRELATIONS_IDN="";
		public string PARENTREL_IDN="";
		public string METAOBJECTS_IDN="";
		public string BITMAP="";
		public string CHS="";
		public string Path="";
		public string OBJECTNAME="";

		/// <summary>
		/// Each value goes through string.Format and Trim, so DBNull or null becomes an empty
		/// string and no field is left null.
		/// </summary>
		public ObjTreeNodeTag(DataRowView dr)
		{
			METAOBJRELATIONS_IDN=		string.Format("{0}",dr["METAOBJRELATIONS_IDN"]).Trim();
			PARENTREL_IDN=	        	string.Format("{0}",dr["PARENTREL_IDN"]).Trim();
			METAOBJECTS_IDN=	        string.Format("{0}",dr["METAOBJECTS_IDN"]).Trim();
			BITMAP=  	                string.Format("{0}",dr["BITMAP"]).Trim();
			CHS=	                    string.Format("{0}",dr["CHS"]).Trim();
			Path=	                    string.Format("{0}",dr["Path"]).Trim();
			OBJECTNAME=	                string.Format("{0}",dr["OBJECTNAME"]).Trim();
		}
	}
}
