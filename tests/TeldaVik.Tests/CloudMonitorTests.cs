using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldaVik;
using TeldaVikRelay;
using Xunit;

namespace TeldaVik.Tests
{
    /// <summary>
    /// The Cloud Monitor as MainForm starts it, with the relay stand-in, the mail stand-in (whose
    /// folder TELDAVIK_MAIL_DIR names) and a storage folder. Its timers' callbacks are run at once.
    /// </summary>
    [Collection("App")]
    public class CloudMonitorTests : IDisposable
    {
        private readonly App app;
        private readonly Relay relay = new Relay(IPAddress.Loopback);
        /// <summary>
        /// A fresh folder per test, so one test's blobs and deletions never meet another's.
        /// </summary>
        private readonly string storage = Path.Combine(Path.GetTempPath(), "teldavik-storage-" + Guid.NewGuid());
        private readonly CloudMonitor monitor;
        private readonly TabPage monitorTab;

        public CloudMonitorTests(App app)
        {
            this.app = app;
            relay.Start();
            monitorTab = app.Field<TabPage>("tabCloudMonitor");
            using (RegistryKey key = App.Key())
            {
                // Written before InitializeCloudTab, which reads the monitor settings from this
                // key.
                key.SetValue("CloudMonitor", "Enable");
                // The trailing slash makes the address a folder, so container names resolve under
                // it instead of replacing its last segment.
                key.SetValue("CloudMonitorStorageAddress", new Uri(storage + "/").AbsoluteUri);
                // With no last report date, the first StatsCallback sends a report.
                key.DeleteValue("CloudMonitorLastReportDate", false);
                // Put back first, since a test that disables the monitor takes the tab away.
                app.UI(() => app.Field<TabControl>("tabControl1").TabPages.Add(monitorTab));
                app.Call("InitializeCloudTab", key);
            }
            monitor = app.Field<CloudMonitor>("cloudMonitor");
        }

        public void Dispose()
        {
            monitor.Stop();
            using (RegistryKey key = App.Key())
            {
                // Without false, DeleteValue throws if the value is missing; the constructor
                // always writes it.
                key.DeleteValue("CloudMonitor");
                app.Call("InitializeCloudTab", key);
            }
            relay.Stop();
            if (Directory.Exists(storage))
            {
                Directory.Delete(storage, true);
            }
        }

