/*
 * On each tick this picks up .ini files placed in tmp_DMS/tmp0009 under the system drive root. It
 * moves each one into tmp_DMS/tmp0007 and hands the moved path to Com.ReadFileIntoDatabase.
 * Because files leave tmp0009 before parsing, a file is not parsed again on later ticks.
 * TransXmlRead loads the XML file named by XmlPath and returns lists or single values found under
 * its root element. Each of its public readers reloads the file first, so XmlPath must be set
 * before any call, and edits on disk are seen on the next call.
 */
using System;
using System.Data;
using System.IO;

namespace nordaRex
{	
	/// <summary>
	/// 从文件读信息入数据库
	/// </summary>
	public sealed class ReadDbFileTimer : DMS.Common.BaseTimer
	{
		
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="interval"></param>
		public ReadDbFileTimer(int interval) : base(interval) {}

		/// <summary>
		/// 方法
		/// </summary>
		protected override void OnTimer()
		{
			string syssystempath = Environment.SystemDirectory;
			// This gives the drive root: for C:\Windows\system32 IndexOf returns 2, so
			// Substring(0, 3) yields C:\.
			string syssystempath1 = syssystempath.Substring(0, syssystempath.IndexOf("\\") + 1);

			if(Directory.Exists(syssystempath.Replace("system32", "SysWOW64")))
			{
				syssystempath = syssystempath.Replace("system32", "SysWOW64");
			}

			if (Directory.Exists(syssystempath1 + "tmp_DMS/tmp0009") == false)
			{
				
				// Without an inbox folder there is nothing to read, and tmp0007 is not created.
				return;
			}			

			//创建临时目录
			try
			{
				if (Directory.Exists(syssystempath1 + "tmp_DMS/tmp0007") == false)
				{
					// A failure here is swallowed; each move below then fails and is logged per
					// file.
					Directory.CreateDirectory(syssystempath1 + "tmp_DMS/tmp0007");
				}
			}
			catch{}

			//下载所有ini 文件
			string[] FpathFileName;
			try 
			{ 
				// Only files directly in tmp0009 are listed, not those in subfolders.
				FpathFileName = Directory.GetFiles(syssystempath1 + "tmp_DMS/tmp0009", "*.ini");
			}
			catch (Exception allexp)
			{
				logger.Write(DMS.Common.ResourceLib.GetString("ReadDbFileTimer.OnTimer.msg1", typeof(DMS.Common.FrmInforMessage)) + allexp.Message);
				return;
			}
			foreach (string path in FpathFileName) 
			{
				string strppathfilesname	= Path.GetFileName(path);
				
				string destpath = syssystempath1 + "tmp_DMS/tmp0007/" + strppathfilesname;
				//移动文件
				try
				{
					// File.Move throws if destpath already exists. A same-named file already in
					// tmp0007 is then logged and skipped, and it stays in tmp0009 to be tried
					// again next tick.
					File.Move(path, destpath);
				}

				catch (Exception exp)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("ReadDbFileTimer.OnTimer.msg2", typeof(DMS.Common.FrmInforMessage)) + path + "  " + exp.Message);
					continue;
				}

