using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Net;
using ManageabilityStack;

namespace IntelAmtControls
{
    /// <summary>
    /// Writes a computer's hardware asset as a web page (to print or to keep).
    /// </summary>
    public class PrintExportClass
    {
        /// <summary>
        /// The item's public fields and properties, one "name: value" line each.
        /// </summary>
        public static string GetAssetText(object asset)
        {
            StringBuilder sb = new StringBuilder();
            foreach (MemberInfo f in asset.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!(f is FieldInfo) && !(f is PropertyInfo && ((PropertyInfo)f).GetIndexParameters().Length == 0)) continue;
                object v = (f is FieldInfo) ? ((FieldInfo)f).GetValue(asset) : ((PropertyInfo)f).GetValue(asset, null);
                if (v is Array && !(v is byte[])) { string[] a = new string[((Array)v).Length]; for (int i = 0; i < a.Length; i++) a[i] = "" + ((Array)v).GetValue(i); v = string.Join(", ", a); }
                if (v is byte[]) v = Utils.BytesToHex((byte[])v);
                sb.Append(f.Name + ": " + (v == null ? "" : v.ToString()) + "\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// The asset items of a connected computer, in the order of the asset report.
        /// </summary>
        public static ArrayList GetAssets(AmtSystem system)
        {
            ArrayList list = new ArrayList();
            AmtAssetManager a = system.Assets;
            if (a == null) return list;
            list.Add(a.GetComputerSystem());
            list.Add(a.GetBaseBoard());
            list.Add(a.GetBios());
            foreach (object[] items in new object[][] { a.GetProcessors(), a.GetMemoryModules(), a.GetMediaDevices(), a.GetHardwareModules(), system.IsMobile ? a.GetBatteries() : null })
                if (items != null) list.AddRange(items);
            while (list.Contains(null)) list.Remove(null);
            return list;
        }

        /// <summary>
        /// Writes the asset page to file (taken relative to dir when it has no folder of its own).
        /// </summary>
        public static void SaveHardwareAssetToFile(AmtSystem system, string file, string dir)
        {
            StringBuilder sb = new StringBuilder();
            string title = WebUtility.HtmlEncode("Hardware Asset - " + system.HostName);
            sb.Append("<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1>\r\n");
            foreach (object asset in GetAssets(system))
            {
                sb.Append("<h2>" + WebUtility.HtmlEncode(asset.ToString()) + "</h2><table border=\"1\" cellspacing=\"0\">\r\n");
                foreach (string line in GetAssetText(asset).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int i = line.IndexOf(": ");
                    sb.Append("<tr><td>" + WebUtility.HtmlEncode(line.Substring(0, i)) + "</td><td>" + WebUtility.HtmlEncode(line.Substring(i + 2)) + "</td></tr>\r\n");
                }
                sb.Append("</table>\r\n");
            }
            sb.Append("</body></html>\r\n");
            File.WriteAllText(Path.Combine(dir, file), sb.ToString(), Encoding.UTF8);
        }
    }
}
