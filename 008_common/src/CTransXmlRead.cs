/*
 * Reads values out of an XML file named by XmlPath. Each public method first calls ReadXml, which
 * reloads the whole file into the shared _xmldoc and points _xmlnode at its root. XmlPath must
 * therefore be set before any call, and every call sees the file as it is on disk at that moment.
 * Lookups select a direct child of the root by name and read the inner text of it or of its
 * children. The Layout methods turn any failure into an empty-string result instead of an
 * exception.
 */
using System;
using System.Xml;
namespace common
{
	public class CTransXmlRead
	{   
		private XmlNode _xmlnode;
		private XmlNodeList _xmlnodelist;
		private XmlElement _xmlelem;
		private string _xmlpath;
		private XmlDocument _xmldoc = new XmlDocument();
		public string XmlPath
		{
			get { return _xmlpath; }
			set { _xmlpath = value; }
		}
		public CTransXmlRead()
		{
		}

		private void ReadXml()
		{
			// With the resolver set to null, the loader does not fetch external resources that the
			// file refers to, such as a DTD.
			_xmldoc.XmlResolver = null;
			_xmldoc.Load(_xmlpath);
			_xmlnode = _xmldoc.DocumentElement;
		}

		
		public string[] ViewHostIP()
		{
			ReadXml();
			XmlNode hostips=_xmlnode.SelectSingleNode("ips");
			// The array is sized by ChildNodes.Count, so every child node takes a slot, and the
			// cast below throws if a child is a comment or text node rather than an element.
			string[] list=new string[hostips.ChildNodes.Count];
			int i=0;
			foreach (XmlNode hostip in hostips)
			{
				_xmlelem=(XmlElement)hostip;
				list[i]=_xmlelem.InnerText;
				i++;
			}
			return list;
		}
		public string[] ViewFiles(string paraName)
		{
			ReadXml();

			XmlNode filenodes=_xmlnode.SelectSingleNode("files");
			string[] list=new string[filenodes.ChildNodes.Count];
			int i=0;
			foreach (XmlNode file in filenodes)
			{
				// Each child of files must contain an element named paraName; if one lacks it,
				// SelectSingleNode returns null and reading InnerText throws.
				XmlNode pPName= file.SelectSingleNode(paraName);
				list[i]=pPName.InnerText;
				i++;
				
			}
			return list;
		}

		public DateTime ViewTime()
		{
			ReadXml();
			XmlNode starttimenodes=_xmlnode.SelectSingleNode("starttime");
			string abcYear=starttimenodes.InnerText;

			IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
			// With en-US rules and AdjustToUniversal, a value such as 10:00 +02:00 comes back as
			// 08:00 UTC.
			DateTime newFileTime = DateTime.Parse(abcYear, culture, System.Globalization.DateTimeStyles.AdjustToUniversal);
			return newFileTime;
		}
		public string STASK_STATUS(string paraName)
		{
			ReadXml();
			
			XmlNode filenodes=_xmlnode.SelectSingleNode("SV_TASK");
			string list="";
			int i=0;
			// Each pass overwrites list, so the result is the text of the last child of SV_TASK,
			// or an empty string when it has no children.
			foreach (XmlNode file in filenodes)
			{
				_xmlelem=(XmlElement)file;
				list=_xmlelem.InnerText;
				i++;

			}
			return list;
		}
		public string[] LayoutReadeNodeValue(string parentName,string childName)
		{
			ReadXml();
			string[] pstr;
			try
			{
				XmlNode filenodes=_xmlnode.SelectSingleNode(parentName);
				pstr=new string[filenodes.ChildNodes.Count];
				int i=0;
				foreach (XmlNode file in filenodes)
				{
					XmlNode pPName= file.SelectSingleNode(childName);
					pstr[i]=pPName.InnerText;
					i++;
			
				}
				return pstr;
			}
			catch
			{
				// A missing parent or child lands here and yields a one-item array holding an
				// empty string, while a parent with no children yields a zero-length array.
				pstr=new string[1];
				pstr[0]="";
				return pstr;
			}
		}
		public string[] LayoutReadeTreeNodeValue(string parentName,string childName)
		{
			ReadXml();
			string[] pstr;
			try
			{
				XmlNode filenodes=_xmlnode.SelectSingleNode(parentName);
				pstr=new string[filenodes.ChildNodes.Count];
				int i=0;
				foreach (XmlNode file in filenodes)
				{
					// This reads each child's own text, where LayoutReadeNodeValue reads a named
					// element inside each child.
					_xmlelem=(XmlElement)file;
					pstr[i]=_xmlelem.InnerText;
					i++;
			
				}
				return pstr;
			}
			catch
			{
				pstr=new string[1];
				pstr[0]="";
				return pstr;
			}
		}
		public string LayoutReadeOtherNodeValue(string NodeName)
		{
			ReadXml();
			string pstr="";
			try
			{
				XmlNode filenodes=_xmlnode.SelectSingleNode(NodeName);
				pstr=filenodes.InnerText;
				return pstr;
			}
			catch
			{
				// A missing node makes filenodes null, and the caught exception returns the empty
				// string.
				return pstr;
			}
		}
	}
}
