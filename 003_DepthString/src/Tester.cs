/*
 * UI and test helpers that fill a CheckBoxList from an enum and sum the checked values, build a
 * two-column sample DataTable, and send an HTML mail through CDO with SMTP basic authentication.
 * The methods are static and independent of each other.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Depth.Web;
using CDO;
using ADODB;


namespace Depth.String
{
	public class Tester
	{
		public Tester()
		{
			
		}

		//建立选项组
		public static void BuildControls(CheckBoxList cb,Type type)
		{
			string[] taskType=Enum.GetNames(type);
			// GetNames and GetValues list members in the same value order, so index i pairs a name
			// with its value; the int[] cast needs an enum whose underlying type is int.
			int[] intType=(int[])Enum.GetValues(type);
			for(int i=0;i<taskType.Length;i++)
			{
				cb.Items.Add(new ListItem(taskType[i],intType[i].ToString()));
			}			

		}

		//获得选项值
		public static string GetSelectSumNum(CheckBoxList checkbox)
		{
			int num=0;
			for (int i=0;i<checkbox.Items.Count;i++)
			{
				if (checkbox.Items[i].Selected)
				{	
				    // With power-of-two values the sum equals the combined flags, e.g. checking 1
				    // and 4 returns "5".
				    num+=int.Parse(checkbox.Items[i].Value);
				}
			}
			return num.ToString();
		}

		//构造测试使用的数据
		public static DataTable GetTestDataFromDataTable()
		{
			return GetTestDataFromDataTable(20);
		}


		public static DataTable GetTestDataFromDataTable(int count)
		{
			DataTable TempTable = new DataTable();
			TempTable.Columns.Add(new DataColumn("Name",typeof(string)));
			TempTable.Columns.Add(new DataColumn("Age",typeof(string)));
			
			for(int i=0;i < count;i++)
			{
				DataRow NewRow = TempTable.NewRow();
				// Names count down from 9 while ages count up, so row 0 is Name9/Age0 and row 12
				// is Name-3/Age12.
				NewRow[0] = "@@@Name" + (9-i).ToString();
				NewRow[1] = "@@@Age" + i;
				TempTable.Rows.Add(NewRow);
			}

			return TempTable;

		}


		//发邮件
		public static void CDOsendMail(string ServerIP, string FromMail,string ToMail,string UserName,string Password,string Title,string Context )
		{
			try
			{
				CDO.Message oMessage = new CDO.MessageClass(); 
				oMessage.From = FromMail; 
				oMessage.To = ToMail;
				oMessage.Subject = Title; 
				//设置邮件HTML内容 
				oMessage.HTMLBody = "<html><body>" + Context + "</body></html>"; 
				//获得配置对象 
				CDO.IConfiguration iConfg = oMessage.Configuration ;
			
				//设置配置信息(Fields) 
				ADODB.Fields oFields = iConfg.Fields ; 

				// These fields set delivery over a port to ServerIP with basic authentication;
				// Update commits them before Send.
				oFields["http://schemas.microsoft.com/cdo/configuration/sendusing"].Value = CDO.CdoSendUsing.cdoSendUsingPort ; 
				oFields["http://schemas.microsoft.com/cdo/configuration/sendemailaddress"].Value = FromMail; 
				oFields["http://schemas.microsoft.com/cdo/configuration/smtpaccountname"].Value = FromMail; 
				oFields["http://schemas.microsoft.com/cdo/configuration/sendusername"].Value = UserName; 
				oFields["http://schemas.microsoft.com/cdo/configuration/sendpassword"].Value = Password; 
				oFields["http://schemas.microsoft.com/cdo/configuration/smtpauthenticate"].Value = CDO.CdoProtocolsAuthentication.cdoBasic ; 
				oFields["http://schemas.microsoft.com/cdo/configuration/languagecode"].Value = 0x0804 ; 
				oFields["http://schemas.microsoft.com/cdo/configuration/smtpserver"].Value = ServerIP; 
				oFields.Update(); 
				oMessage.BodyPart.Charset = "gb2312"; 
				oMessage.HTMLBodyPart.Charset="gb2312"; 
				oMessage.Send(); 
				oMessage = null ;
				// Reached only when Send returns without throwing.
				JScript.Alert("成功啦!");
			}
			catch(Exception e)
			{ 
				// Rethrows the same exception object, so callers see every CDO or COM failure.
				throw e;
			} 
		}

	}

	
}
