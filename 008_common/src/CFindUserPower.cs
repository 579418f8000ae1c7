/*
 * Maps a comma-separated permission string to a list of keys, and those keys to display captions
 * read from DESKTOOLMENUS through DBCommon. GetPowerName splits the string; GetPowerColName then
 * runs one query per key, choosing the caption column by the thread's UI culture.
 */
using System;
using System.Collections;
using System.Data;

using DataAccess;
using System.Threading;
namespace common
{
    /// <summary>
    /// 查询用户的权限
    /// </summary>
    public class CFindUserPower
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CFindUserPower()
        {
        }

        /// <summary>
        /// 根据权限名获得权限显示列表
        /// </summary>
        /// <param name="parapowerkey">权限名</param>
        /// <returns>权限显示列表</returns>
        public static ArrayList GetPowerColName(ArrayList parapowerkey)
        {
            // Only a UI culture named exactly en-US selects the English caption column; every
            // other culture, including en-GB, reads the default column.
            string language = Thread.CurrentThread.CurrentUICulture.Name;
            ArrayList powercolname = new ArrayList();
            for (int i = 0; i < parapowerkey.Count; i++)
            {
                DataTable dt ;
                if (language == "en-US")
                {
                    dt = DBCommon.GetTable("select DTM_BTNTEXTENU from DESKTOOLMENUS where DTM_BTNKEY='" + SqlText(parapowerkey[i].ToString()) + "'");
                }
                else
                {
                    dt = DBCommon.GetTable("select DTM_BTNTEXT from DESKTOOLMENUS where DTM_BTNKEY='" + SqlText(parapowerkey[i].ToString()) + "'");
                }                             
                // Keys with no matching row are skipped, so the result can be shorter than the
                // input and its positions need not line up with parapowerkey.
                if (dt.Rows.Count>0)
                {
                    powercolname.Add(dt.Rows[0][0].ToString()); 
                }
            }
            return powercolname;
        }


        /// <summary>
        /// 判断用户的菜单权限
        /// </summary>
        /// <param name="parapowernames">用户的菜单权限</param>
        /// <returns>菜单权限名</returns>
        public static ArrayList GetPowerName(string parapowernames)
        {
            // For example, "a,b,c" gives a, b, c. A trailing comma adds an empty last item, and an
            // empty string gives one empty item.
            int index=parapowernames.IndexOf(",");
            ArrayList powername = new ArrayList();
            while (index!=-1)
            {
                powername.Add(parapowernames.Substring(0,index));
                parapowernames=parapowernames.Remove(0,index+1);
                index = parapowernames.IndexOf(",");
            }
            powername.Add(parapowernames);
            return powername;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubling each single quote keeps the key inside its quoted SQL literal; null is
            // returned as null.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
