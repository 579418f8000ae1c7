using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;

namespace ManageabilityStack
{
    /// <summary>
    /// Debug log of the stack. Every call into the device and every notable event is logged
    /// here. Events are kept in memory (the last MaxEvents) and, once StartDebugLog has named a
    /// file, appended to that file. The form shows the events kept in memory.
    /// </summary>
    public class AmtDebugForm : Form
    {
        public enum EventType { Information, Event, Error, CallFailed, CallWarning, CallAttempt, Audit }

        private const int MaxEvents = 1000;
        private static ArrayList events = new ArrayList();
        private static string logFile = null;
        private static object logLock = new object();

        /// <summary>
        /// From now on every event is also appended to the given file.
        /// </summary>
        public static void StartDebugLog(string filename)
        {
            lock (logLock) { logFile = filename; }
            LogEvent(null, EventType.Information, "Debug log started");
        }

        /// <summary>
        /// Appends an exception report (time, version, exception text) to the given file.
        /// </summary>
        public static void GenerateExceptionFile(string filename, string exception, string version)
        {
            lock (logLock)
            {
                File.AppendAllText(filename, string.Format("{0} - Version {1}\r\n{2}\r\n\r\n", DateTime.Now, version, exception));
            }
        }

        public static void LogEvent(object source, EventType type, string message)
        {
            LogEvent(source, type, message, null);
        }

        public static void LogEvent(object source, EventType type, string message, object data)
        {
            string line = string.Format("{0:HH:mm:ss.fff} {1,-11} {2}: {3}", DateTime.Now, type, source == null ? "" : source.GetType().Name, message);
            if (data != null) line += " [" + data + "]";
            lock (logLock)
            {
                events.Add(line);
                if (events.Count > MaxEvents) events.RemoveAt(0);
                if (logFile != null) { try { File.AppendAllText(logFile, line + "\r\n"); } catch (IOException) { } }
            }
        }

        /// <summary>
        /// Logs an event with the public fields of data written out, one "name=value" each.
        /// </summary>
        public static void LogEventWithIntrospection(object source, EventType type, string message, object data)
        {
            LogEvent(source, type, message, Introspect(data));
        }

        public static void LogException(object source, Exception ex)
        {
            LogEvent(source, EventType.Error, ex.GetType().Name + ": " + ex.Message);
        }

        public static void LogHttpCall(EventType type, string url, string postData)
        {
            LogEvent(null, type, "HTTP " + url, postData);
        }

        /// <summary>
        /// Logged once before a SOAP call (result null) and once after it.
        /// </summary>
        public static void LogWebCall(string url, string method, object[] parameters, object[] result)
        {
            LogEvent(null, result == null ? EventType.CallAttempt : EventType.Information, "SOAP " + method + " " + url, result == null ? Introspect(parameters) : Introspect(result));
        }

        public static void LogWsManCall(object source, string call, object result)
        {
            LogEvent(source, result == null ? EventType.CallFailed : EventType.Information, call, Introspect(result));
        }

        private static string Introspect(object data)
        {
            if (data == null) return null;
            if (data is string || data.GetType().IsPrimitive || data.GetType().IsEnum) return data.ToString();
            StringBuilder sb = new StringBuilder();
            if (data is IEnumerable)
            {
                foreach (object o in (IEnumerable)data) { if (sb.Length > 0) sb.Append(", "); sb.Append(o == null ? "null" : Introspect(o)); }
                return sb.ToString();
            }
            foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(field.Name).Append('=').Append(field.GetValue(data));
            }
            return sb.Length > 0 ? sb.ToString() : data.ToString();
        }

        public AmtDebugForm()
        {
            Text = "Manageability Stack Debug";
            TextBox box = new TextBox();
            box.Multiline = true; box.ReadOnly = true; box.ScrollBars = ScrollBars.Both; box.Dock = DockStyle.Fill;
            lock (logLock) { box.Lines = (string[])events.ToArray(typeof(string)); }
            Controls.Add(box);
            Size = new System.Drawing.Size(700, 500);
        }
    }
}
