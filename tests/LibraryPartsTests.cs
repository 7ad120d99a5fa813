/*
 * Exercises library parts that run outside the console shell: the GarreNo logger's buffering and
 * size-based rotation, the scan monitor's callback delivery, and the updates history log's XML
 * save and load. Both logger tests share its one log file and change its static settings, and
 * those settings persist for later tests in the same process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class LibraryPartsTests
    {
        static string ReadLog()
        {
            // Sharing ReadWrite and Delete lets the test read the file while the logger still
            // holds it open.
            using (var stream = new FileStream(GarreNo.LANDETROLog.LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        [Fact]
        public void GarreNoWritesBufferedLinesWhenAnErrorIsLogged()
        {
            // A unique tag picks this run's lines out of a log that other runs also write to.
            string tag = Guid.NewGuid().ToString("N");
            // With debug off and a buffer of 3, info lines are held back instead of written, so of
            // infos 1 to 5 only the last three stay buffered.
            GarreNo.LANDETROLog.IsDebugEnabled = false;
            GarreNo.LANDETROLog.BufferSize = 3;
            for (int i = 1; i <= 5; i++)
                GarreNo.GFILog.LogInfo("{0} info {1}", tag, i);
            Assert.DoesNotContain(tag, ReadLog());

            // The error writes the buffered lines ahead of itself, so the file gains info 3, 4 and
            // 5, then the error.
            GarreNo.GFILog.LogError("{0} error", tag);
            string[] lines = ReadLog().Split('\n').Where(l => l.Contains(tag)).ToArray();
            // Each line is cut after the tag and the following space, leaving text such as "info
            // 3".
            Assert.Equal(new[] { "info 3", "info 4", "info 5", "error" },
                lines.Select(l => l.Substring(l.IndexOf(tag) + tag.Length + 1).Trim()).ToArray());
        }

        [Fact]
        public void GarreNoRotatesThePastSizeLimitLogIntoAGzipBackup()
        {
            string folder = Path.GetDirectoryName(GarreNo.LANDETROLog.LogFile);
            string name = Path.GetFileNameWithoutExtension(GarreNo.LANDETROLog.LogFile);
            // Two seconds of slack allow for file time resolution, and only backups written since
            // then count, so older ones from earlier runs cannot satisfy the check.
            DateTime before = DateTime.UtcNow.AddSeconds(-2);
            // Makes sure the log is not empty, so a 1-byte limit is already exceeded.
            GarreNo.LANDETROLog.LogError("fills the log");
            GarreNo.LANDETROLog.MaxFileSize = 1;
            try
            {
                // With a 1-byte limit, this write finds the file over size, moves it into a gzip
                // backup and starts a new log that holds this line.
                GarreNo.LANDETROLog.LogError("rotates the log");
            }
            finally
            {
                // Restores the 5242880-byte limit even when the write fails, because the static
                // setting would otherwise rotate the log on every later write.
                GarreNo.LANDETROLog.MaxFileSize = 5242880;
            }
            Assert.Contains(Directory.GetFiles(folder, name + "_*.bak.gz"), f => File.GetLastWriteTimeUtc(f) >= before);
            Assert.Contains("rotates the log", ReadLog());
        }

        [Fact]
        public void ScanMonitorDeliversRecordsToTheCallback()
        {
            var received = new List<TSSMonUIData>();
            // The callback field is static, so it is set before the monitor starts.
            SSMonitorNS.SSMonitor.ssMonitorCallback = data => received.Add(data);
            var monitor = new SSMonitorNS.SSMonitor();
            monitor.StartSSMonitor();
            // Stopping a session that never started must not add a record.
            monitor.StopScan(7);
            monitor.StopSSMonitor();
            // Starting delivers one empty record; the native half (a stand-in here) reports no scan.
            Assert.Single(received);
            Assert.Equal(0, received[0].nScanSession);
            Assert.Equal(0, received[0].nProgress);
        }

        [Fact]
        public void UpdatesHistoryLogRoundTripsAFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            var log = new UpdatesHistoryLog { last_checked = "2026-12-13 10:00" };
            log.Session = new[] { new UpdatesHistoryLogSession { type = "patches", status = "ok", Update = new[] {
                new UpdatesHistoryLogSessionUpdate { name = "MSPATCHES_EN", UpdateVersion = "42", status = "installed" } } } };
            // Sessions and updates are nested arrays, so the round trip checks the nesting; the
            // raw file check shows Session's type is written as an XML attribute.
            log.Save(file);

            var read = UpdatesHistoryLog.Load(file);
            Assert.Equal("2026-12-13 10:00", read.last_checked);
            Assert.Equal("MSPATCHES_EN", read.Session[0].Update[0].name);
            Assert.Equal("42", read.Session[0].Update[0].UpdateVersion);
            Assert.Contains("<Session type=\"patches\"", File.ReadAllText(file));
            File.Delete(file);
        }
    }
}
