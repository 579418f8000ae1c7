/*
 * Reads one setting from the appSettings section of the running program's own configuration file
 * by loading that file as XML and picking the add element whose key matches. The constructor uses
 * it to fill dbConnectionString from the "SQLSERVER" key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Configuration;
using PublicResource;

namespace DataAccess
{
	public class DataConfiguration
	{
		public const string dbType = "SQLSERVER";

		public string dbConnectionString = "";
		public DataConfiguration()
		{
			dbConnectionString = this.GetStringByAlias(dbType);

		}

		public string GetStringByAlias(string SectionName)
		{
			string result = "";
			result = _GetConfig(SectionName);
			return result;
		}

		private string _GetConfig(string SectionName)
		{
			string result = "";
			try
			{
				Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None); //打开程序配置文件
				string filenam= config.FilePath;

				//这个是配置文件的路径和文件名
				XmlDocument doc = new XmlDocument();
				// With no resolver set, loading the file does not fetch any external DTD or entity
				// it references.
				doc.XmlResolver = null;
				doc.Load(filenam);

				XmlNode xmlMessageBox = doc.SelectSingleNode("//appSettings");

				XmlElement xmlElem = (XmlElement) xmlMessageBox.SelectSingleNode(string.Format("//add[@key='{0}']", SectionName));
				if(xmlElem !=null)
				{
					result= xmlElem.GetAttribute("value");
				}

				if(result=="")
				{
					result="";
				}
				

			}
			catch(Exception e)
			{
                // Any failure, such as a missing file or no appSettings node, is written to the
                // console, and the method returns an empty string instead of throwing.
                string str = ResourceLib.GetString("DataConfiguration._GetConfig.msg", typeof(DataAccessFrm));
				str = str + ": {" + e.ToString() + "}";
				System.Console.WriteLine(str);
			}
			return result;
		}
	}
}
