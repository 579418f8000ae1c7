using System;
using System.ComponentModel;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace Depth.Web.Component
{
	/// <summary>
	/// DataComponent 的摘要说明。
	/// </summary>
	public class DataComponent:System.ComponentModel.Component
	{
		public DataComponent()
		{
		}
        /// <summary>
        /// The connection string defaults to a single space, not an empty string.
        /// </summary>
        private string ConString_value=" ";
        public string ConnectionString
        {
            get {  return ConString_value;}
            set { ConString_value = value;}
        }
		public DataRow Row;

		/// <summary>
		/// 自动从页面上获取数据
		/// </summary>
		/// <param name="page"></param>
		/// <param name="dCompoent"></param>
		public static void AutoGetValueFromPage(Page page,DataComponent dCompoent)
		{
			// Only public instance properties whose name matches the ID of a text box are filled.
			// Properties of types other than string, int and long are skipped, and an empty box
			// leaves an int or long property as it is.
			PropertyInfo[] properInfo=dCompoent.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
			for(int i=0;i<properInfo.Length;i++)
			{
                string text = GetControlValue(page.FindControl(properInfo[i].Name)) as string;
                if (text != null)
                {
                    if (properInfo[i].PropertyType == typeof(System.String))
                    {
                        properInfo[i].SetValue(dCompoent, text, null);
                    }
                    else if (properInfo[i].PropertyType == typeof(System.Int32) && text != "")
                    {
                        // Text that is not a number makes Convert throw FormatException.
                        properInfo[i].SetValue(dCompoent, Convert.ToInt32(text), null);
                    }
                    else if (properInfo[i].PropertyType == typeof(System.Int64) && text != "")
                    {
                        properInfo[i].SetValue(dCompoent, Convert.ToInt64(text), null);
                    }
                }
			}
		}

		/// <summary>
		/// 根据控件类型自动获取相应的值
		/// </summary>
		/// <param name="ctrl"></param>
		/// <returns></returns>
		public static object GetControlValue(Control ctrl)
		{
			// For unsupported controls the result is a new plain object, not null.
			object value=new object();
			// SafeTextBox is tested before TextBox, so SafeText wins when both tests would match.
			if(ctrl is Depth.Web.Controls.SafeTextBox)
			{
				value=((Depth.Web.Controls.SafeTextBox)ctrl).SafeText;
			}
			else if(ctrl is TextBox)
			{
				value=((TextBox)ctrl).Text;
			}
			return value;
		}
	}
}
