/*
 * Appends lines to a text file and flushes after each one. Each line is a "yyyy-MM-dd HH:mm:ss"
 * timestamp, a tab, then the text. Writes go through a synchronized TextWriter, so lines from
 * different threads don't interleave. Any failure while opening, writing or closing is swallowed.
 */
using System;
using System.Text;
using System.IO;

namespace DMS.Common
{
    public interface ILogger
    {
        void Write(string text);
        void Write(string format, params object[] args);
    }

    public class Logger : ILogger
    {
        private StreamWriter sw = null;
        private TextWriter tw_sw = null;
        public Logger(string path)
        {
            try
            {
                // The file is opened in append mode with the system's default ANSI code page. If
                // this throws, tw_sw stays null, and every later write fails quietly inside
                // WriteLine's catch.
                sw = new StreamWriter(path, true, Encoding.Default);
                tw_sw = TextWriter.Synchronized(sw);
            }
            catch
            {
            }
        }
        public void Close()
        {
            try
            {
                tw_sw.Close();
                sw.Close();
            }
            catch
            {
            }
        }

        public void Write(string text)
        {
            WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + text);
        }

        public void Write(string format, params object[] args)
        {
            string text = string.Format(format, args);
            // For example, Write("{0} files", 3) logs the timestamp, a tab, then "3 files".
            text = string.Format("{0}\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), text);
            WriteLine(text);
        }

        private void WriteLine(string text)
        {
            try
            {
                tw_sw.WriteLine(text);
                tw_sw.Flush();
            }
            catch { }
        }
    }
}
