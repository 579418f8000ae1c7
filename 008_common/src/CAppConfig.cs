/*
 * Reads and edits XML configuration files with XmlDocument. Each method loads its file fresh,
 * finds a section with the caller's XPath, reads or changes add elements or node text inside it,
 * and saves back to the same path. No document is kept between calls, so each call sees what the
 * previous one saved. ReadUserConfig and RemoveUserConfig always use user.config in the start-up
 * folder, RemoveConfig picks a config file by the running executable's name, and the other writers
 * take a folder and file name from the caller. WriteSettingUser, WriteSettingActiveUser and
 * CleareUserPassword swallow errors raised inside their try blocks, so a failed save is not
 * reported.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using PublicResource;
namespace common
{
    /// <summary>
    /// 读取程序自定义区
    /// </summary>
    public class CAppConfig
    {
       
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CAppConfig()
        {
        }

        /// <summary>
        /// 读取user.config中的配置节
        /// </summary>
        /// <param name="parafield"></param>
        /// <returns></returns>
        public static XmlNode ReadUserConfig(string parafield)
        {
            // The path is built from Application.StartupPath, so the file is read from the
            // executable's folder whatever the working directory is. A missing or malformed file
            // makes Load throw before the try block.
            string apppath = Application.StartupPath;
            XmlDocument doc = new XmlDocument();
            // Setting XmlResolver to null stops the document from fetching external DTDs or
            // entities while loading.
            doc.XmlResolver = null;
            doc.Load(apppath + "\\user.config");
            // parafield is an XPath expression. The first matching node goes back to the caller as
            // a node of this in-memory document, so changes made to it are not written to disk.
            XmlNode setting = doc.SelectSingleNode(parafield);
            try
            {
                // A missing section raises InvalidOperationException, which the
                // NullReferenceException handler below does not catch, so it reaches the caller
                // unchanged.
                if (null == setting)
                {
                    string str = ResourceLib.GetString("CAppConfig.ReadUserConfig.CannotFindFile", typeof(CommonFrm));
                    throw new InvalidOperationException(str);
                }
            }
            catch (System.NullReferenceException e)
            {
                string str1 = ResourceLib.GetString("CAppConfig.ReadUserConfig.CannotFindSQL", typeof(CommonFrm));
                throw new Exception(string.Format(str1), e);
            }
            return setting;
        }

        /// <summary>
        /// 删除user.config中的用户配置
        /// </summary>
        /// <param name="parausername"></param>
        /// <param name="parafield"></param>
        public static void RemoveUserConfig(string parausername, string parafield)
        {
            string apppath = Application.StartupPath;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(apppath + "\\user.config");       
            // Same load as ReadUserConfig; parafield selects the section that holds one add
            // element per user.
            XmlNode setting = doc.SelectSingleNode(parafield);
            try
            {
                if (null == setting)
                {
                    string str = ResourceLib.GetString("CAppConfig.ReadUserConfig.CannotFindFile", typeof(CommonFrm));
                    throw new InvalidOperationException(str);
                }
                // The XPath starts with //, so it searches the whole document for an add whose key
                // equals the user name, not only inside setting. For example, alice matches <add
                // key='alice' .../>. The file is saved only if RemoveChild returns without
                // throwing.
                setting.RemoveChild(setting.SelectSingleNode(string.Format("//add[@key='{0}']", parausername)));
                doc.Save(apppath + "\\user.config");
            }
            catch (System.NullReferenceException e)
            {
                string str = ResourceLib.GetString("CAppConfig.RemoveUserConfig.CannotFind", typeof(CommonFrm));
                string str1 = ResourceLib.GetString("CAppConfig.RemoveUserConfig.file", typeof(CommonFrm));
                // The message is built as localized prefix, then the user name, then localized
                // suffix, and it wraps the original exception.
                throw new Exception(string.Format(str + parausername + str1), e);
            }
        }


        public static void RemoveConfig(string parapath, string parafield)
        {
            // Only dorbebexdms.exe and dravotiadms.exe pick a config file, compared in lower case.
            // Any other executable leaves doc empty, so the node lookup returns null and
            // InvalidOperationException is thrown.
            string exename = Application.ExecutablePath.Trim();
            // Keeps only the text after the last backslash, lower-cased. For example, a path
            // ending in \App.EXE becomes app.exe, which is then compared with the two names below.
            exename = exename.Substring(exename.LastIndexOf("\\") + 1).ToLower();
            string paths = parapath;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            if (exename == "dorbebexdms.exe")
            {
                doc.Load(paths + "\\DorbeBexDMS.exe.config");
            }
            if (exename == "dravotiadms.exe")
            {
                doc.Load(paths + "\\DravoTiaDMS.exe.config");
            }
            XmlNode setting = doc.SelectSingleNode(parafield);
            try
            {
                if (null == setting)
                {
                    string str = ResourceLib.GetString("CAppConfig.ReadUserConfig.CannotFindFile", typeof(CommonFrm));
                    throw new InvalidOperationException(str);
                }
                // Removes the add element keyed SQLSERVER, found anywhere in the document, then
                // saves to the same file name chosen from the executable name.
                setting.RemoveChild(setting.SelectSingleNode(string.Format("//add[@key='{0}']", "SQLSERVER")));
                if (exename == "dorbebexdms.exe")
                {
                    doc.Save(paths + "\\DorbeBexDMS.exe.config");
                }
                if (exename == "dravotiadms.exe")
                {
                    doc.Save(paths + "\\DravoTiaDMS.exe.config");
                }
            }
            catch (System.NullReferenceException e)
            {
                string str = ResourceLib.GetString("CAppConfig.ReadUserConfig.CannotFindSQL", typeof(CommonFrm));
                throw new Exception(string.Format(str), e);
            }
        }


        /// <summary>
        /// 设置程序区配置
        /// </summary>
        /// <param name="key">配置键</param>
        /// <param name="value">配置值</param>
        /// <param name="parafield">XPath</param>
        /// <param name="filename">文件名</param>
        public static void WriteSetting(string parapath, string key, string value,string parafield,string filename)
        {
            string paths = parapath;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(paths + filename);
            XmlNode setting = doc.SelectSingleNode(parafield);
            if (setting == null)
            {
                string str = ResourceLib.GetString("CAppConfig.RemoveUserConfig.CannotFind", typeof(CommonFrm));
                string str1 = ResourceLib.GetString("CAppConfig.RemoveUserConfig.file", typeof(CommonFrm));
                throw new
                  InvalidOperationException(str + parafield + str1);
            }

            // Looks for an add element with this key anywhere in the document. If one is found,
            // only its value is overwritten; otherwise a new add with key and value is appended to
            // the section, so repeating a call with the same key updates it rather than adding
            // another.
            XmlElement el = (XmlElement)setting.SelectSingleNode(string.Format("//add[@key='{0}']", key));
            if (el != null)

                el.SetAttribute("value", value);
            else
            {
                el = doc.CreateElement("add");
                el.SetAttribute("key", key);
                el.SetAttribute("value", value);
                setting.AppendChild(el);
            }
            // Save rewrites the whole file from the in-memory document.
            doc.Save(paths + filename); //保存到配置文件
        }


        /// <summary>
        /// 设置程序区配置,用户名
        /// </summary>
        /// <param name="key">配置键</param>
        /// <param name="value">配置值</param>
        /// <param name="parafield">XPath</param>
        /// <param name="filename">文件名</param>
        public static void WriteSettingUser(string parapath, string key, string value, string parafield, string filename, string pass)
        {
            string paths = parapath;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Load errors and a missing section reach the caller; everything after the section
            // check runs inside a catch-all.
            doc.Load(paths + filename);
            XmlNode setting = doc.SelectSingleNode(parafield);
            if (setting == null)
            {
                string str = ResourceLib.GetString("CAppConfig.RemoveUserConfig.CannotFind", typeof(CommonFrm));
                string str1 = ResourceLib.GetString("CAppConfig.RemoveUserConfig.file", typeof(CommonFrm));
                throw new
                  InvalidOperationException(str + parafield + str1);
            }
            try
            {
                XmlElement el = null;
                bool fl = true;
                // Entries are matched on their second attribute (Attributes.Item(1)), which is
                // value for elements written here, not on key. Each child is cast to XmlElement,
                // so a comment node in the section, or an element with fewer than two attributes,
                // throws and the catch-all ends the call without saving.
                for (int i = 0; i < setting.ChildNodes.Count; i++)
                {
                    el = (XmlElement)setting.ChildNodes[i];
                    if (el.Attributes.Item(1).Value == value) //判断是否存在value值
                    {
                        fl = false;
                        break;
                    }

                }
                // On a match, value and pass are overwritten and key is kept; otherwise a new add
                // with key, value and pass is appended. For example, with <add key='k1'
                // value='alice' pass='x'/> present, calling with value alice and pass y changes
                // only pass to y.
                if (!fl)
                {

                    el.SetAttribute("value", value);
                    el.SetAttribute("pass", pass);
                }
                else
                {

                    el = doc.CreateElement("add");
                    el.SetAttribute("key", key);
                    el.SetAttribute("value", value);
                    el.SetAttribute("pass", pass);
                    
                    setting.AppendChild(el);
                }
                // Any failure up to and including this save is swallowed, so the caller is not
                // told whether the file changed.
                doc.Save(paths + filename); //保存到配置文件
            }
            catch
            {
            }
        }


        /// <summary>
        /// 设置程序区配置,用户名
        /// 在config文件中确定当前登陆的用户
        /// </summary>
        /// <param name="svalue">配置值</param>
        /// <param name="parafield">XPath</param>
        /// <param name="filename">文件名</param>
        public static void WriteSettingActiveUser(string parapath,  string svalue, string parafield, string filename)
        {
            string paths = parapath;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                // The whole body is inside a catch-all. A missing file, or an XPath that matches
                // nothing (setting is null), ends the call silently.
                doc.Load(paths + filename);
                XmlNode setting = doc.SelectSingleNode(parafield);
                // The node's text is replaced and saved only when it differs, so a repeated call
                // with the same value does not rewrite the file.
                if (setting.InnerText != svalue)
                {
                    setting.InnerText = svalue;
                    doc.Save(paths + filename); //保存到配置文件

                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// 设置程序区配置,用户名
        /// 清除user.config中用户对应的登录密码
        /// </summary>
        /// <param name="value">配置值</param>
        /// <param name="parafield">XPath</param>
        /// <param name="filename">文件名</param>
        public static void CleareUserPassword(string parapath, string value, string parafield, string filename)
        {
            string paths = parapath;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(paths + filename);
            XmlNode setting = doc.SelectSingleNode(parafield);
            if (setting == null)
            {
                string str = ResourceLib.GetString("CAppConfig.RemoveUserConfig.CannotFind", typeof(CommonFrm));
                string str1 = ResourceLib.GetString("CAppConfig.RemoveUserConfig.file", typeof(CommonFrm));
                throw new
                  InvalidOperationException(str + parafield + str1);
            }
            try
            {
                XmlElement el = null;
                // Stops at the first child whose second attribute equals value and removes only
                // its pass attribute; other entries keep theirs.
                for (int i = 0; i < setting.ChildNodes.Count; i++)
                {
                    el = (XmlElement)setting.ChildNodes[i];
                    if (el.Attributes.Item(1).Value == value)//判断是否存在value值,如果存在就将那个Attribute删除
                    {
                        try
                        {
                            el.RemoveAttribute("pass");
                        }
                        catch
                        {

                        }
                        break;
                    }

                }

                // The file is saved even when no entry matched, in which case it is rewritten with
                // the same content.
                doc.Save(paths + filename); //保存到配置文件
            }
            catch 
            {
            }
        }
    }
}