        private void Run(string callback)
        {
            // Called with a null state, as a timer callback is. A wrong name makes GetMethod give
            // null and the call throw.
            typeof(CloudMonitor).GetMethod(callback, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(monitor, new object[] { null });
        }

        private string[] Status()
        {
            // Order matters: index 0 is the last success time, then successes, failures and
            // failures in a row.
            return app.UI(() => new[] { "lbCloudMonitorLastSuccessfulCheck", "lbCloudMonitorNumSuccesses", "lbCloudMonitorNumFailures", "lbCloudMonitorNumConsegutiveFailures" }
                .Select(name => app.Field<Label>(name).Text).ToArray());
        }

        private static string MailFolder()
        {
            string folder = Environment.GetEnvironmentVariable("TELDAVIK_MAIL_DIR");
            // Fails the test, rather than reading the wrong folder, when the mail folder is not
            // set.
            Assert.False(string.IsNullOrEmpty(folder), "start the mail stand-in (stubs/mail/start.sh) and set TELDAVIK_MAIL_DIR");
            return folder;
        }

        private static HashSet<string> Mails()
        {
            return new HashSet<string>(Directory.GetFiles(MailFolder(), "*.eml"));
        }

        private static List<string> NewMails(HashSet<string> before)
        {
            // Only .eml files absent from before, so mails from earlier tests do not count.
            return Directory.GetFiles(MailFolder(), "*.eml").Where(f => !before.Contains(f)).OrderBy(f => f).Select(File.ReadAllText).ToList();
        }

        [Fact]
        public void MonitorTabIsKeptOnlyWhenEnabled()
        {
            TabControl tabs = app.Field<TabControl>("tabControl1");
            Assert.True(app.UI(() => tabs.TabPages.Contains(monitorTab)));
            using (RegistryKey key = App.Key())
            {
                key.SetValue("CloudMonitor", "Disable");
                app.Call("InitializeCloudTab", key);
            }
            Assert.False(app.UI(() => tabs.TabPages.Contains(monitorTab)));
        }

        [Fact]
        public void ChecksCountAndTheFourthFailureInARowSendsAnAlert()
        {
            // With the relay up, one success and no failures.
            Run("MonitorCallback");
            string[] status = Status();
            Assert.NotEqual("Never", status[0]);
            Assert.Equal(new[] { "1", "0", "0" }, status.Skip(1));

            // With the relay down, every check fails; three in a row send nothing.
            relay.Stop();
            HashSet<string> before = Mails();
            for (int failure = 1; failure <= 3; failure++)
            {
                Run("MonitorCallback");
                Assert.Equal(new[] { "1", failure.ToString(), failure.ToString() }, Status().Skip(1));
            }
            Assert.Empty(NewMails(before));
            Run("MonitorCallback");
            List<string> mails = NewMails(before);
            Assert.Single(mails);
            Assert.Contains("Subject: Cloud Monitor Alert: Connection Failure", mails[0]);
            Assert.Contains("Last successful check at: ", mails[0]);

            relay.Start();
            Run("MonitorCallback");
            // A success resets the run of failures to 0 but keeps the total of 4.
            Assert.Equal(new[] { "2", "4", "0" }, Status().Skip(1));
        }

        private string Blob(DateTime date, string name, string text)
        {
            // The layout the monitor reads: container, deployment, role instance, then logs named
            // name-yyyy-MM-dd-00.log.
            string folder = Path.Combine(storage, "diagnostics-mycustomlogs-container", "deployment1", "role instance 0", "troubleshooting");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name + "-" + date.ToString("yyyy-MM-dd") + "-00.log");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void DailyReportSumsYesterdaysStatsDeletesOldBlobsAndIsNotSentTwice()
        {
            DateTime today = DateTime.Now.Date;
            // An empty container lets the listing work; the report is still sent and names the
            // missing stats blob.
            Directory.CreateDirectory(Path.Combine(storage, "diagnostics-mycustomlogs-container"));
            HashSet<string> before = Mails();
            Run("StatsCallback");
            List<string> mails = NewMails(before);
            Assert.Single(mails);
            Assert.Contains("Subject: Daily PC Remote Service Report: ", mails[0]);
            Assert.Contains("Could not download stats blob", mails[0]);

            // Only yesterday's blob is summed, and the unrelated line is skipped. Server: 48 + 24
            // = 72 over 24 hours gives 3, Ok 4 + 1 = 5, Failed 1, Leaked 2, Pings 30 + 5 = 35,
            // Relay 100 + 10 = 110. Client: 24 / 24 = 1.
            string yesterday = Blob(today.AddDays(-1), "Stats",
                "2000-01-01 01:00:00 Role:Server NumServers:48 Relay:100 Pings:30 Ok:4 Failed:1 Leaked:0\n" +
                "2000-01-01 01:00:00 Role:Client NumClients:24 Relay:50 Pings:20 Ok:3 Failed:2 Leaked:1 Controls:7\n" +
                "an unrelated line\n" +
                "2000-01-01 02:00:00 Role:Server NumServers:24 Relay:10 Pings:5 Ok:1 Failed:0 Leaked:2\n");
            // Two days old: not read, or its 999 would change the average, and not deleted.
            string older = Blob(today.AddDays(-2), "Stats", "2000-01-01 01:00:00 Role:Server NumServers:999 Relay:1 Pings:1 Ok:1 Failed:1 Leaked:1\n");
            // 29 days old is kept while 31 and 45 are deleted, so the cut lies between.
            string keptEdge = Blob(today.AddDays(-29), "Other", "x");
            string deletedEdge = Blob(today.AddDays(-31), "Other", "x");
            string deletedStats = Blob(today.AddDays(-45), "Stats", "x");
            // Names without a date are kept and not read.
            string[] undated = new[] { "readme.txt", "notes.txt" }.Select(name => Path.Combine(Path.GetDirectoryName(yesterday), name)).ToArray();
            Array.ForEach(undated, path => File.WriteAllText(path, "x"));

            before = Mails();
            Run("StatsCallback");
            mails = NewMails(before);
            Assert.Single(mails);
            // Undoes quoted-printable soft line breaks and CRLF so the report matches on whole
            // lines.
            string report = mails[0].Replace("=\r\n", "").Replace("\r\n", "\n");
            Assert.Contains("Server Stats:\nHourly Average Active Connections = 3\nTotal Successful Connections = 5\nTotal Failed Connections = 1\nTotal Leaked Connections = 2\nTotal Pings = 35\nTotal Relay Packets = 110", report);
            Assert.Contains("Client Stats:\nHourly Average Active Connections = 1\nTotal Successful Connections = 3\nTotal Failed Connections = 2\nTotal Leaked Connections = 1\nTotal Pings = 20\nTotal Relay Packets = 50\nTotal Control Packets = 7", report);
            Assert.True(File.Exists(yesterday) && File.Exists(older) && File.Exists(keptEdge) && undated.All(File.Exists));
            Assert.False(File.Exists(deletedEdge) || File.Exists(deletedStats));
            Assert.NotNull(App.Key().GetValue("CloudMonitorLastReportDate"));

            // On the day of that report, a restarted monitor does not send it again.
            before = Mails();
            Run("StatsCallback");
            Assert.Empty(NewMails(before));

            // The next day's tick sends it, though yesterday's report is less than 24 hours old.
            App.Key().SetValue("CloudMonitorLastReportDate", today.AddSeconds(-1).ToString());
            Run("StatsCallback");
            Assert.Single(NewMails(before));
        }
    }
}
