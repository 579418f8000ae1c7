/*
 * Static string helpers for a web application: writing text to a file under the site root,
 * width-aware truncation and length counting where non-ASCII characters count double, numeric
 * format checks, and conversions between Hashtable, arrays and delimited strings.
 * HashTableToString and StringToHashTable share a key,value; format, though string[] values come
 * back as one pipe-joined string.
 */
using System;
using System.IO;
using System.Web ;
using System.Collections ;

namespace Depth.String
{
	public class StringIO
	{//写静态HTML文件
		public static void WriteHtmlFile(string fileUrl,System.Text.StringBuilder outputStr)
		{
			System.Web.HttpContext context = System.Web.HttpContext.Current; 
			string physicalPath = context.Server.MapPath(fileUrl); 
			// Deleting first means AppendText creates a fresh file that holds only outputStr.
			if(File.Exists(physicalPath)) 
			{ 
				File.Delete(physicalPath); 
			} 
			StreamWriter html = File.AppendText(physicalPath); 
			html.Write(outputStr); 
			html.Close(); 


		}
		//定长截取
		public static string SubStringActualLength(string str, int index)
		{
			// Each character above code 255 lowers index by one, and index is also the loop bound,
			// so scanning stops sooner; e.g. "中文ab" with index 4: i=0 makes it 3, i=1 makes it 2,
			// the loop ends and "中文" is returned.
			for(int i=0; i<index && i<str.Length; i++)
			{
				if (Convert.ToInt32(str[i]) > 255)//参考ASCII表,该字符为汉字
				{
					index--;//长度减1
				}
			}
			if (str.Length > index)
				return str.Substring(0,index);
			else
				return str;
		}


		//验证字符串是否为整型
		public static bool CheckStringIsInt(string str)
		{
			try
			{			
				// Accepts the whole Int64 range, so "3000000000" passes; null or badly formatted
				// input reaches the catch and gives false.
				Int64.Parse(str);
				return true;
			}
			catch 
			{
				return false;
			}
			
		}

		//验证字符串是否为金额
		public static bool CheckStringIsDecimal(string str)
		{
			try
			{			
				Decimal.Parse(str);
				return true;
			}
			catch 
			{
				return false;
			}
			
		}


		//数据库日文实际存储长度
		public static int GetTextActualLength(string str)
		{
			//使用ASCII编码方式解码
			System.Text.ASCIIEncoding ascEncoding = new System.Text.ASCIIEncoding();
			byte [] byteArray = ascEncoding.GetBytes(str);
			int charAsicLength = 0;
			
			// ASCIIEncoding turns every non-ASCII character into 63, so each such character counts
			// 2 and others count 1: "ab日" gives 4; a literal question mark also counts 2.
			for(int i=0; i<= byteArray.Length-1  ;i++)
			{
				if(byteArray[i] == 63)//参考ASCII表,该字符为问号,日文每字符的实际存储长度为2,非ASCII字符会被转换成ASCII码63
				{
					charAsicLength ++;//长度加1
				}
				charAsicLength ++;
			}
			return charAsicLength;
		}


		public static string HashTableToString(Hashtable table)
		{
			string retStr = "";
			System.Collections.IDictionaryEnumerator myEnumerator = table.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				//是否数组
				if(myEnumerator.Value.GetType()== typeof(string[]))
				{
					string linkStr = "";
					string[] arrayStr = (string[])myEnumerator.Value;
					foreach(string str in arrayStr)
					{
						linkStr += str + "|";
					}
					// Trim removes pipes at both ends, so empty first or last elements vanish;
					// e.g. key "a" with {"x","y"} adds "a,x|y;".
					linkStr = linkStr.Trim('|');
					retStr += myEnumerator.Key + "," + linkStr + ";" ;
				}
				else
				{
					retStr += myEnumerator.Key + "," + myEnumerator.Value + ";" ;
				}
						

			}
			retStr = retStr.TrimEnd(';');
			return retStr;


		}

		public static Hashtable StringToHashTable(string s)
		{
			string[] aStr = s.Split(';');
			Hashtable table = new Hashtable();
			if(s.Length == 0)
			{
				return table;
			}
			foreach(string stableStr in aStr)
			{
				// A segment without a comma throws IndexOutOfRangeException. Text after a second
				// comma is dropped. A repeated key throws from Hashtable.Add. An empty input
				// string gives an empty table.
				string[] tempStr = stableStr.Split(',');
				table.Add(tempStr[0],tempStr[1]);
			}
			return table;

		}

		//数组转换为分割格式
		public static string DotFormatFromArray(string[] array,char dot,string ItemLeft,string ItemRight)//使用分割符
		{
			string retStr = "";
			foreach(string item in array)
			{
				retStr += ItemLeft + item +ItemRight + dot;
			}
			// TrimEnd strips every trailing dot, including one that ends the last item; {"a","b"}
			// with ',' and quote marks around items gives "'a','b'".
			retStr = retStr.TrimEnd(dot);
			return retStr;
		}

		public static string DotFormatFromArray(string[] array,char dot)//不使用分割符
		{
			string retStr = "";
			foreach(string item in array)
			{
				retStr += item + dot;
			}
			retStr = retStr.TrimEnd(dot);
			return retStr;
		}

		//ARRAY列表转换为分割格式
		public static string DotFormatFromArray(ArrayList list,char dot )//使用分割符
		{
			// CopyTo into a string[] needs every element to be a string; the result carries no
			// ItemLeft or ItemRight.
			string[] array = new string[list.Count];
			list.CopyTo(array);
			return DotFormatFromArray(array,dot);
		}

		//根据日期得到中文星期几
		public static string GetWeekString(DateTime date)
		{
			
			string weekString="";//星期几
			switch(date.DayOfWeek)
			{
				case DayOfWeek.Friday:
					weekString = "五";
					break;
				case DayOfWeek.Monday:
					weekString = "一";
					break;
				case DayOfWeek.Saturday:
					weekString = "六";
					break;
				case DayOfWeek.Sunday:
					weekString = "日";
					break;
				case DayOfWeek.Thursday:
					weekString = "四";
					break;
				case DayOfWeek.Tuesday:
					weekString = "二";
					break;
				case DayOfWeek.Wednesday:
					weekString = "三";
					break;
				
			}
			return weekString ;
		}
	}
}