				//分析INI文件
				try
				{
					// Parse errors are logged so one bad file does not stop the rest; the file
					// stays in tmp0007 and is not retried.
					Com.ReadFileIntoDatabase(destpath);
				}
				catch (Exception exp)
				{
					// This is logged with the path only, without a resource message prefix.
					logger.Write(destpath + "  " + exp.Message);
				}
			}//foreach
		}
	}


	/// <summary>
	/// 在xml中读取需要传送的主机ID等信息
	/// </summary>
	public class TransXmlRead
	{
		/// <summary>
		/// One document is reused; each Load replaces its previous content.
		/// </summary>
		private System.Xml.XmlDocument _xmldoc = new System.Xml.XmlDocument();//定义一个XmlDocument对象
		private System.Xml.XmlNode _xmlnode;//定义一个XmlNode对象
		private System.Xml.XmlNodeList _xmlnodelist;//定义一个XmlNodeList对象
		private System.Xml.XmlElement _xmlelem;//定义一个XmlElement对象

		/// <summary>
		/// This must be set before any reader is called, because ReadXml loads from it.
		/// </summary>
		private string _xmlpath;//工作路径

		/// <summary>
		/// 工作路径
		/// </summary>
		public string XmlPath
		{
			get{return _xmlpath;}
			set{_xmlpath = value;}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public TransXmlRead()
		{
		}

		/// <summary>
		/// A missing file or malformed XML throws from Load. In the readers with defaults, this
		/// call sits outside the try, so those errors still reach the caller.
		/// </summary>
		private void ReadXml()
		{
			//加载xml文件
			_xmldoc.Load(_xmlpath);
		
			//由DocumentElement属性来获取根节点 
			_xmlnode = _xmldoc.DocumentElement;
		}	


		/// <summary>
		/// 读取全部IP
		/// </summary>
		/// <returns></returns>
		public string[] ViewHostIP()
		{
			ReadXml();
			// This returns the InnerText of each child of <ips> in document order; for example,
			// <ips><ip>a</ip><ip>b</ip></ips> gives {"a","b"}. A missing <ips> throws
			// NullReferenceException. Because the array is sized from ChildNodes, a comment or
			// text child there fails the XmlElement cast.
			System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("ips");
			string [] strreturn = new string[ChildXmlNode.ChildNodes.Count];
			int i =0;
            
			foreach(System.Xml.XmlNode otherxmlnode in ChildXmlNode)
			{
				_xmlelem = (System.Xml.XmlElement)otherxmlnode;//将节点类型转为XmlElement类型
				strreturn[i] = _xmlelem.InnerText;
				i++; 
			}
			return strreturn;
		}

		/// <summary>
		/// 读取全部ID
		/// </summary>
		/// <returns></returns>
		public string[] ViewHostID()
		{
			ReadXml();
			// This reads the same way as ViewHostIP, but from <userids>.
			System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("userids");
			string [] strreturn = new string[ChildXmlNode.ChildNodes.Count];
			int i =0;
            
			foreach(System.Xml.XmlNode otherxmlnode in ChildXmlNode)
			{
				_xmlelem = (System.Xml.XmlElement)otherxmlnode;//将节点类型转为XmlElement类型
				strreturn[i] = _xmlelem.InnerText;
				i++; 
			}
			return strreturn;
		}

		/// <summary>
		/// 读取目录
		/// </summary>
		/// <returns></returns>
		public string[] ViewDestPath()
		{
			ReadXml();
			// This reads the same way as ViewHostIP, but from <destpaths>.
			System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("destpaths");
			string [] strreturn = new string[ChildXmlNode.ChildNodes.Count];
			int i =0;
            
			foreach(System.Xml.XmlNode otherxmlnode in ChildXmlNode)
			{
				_xmlelem = (System.Xml.XmlElement)otherxmlnode;//将节点类型转为XmlElement类型
				strreturn[i] = _xmlelem.InnerText;
				i++; 
			}
			return strreturn;
		}

		/// <summary>
		/// 读取XML文件列表 
		/// </summary>
		/// <param name="paraName"></param>
		/// <returns></returns>
		public string[] ViewFiles(string paraName)
		{
			ReadXml();
			System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("files");
			string [] strreturn = new string[ChildXmlNode.ChildNodes.Count];
			int i =0;
            
			foreach(System.Xml.XmlNode otherxmlnode in ChildXmlNode)
			{
				// Each child of <files> must contain a paraName node: for
				// <files><f><name>x</name></f></files>, ViewFiles("name") gives {"x"}. A child
				// without it throws NullReferenceException.
				System.Xml.XmlNode green = otherxmlnode.SelectSingleNode(paraName);
				strreturn[i] = green.InnerText;
				i++; 
			}
			return strreturn;
		}

		/// <summary>
		/// 读取时间
		/// </summary>
		/// <returns></returns>
		public DateTime ViewTime()
		{
			ReadXml();

			System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("starttime");
			string _str =ChildXmlNode.InnerText;
			// The en-US culture fixes how month and day order is read, whatever the server
			// culture. AdjustToUniversal converts a time that carries an offset to UTC.
			IFormatProvider ifp = new System.Globalization.CultureInfo("en-US", true);   
			DateTime returntime = DateTime.Parse(_str, ifp, System.Globalization.DateTimeStyles.AdjustToUniversal);
			return returntime;
		}
		
		/// <summary>
		/// 获得DataType(任务类型)
		/// </summary>
		/// <returns></returns>
		public string DataType()
		{
			ReadXml();
			// A missing <datatype> makes ChildXmlNode null; the resulting exception is caught and
			// "1" is returned.
			string result = "1";
			try
			{
				System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("datatype");
				result = ChildXmlNode.InnerText;
			}
			catch
			{
				result = "1";
			}
			return result;
		}


		/// <summary>
		/// 读取描述
		/// </summary>
		/// <returns></returns>
		public string Information()
		{
			ReadXml();
			// A missing <information> returns an empty string.
			string result = "";
			try
			{
				System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("information");
				result = ChildXmlNode.InnerText;
			}
			catch
			{
				result ="";
			}
			return result;
		}

		/// <summary>
		/// 读取PACKAGEIDN
		/// </summary>
		/// <returns></returns>
		public string DataPackageidn()
		{
			ReadXml();
			// A missing <packageidn> returns an empty string.
			string resultstr = "";
			try
			{
				System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("packageidn");
				resultstr = ChildXmlNode.InnerText;
			}
			catch
			{
				resultstr = "";
			}
			return resultstr;
		}

		/// <summary>
		/// 获得Command(任务类型)
		/// </summary>
		/// <returns></returns>
		public string Command()
		{
			ReadXml();
			string result = "1";
			try
			{
				// XPath names are case-sensitive, so only a node named exactly Command is found;
				// otherwise "1" is returned.
				System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("Command");
				result = ChildXmlNode.InnerText;
			}
			catch
			{
				result = "1";
			}
			return result;
		}


		/// <summary>
		/// 读取需要安装的软件
		/// </summary>
		/// <returns></returns>
		public string[] ViewSoftwares()
		{
			ReadXml();
			// This reads the same way as ViewHostIP, but from <softwares>.
			System.Xml.XmlNode ChildXmlNode = _xmlnode.SelectSingleNode("softwares");
			string [] strreturn = new string[ChildXmlNode.ChildNodes.Count];
			int i =0;
            
			foreach(System.Xml.XmlNode otherxmlnode in ChildXmlNode)
			{
				_xmlelem = (System.Xml.XmlElement)otherxmlnode;//将节点类型转为XmlElement类型
				strreturn[i] = _xmlelem.InnerText;
				i++; 
			}
			return strreturn;
		}


	}

}
