/*
 * Stores a database connection string in a text file inside the web application and reads it back.
 * FileUrl is resolved with HttpServerUtility.MapPath. SaveStringToIDE replaces the file with
 * LinkString, and GetConntionString returns the file's first line.
 */
using System;
using System.IO;
using System.ComponentModel;
using Depth.Web.Controls;
using System.Web;  
using System.Windows.Forms;   
using System.Drawing.Design; 

namespace Depth.Web.Component
{ 	
	/// <summary>
	///连接地址的类，此类可帮助开发者保存数据库连接串，并且可方便的加到连接对象
	///中，在方法中可对文件进行操作
	/// </summary>
	public class LinkDataStringWriter : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;

		public  LinkDataStringWriter(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			
		}
		public LinkDataStringWriter()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		/// <summary>
		/// Relative path, so MapPath resolves it against the directory of the current request.
		/// </summary>
		private string FileUrl_value="Configer\\StrCon.txt";//保存连接串的路径
		/// <summary>
		/// FileUrl属性可获取或设置要保存的Url
		/// </summary>
		[Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
		public string FileUrl
		{
			get
			{
				return FileUrl_value;
			}
			set
			{
				FileUrl_value = value;
			}
		}
		private string LinkString_value="";
		public string LinkString
		{
			get
			{
				return LinkString_value;
			}
			set
			{
				LinkString_value = value;
			}
		}

		/// <summary>
		/// 保存连接串到IDE
		/// </summary>
		public void SaveStringToIDE(HttpServerUtility server)
		{
			//得到IDE文件的路径
			string Url=server.MapPath(FileUrl);

			// Deleting first makes AppendText start a new file, so the file holds only the latest
			// string.
			if(File.Exists(Url))
			{
				File.Delete(Url);
			}
			StreamWriter sw=File.AppendText(Url);
			sw.WriteLine(LinkString);
			JScript.Alert("保存成功！");
			sw.Close();
		}

		/// <summary>
		/// 获取数据库连接串
		/// </summary>
		/// <param name="server"></param>
		/// <returns></returns>
		public string GetConntionString(HttpServerUtility server)
		{
			//得到IDE文件的路径
			string Url=server.MapPath(FileUrl);
			// A missing file throws instead of yielding an empty string. An empty file makes
			// ReadLine return null.
			if(!File.Exists(Url))
			{
				throw new Exception("Tom: 在调用GetConntionString方法时出现错误!您没有设置数据源，"+Url+"StrCon.txt文件不存在");
			}
			
			//根据文件路径打开
			StreamReader sr=File.OpenText(Url);
			//从文件中读出第一行连接串，
			string linkString=sr.ReadLine();
			//关闭StreamReader 对象
			sr.Close();
			//返回读取的连接串
			return linkString;
		}
	}
}
