/*
 * Checks CInstallTime's trial rules by writing its state file directly, one DES-encrypted line per
 * field, then constructing the class and reading Access and Day. All tests share one real file, so
 * each instance saves it on construction and Dispose puts it back. The collection attribute keeps
 * tests using the file from running at the same time.
 */
using System;
using System.IO;
using Xunit;

namespace Tests.Common
{
    /// <summary>C5: the 30-day trial file (common.CInstallTime) stays in force.</summary>
    [Collection("svdata.ax")]
    public class TrialTests : IDisposable
    {
        // The path CInstallTime builds: the system folder (empty under Mono) + "\svdata.ax".
        static readonly string file = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\svdata.ax";
        /// <summary>
        /// xUnit makes a new instance per test, so each test saves the file on its own; null means
        /// no file existed, and Dispose then leaves none.
        /// </summary>
        readonly byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;

        public void Dispose()
        {
            File.Delete(file);
            if (saved != null) File.WriteAllBytes(file, saved);
        }

        static void WriteTrial(DateTime install, DateTime end, DateTime last, int remain)
        {
            // The fields are written as name:value lines in this order, each line encrypted
            // separately with the same key.
            string[] lines = { "installdt:" + install, "enddt:" + end, "lastaccess:" + last, "remain:" + remain, "dogMaxNum:0" };
            File.WriteAllLines(file, Array.ConvertAll(lines, l => CDrasavelManaged.EncryptDES(l, "CHANGEME")));
        }

        [Fact]
        public void FirstRunGrantsThirtyDays()
        {
            File.Delete(file);
            // With no file, the first construction starts a 30-day trial; the second construction
            // reads the file the first one wrote.
            var t = new common.CInstallTime(0);
            Assert.True(t.Access);
            Assert.Equal(30, t.Day);
            Assert.True(new common.CInstallTime(0).Access);
        }

        [Fact]
        public void DaysCountDownAndExpiryRefuses()
        {
            DateTime now = DateTime.Now;
            // Installed 3 days ago with the end date 27 days ahead: Day reports the 27 days left.
            WriteTrial(now.AddDays(-3), now.AddDays(27), now.AddDays(-3), 30);
            Assert.Equal(27, new common.CInstallTime(0).Day);
            // The end date was a day ago, so access is refused even though remain is still 1.
            WriteTrial(now.AddDays(-31), now.AddDays(-1), now.AddDays(-2), 1);
            Assert.False(new common.CInstallTime(0).Access);
        }

        [Fact]
        public void ClockSetBackRefuses()
        {
            DateTime now = DateTime.Now;
            // The last access is 2 days after now, which means the clock was set back, so access
            // is refused though the end date is 25 days away.
            WriteTrial(now.AddDays(-5), now.AddDays(25), now.AddDays(2), 23);
            Assert.False(new common.CInstallTime(0).Access);
        }
    }
}
