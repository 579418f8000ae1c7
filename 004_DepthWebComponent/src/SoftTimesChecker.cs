/*
 * Counts use over days in a one-line "time,count" file under the Program Files folder. CheckTimes
 * creates the file with the current time and a count of 1 when it is missing or empty. Otherwise
 * it returns 1 if the stored time lies in the future, and 2 once more than 24 hours have passed
 * and the count has reached 30. writeTimes rewrites the line using the time and times fields that
 * CheckTimes loads, so it should run after CheckTimes.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace Depth.Web.Component
{
	public class SoftTimesChecker : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;
		private string ws="";
		/// <summary>
		/// This field and times hold the values parsed by CheckTimes for writeTimes to use.
		/// </summary>
		private DateTime time=DateTime.Now;
		private int times=0;

		public SoftTimesChecker(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public SoftTimesChecker()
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
		#region 属性
		/// <summary>
		/// 返回检测文件的绝对路径
		/// </summary>
		public string FilePath
		{
			get
			{
				string f="";
				f=System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				f+="\\SyneRia\\Tis.sys";
				return f;
			}
		}
		#endregion
		#region 方法
		/// <summary>
		/// 检测使用次数
		/// </summary>
		/// <returns></returns>
		public int CheckTimes()
		{
			if(!File.Exists(FilePath))
			{
				StreamWriter sw=File.AppendText(FilePath);
				// DateTime.ToString uses the current culture and Convert.ToDateTime parses with
				// it, so the file must be read under the same culture it was written with.
				ws=System.DateTime.Now.ToString()+",1";
				sw.WriteLine(ws);
				sw.Close();
				return 0;
			}
			else
			{
				StreamReader sr=File.OpenText(FilePath);
				string tmp=sr.ReadLine();
				if(tmp==null)
				{
					sr.Close();
					StreamWriter sw=File.AppendText(FilePath);
					ws=System.DateTime.Now.ToString()+",1";
					sw.WriteLine(ws);
					sw.Close();
					return 0;
				}
				else
				{
					string[] str;
					str=tmp.Split(',');
					sr.Close();
					time =Convert .ToDateTime(str[0]);
					times =int.Parse(str[1]);
					if(time>System.DateTime.Now)
						return 1;
					// Nothing is written until more than 24 hours have passed. For example, a time
					// stored 3 days ago with a count of 5 becomes now,8 through writeTimes.
					if(time.AddHours(24).CompareTo(System.DateTime.Now)<0)
					{
						if(times<30)
						{
							writeTimes();
							return 0;
						}
						else
							return 2;
					}
					else
						return 0;
				}
			}
		}
		public void writeTimes()
		{	
			if(File.Exists(FilePath))
			{
				// Deleting before appending leaves exactly one line in the file.
				File.Delete(FilePath);
			}
			StreamWriter sw=File.AppendText(FilePath);
			TimeSpan dt=System.DateTime.Now-time;
			ws=System.DateTime.Now.ToString()+","+(times+Convert.ToInt32(dt.Days));
			sw.WriteLine(ws);
			sw.Close();
		}
		#endregion
	}
}
