/*
 * Checks SoftTimesChecker.CheckTimes against a marker file holding a date and a use count
 * separated by a comma. The results are 0 when use is allowed, 1 when the stored date is ahead of
 * now, and 2 when the count has reached 30. Each instance saves the machine's real marker on
 * construction and restores it in Dispose; each test writes its own marker first.
 */
using System;
using System.IO;
using Depth.Web.Component;
using Xunit;

namespace DataWeb.Tests
{
    // W5: the use counter keeps its marker file at %ProgramFiles%\SyneRia\Tis.sys (under Mono with
    // MONO_IOMAP=all: /SyneRia/Tis.sys).
    public class SoftTimesCheckerTests : IDisposable
    {
        // The machine's own count is kept and put back: a test run must not reset it.
        static readonly string file = new SoftTimesChecker().FilePath.Replace('\\', Path.DirectorySeparatorChar);
        readonly byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;

        public void Dispose()
        {
            File.Delete(file);
            if (saved != null) File.WriteAllBytes(file, saved);
        }

        /// <summary>
        /// Creates the folder and removes any old marker; a null line leaves no file, so the
        /// first-use case runs.
        /// </summary>
        static string Marker(SoftTimesChecker c, string line)
        {
            string path = c.FilePath.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            if (line != null) File.WriteAllText(path, line + Environment.NewLine);
            return path;
        }

        static int Check(string line)
        {
            SoftTimesChecker c = new SoftTimesChecker();
            string path = Marker(c, line);
            try { return c.CheckTimes(); }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ClockSetBackIsRefused() { Assert.Equal(1, Check(DateTime.Now.AddDays(1) + ",3")); }

        [Fact]
        public void ThirtyUsesExpire() { Assert.Equal(2, Check(DateTime.Now.AddDays(-2) + ",30")); }

        [Fact]
        public void ElapsedDaysAreAddedBelowThirty()
        {
            SoftTimesChecker c = new SoftTimesChecker();
            // Three days and a minute ago with count 5: the 3 whole days are added, and the file
            // is rewritten ending in 8.
            string path = Marker(c, DateTime.Now.AddDays(-3).AddMinutes(-1) + ",5");
            Assert.Equal(0, c.CheckTimes());
            Assert.EndsWith(",8", File.ReadAllText(path).Trim());
            File.Delete(path);
        }

        [Fact]
        public void FirstUseStartsTheCount()
        {
            SoftTimesChecker c = new SoftTimesChecker();
            // With no file, CheckTimes returns 0 and writes a marker whose count is 1.
            string path = Marker(c, null);
            Assert.Equal(0, c.CheckTimes());
            Assert.EndsWith(",1", File.ReadAllText(path).Trim());
            File.Delete(path);
        }
    }
}
