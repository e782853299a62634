/*
 * Checks a cloud relay once an hour by opening TCP connections and sending a connect packet. It
 * counts successes and failures, shows the counts on the main form, and emails an alert after
 * repeated failures. A second timer, once a day, walks a blob storage diagnostics container four
 * levels deep, deletes blobs over 30 days old, and parses yesterday's stats blobs into records. It
 * sums those records by server and client and emails a report. Both timers first fire two minutes
 * after Start, and their callbacks run on thread pool threads. A last-report date kept in the
 * current user's registry stops a second report on the same calendar day.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.Mail;
using System.Collections.Generic;
using static TeldaVikClient.Utilities.NetworkHandlerCommon;
using Microsoft.Win32;
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.StorageClient;

namespace TeldaVik
{
    /// <summary>
    /// The counters live on the instance across timer ticks, so the same instance has to stay alive
    /// from Start to Stop for the counts and the consecutive-failure alert to hold.
    /// </summary>
    class CloudMonitor
    {
        /// <summary>
        /// Milliseconds before each timer's first tick: 120000 ms is two minutes.
        /// </summary>
        private const int CLOUD_MONITOR_START_DELAY = 120000;
        private const int CLOUD_MONITOR_INTERVAL = 3600000;  //1 hour
        /// <summary>
        /// Period of StatsCallback. GetLastReportDate also doubles it as the default age of a
        /// missing report date, which makes a first run look 48 hours old, so it is not skipped.
        /// </summary>
        private const int STATS_INTERVAL = 86400000; //24 hours

        /// <summary>
        /// Blob names carry only a date, which parses to midnight, and the age test is strictly
        /// greater than 30 days. So a blob named for the day 30 days back is deleted once any time
        /// of day has passed.
        /// </summary>
        private const int OLD_BLOB_GARBAGE_COLLECTION_DAYS = 30;  //delete old blobs that are 30 days or older

        /// <summary>
        /// The alert fires when the consecutive count exceeds this value. That is the fourth failed
        /// check in a row and every failed check after it, until a success resets the count.
        /// </summary>
        private const int MAX_CONSEGUTIVE_FAILURES = 3;

        private System.Threading.Timer monitor_timer;
        private System.Threading.Timer stats_timer;
        /// <summary>
        /// Set by Stop before the timers are disposed, so a check still running at that point
        /// leaves its exception out of the log.
        /// </summary>
        private bool isStopping;

        /// <summary>
        /// Matches the signature of mainForm.UpdateCloudMonitorStatus, so Invoke can run that
        /// method on the form's thread with the four display strings.
        /// </summary>
        private delegate void UpdateCloudMonitorStatusDelegate(string lastSuccessfulCheck, string numSuccesses, string numFailures, string numConsegutiveFailures);

        /// <summary>
        /// Written only by MonitorCallback and read by UpdateStatus and the alert text.
        /// lastSuccessfulCheck keeps its default value until the first success, so readers test
        /// numSuccesses &gt; 0 first.
        /// </summary>
        private int numSuccesses;
        private int numFailures;
        private int numConsegutiveFailures;
        private DateTime lastSuccessfulCheck;

        /// <summary>
        /// Filled by HandleStatsBlob with one entry per stats line, across all of yesterday's
        /// blobs. It is cleared at the start of each StatsCallback run.
        /// </summary>
        private List<StatsInfo> statsList = new List<StatsInfo>();

        /// <summary>
        /// Holds either one parsed stats line or the sum of many. IsServer decides which bucket it
        /// is added to, and only client lines fill NumReceivedControls.
        /// </summary>
        private class StatsInfo
        {
            public StatsInfo(bool isServer)
            {
                this.IsServer = isServer;
            }

            public bool IsServer { get; set; }
            /// <summary>
            /// Each parsed line sets this to 1, so after summing it holds the number of lines
            /// found.
            /// </summary>
            public int NumHourlyStats { get; set; }
            public int Count { get; set; }
            public int NumReceivedRelayPackets { get; set; }
            public int NumPings { get; set; }
            public int NumSuccessfulConnections { get; set; }
            public int NumFailedConnections { get; set; }
            public int NumLeakedConnections { get; set; }
            public int NumReceivedControls { get; set; }
        }

        public void Start()
        {
            monitor_timer = new System.Threading.Timer(MonitorCallback, null, CLOUD_MONITOR_START_DELAY, CLOUD_MONITOR_INTERVAL);
            stats_timer = new System.Threading.Timer(StatsCallback, null, CLOUD_MONITOR_START_DELAY, STATS_INTERVAL);
        }

        public void Stop()
        {
            // Dispose returns without waiting for a callback that is already running, so this flag
            // is what quiets that callback's error logging.
            isStopping = true;
            if (monitor_timer != null)
                monitor_timer.Dispose();
            if (stats_timer != null)
                stats_timer.Dispose();
        }

        /// <summary>
        /// Opens a fresh TCP connection to the cloud address and sends one Connect packet. Returns
        /// true only if the reply is at least 6 bytes, decodes as Connect, and its first field
        /// parses to ConnectResult.Connected. Any exception, such as a refused connection or a
        /// non-numeric field, is caught and gives false.
        /// </summary>
        private bool CheckServerConnection()
        {
            try
            {
                // Nine pipe-separated fields: two zeros, an empty GUID, the assembly's major and
                // minor version, the machine name, the OS major and minor version, and an empty
                // last field.
                string data = String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}",
                    0, 0, Guid.Empty, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor,
                    Program.mainForm.MachineName(), Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor, "");
                var bytes = CloudHandler.StringToCloudPacket(CloudControl.Connect, data);

                using TcpClient tcpClient = new TcpClient();

                tcpClient.Connect(new IPEndPoint(IPAddress.Parse(CloudHandler.GetCloudAddress()), CLOUD_PORT_SERVER));

                var clientStream = tcpClient.GetStream();
                clientStream.Write(bytes, 0, bytes.Length);
                // The reply is read into the request buffer, so at most the request's length is
                // read. One Read may return only part of a reply, or 0 if the peer closes the
                // connection.
                var bytesRead = clientStream.Read(bytes, 0, bytes.Length);

                // A reply shorter than 6 bytes is logged and counts as a failed check.
                if (bytesRead >= 6)
                {
                    CloudControl control = CloudControl.Unknown;
                    var response = CloudHandler.CloudPacketToString(bytes, bytesRead, out control);
                    if (control == CloudControl.Connect)
                    {
                        var pieces = response.Split(DELIMITER);
                        // Only the first field of the reply is used. If it does not parse as an
                        // integer, Int32.Parse throws and the catch returns false.
                        ConnectResult result = (ConnectResult)Int32.Parse(pieces[0]);
                        if (result == ConnectResult.Connected)
                        {
                           return true;
                        }
                        else
                        {
                            LogHandler.WriteLine("Connect failed: " + result);
                        }
                    }
                    else
                    {
                        LogHandler.WriteLine("Incorrect control: " + (CloudControl)bytes[4]);
                    }
                }
                else
                {
                    LogHandler.WriteLine("Insufficient bytes were read: " + bytesRead);
                }
            }
            catch (Exception exc)
            {
                if (!isStopping)
                {
                    LogHandler.WriteLine(exc);
                }
            }
            return false;
        }

        /// <summary>
        /// Builds, sends and judges the Connect packet exactly as CheckServerConnection does, to
        /// the address from GetCloudAddress on port CLOUD_PORT_SERVER. MonitorCallback combines the
        /// two results.
        /// </summary>
        private bool CheckClientConnection()
        {
            try
            {
                string data = String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}|{8}",
                    0, 0, Guid.Empty, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor,
                    Program.mainForm.MachineName(), Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor, "");
                var bytes = CloudHandler.StringToCloudPacket(CloudControl.Connect, data);

                using TcpClient tcpClient = new TcpClient();

                tcpClient.Connect(new IPEndPoint(IPAddress.Parse(CloudHandler.GetCloudAddress()), CLOUD_PORT_SERVER));

                var clientStream = tcpClient.GetStream();
                clientStream.Write(bytes, 0, bytes.Length);
                var bytesRead = clientStream.Read(bytes, 0, bytes.Length);

                if (bytesRead >= 6)
                {
                    CloudControl control = CloudControl.Unknown;
                    var response = CloudHandler.CloudPacketToString(bytes, bytesRead, out control);
                    if (control == CloudControl.Connect)
                    {
                        var pieces = response.Split(DELIMITER);
                        ConnectResult result = (ConnectResult)Int32.Parse(pieces[0]);
                        if (result == ConnectResult.Connected)
                        {
                            return true;
                        }
                        else
                        {
                            LogHandler.WriteLine("Connect failed: " + result);
                        }
                    }
                    else
                    {
                        LogHandler.WriteLine("Incorrect control: " + (CloudControl)bytes[4]);
                    }
                }
                else
                {
                    LogHandler.WriteLine("Insufficient bytes were read: " + bytesRead);
                }
            }
            catch (Exception exc)
            {
                if (!isStopping)
                {
                    LogHandler.WriteLine(exc);
                }
            }
            return false;
        }

        private void MonitorCallback(Object stateInfo)
        {
            try
            {
                // The && short-circuits: when the server check fails, the client check is not
                // made, and the tick counts as one failure.
                if (CheckServerConnection() && CheckClientConnection())
                {
                    numSuccesses++;
                    numConsegutiveFailures = 0;
                    // Kept with its full time for the status display and the alert body. The log
                    // line below shows only the short date.
                    lastSuccessfulCheck = DateTime.Now;
                    LogHandler.WriteLine("Successful check at: " + lastSuccessfulCheck.ToString("d"));
                }
                else
                {
                    numFailures++;
                    numConsegutiveFailures++;
                    LogHandler.WriteLine("Failed check at: " + DateTime.Now.ToString("d"));
                    // With the limit at 3, consecutive counts 1, 2 and 3 only log. A count of 4
                    // sends the first email, and 5, 6 and so on send again each hour.
                    if (numConsegutiveFailures > MAX_CONSEGUTIVE_FAILURES)
                    {
                        String lastSuccessfulCheckReport = "Could never connect";
                        // Without any success since Start, lastSuccessfulCheck still holds its
                        // default, so the body says the relay could never be reached.
                        if (numSuccesses > 0)
                            lastSuccessfulCheckReport = String.Format("Last successful check at: {0}", lastSuccessfulCheck);

                        SendEmail("Cloud Monitor Alert: Connection Failure: " + DateTime.Now.Date.ToString("d"),
                            lastSuccessfulCheckReport);
                    }
                }
            }
            catch (Exception exc)
            {
                // The checks catch their own exceptions, so errors reaching here come mostly from
                // SendEmail. The modal box is shown on the timer thread and holds this callback
                // until it is dismissed.
                LogHandler.WriteLine("Unexpected error: " + exc);
                MessageBox.Show("Unexpected error: " + exc, "Cloud Monitor Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after success, failure or error alike, so the form reflects every tick.
            UpdateStatus();
        }

        /// <summary>
        /// Invoke runs the form update on the form's thread and waits for it. The empty catch drops
        /// any failure, such as the form being disposed or having no handle yet.
        /// </summary>
        private void UpdateStatus()
        {
            String lastSuccessfulCheckReport = "Never";
            if (numSuccesses > 0)
                lastSuccessfulCheckReport = lastSuccessfulCheck.ToString();
            try
            {
                Program.mainForm.Invoke(new UpdateCloudMonitorStatusDelegate(Program.mainForm.UpdateCloudMonitorStatus),
                    lastSuccessfulCheckReport,
                    numSuccesses.ToString(),
                    numFailures.ToString(),
                    numConsegutiveFailures.ToString());
            }
            catch
            { }
        }

        /// <summary>
        /// Sends synchronously over SMTP on port 587 with SSL. The host comes from the
        /// CloudMonitorMailServer setting, with a default, and the client logs in as the sender
        /// address. Any send failure is thrown to the caller.
        /// </summary>
        private void SendEmail(string subject, string body)
        {
            LogHandler.WriteLine("Sending email body: " + body);

            MailAddress _from = new MailAddress("alerts@monitoring.example", "PC Remote Monitoring");
            MailAddress _to = new MailAddress("alerts@monitoring.example");

            String _pass = "<SMTP_PASSWORD>";

            SmtpClient client = new SmtpClient();
            client.Host = CloudHandler.GetSetting("CloudMonitorMailServer", "smtp.gmail.com");
            client.Port = 587;
            client.EnableSsl = true;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.UseDefaultCredentials = false;
            client.Credentials = new System.Net.NetworkCredential(_from.Address, _pass);
            // In milliseconds: Send throws if it takes more than 20 seconds.
            client.Timeout = 20000;

            using (MailMessage message = new MailMessage(_from, _to))
            {
                message.Subject = subject;
                message.Body = body;
                client.Send(message);
            }
        }

        /// <summary>
        /// Takes the last path segment and parses the ten characters after its first hyphen as a
        /// date. It returns whether the name starts with "Stats-". For a name such as
        /// Stats-yyyy-MM-dd plus a suffix, dateStart is 6 and yyyy-MM-dd is parsed. With no hyphen,
        /// IndexOf gives -1, so dateStart is 0 and the first ten characters are tried.
        /// </summary>
        private bool GetDateForStatsBlob(String blobUri, out DateTime date)
        {
            var fileName = blobUri.Substring(blobUri.LastIndexOf('/') + 1);
            // A name without a parseable date there is dated now: it is kept, and it is no stats
            // blob.
            int dateStart = fileName.IndexOf('-') + 1;
            // The length test keeps Substring in range. A name with fewer than ten characters
            // after the hyphen goes to the fallback instead of throwing.
            if (fileName.Length < dateStart + 10 || !DateTime.TryParse(fileName.Substring(dateStart, 10), out date))
            {
                date = DateTime.Now;
                return false;
            }
            return fileName.StartsWith("Stats-");
        }

        private void StatsCallback(Object stateInfo)
        {
            // The registry check keeps the report to once a day even though the timer restarts
            // on every launch.
            if (SkipReport())
                return;

            // Cleared so that records from an earlier day's run do not enter this report.
            statsList.Clear();

            string accountName = "<STORAGE_ACCOUNT_NAME>";
            string accountKey = "<STORAGE_ACCOUNT_KEY>";
            // The storage address can be changed through the CloudMonitorStorageAddress setting.
            // The account credentials and the container name are fixed in code.
            string baseUri = CloudHandler.GetSetting("CloudMonitorStorageAddress", "http://stats-account.blob.example/");
            string container = "diagnostics-mycustomlogs-container";

            StorageCredentialsAccountAndKey credentials = new StorageCredentialsAccountAndKey(accountName, accountKey);
            CloudBlobClient client = new CloudBlobClient(baseUri, credentials);
            CloudBlobContainer diagnosticsContainer = client.GetContainerReference(container);

            BlobRequestOptions options = new BlobRequestOptions();
            // Applied to every list, delete and download call below, so each request is bounded at
            // 20 seconds.
            options.Timeout = TimeSpan.FromSeconds(20);

            // Four nested levels: the container, then deployment, role instance, troubleshooting
            // folder and blob. At each level, the URI of a listed item becomes the directory
            // reference for the next listing.
            foreach (var deploymentId in diagnosticsContainer.ListBlobs(options))
            {
                var diagnosticsContainerDeployment = client.GetBlobDirectoryReference(deploymentId.Uri.ToString());

                foreach (var roleInstanceBlob in diagnosticsContainerDeployment.ListBlobs(options))
                {
                    var diagnosticsContainerRoleInstance = client.GetBlobDirectoryReference(roleInstanceBlob.Uri.ToString());

                    foreach (var troubleshootingBlob in diagnosticsContainerRoleInstance.ListBlobs(options))
                    {
                        var diagnosticsContainerTroubleshooting = client.GetBlobDirectoryReference(troubleshootingBlob.Uri.ToString());

                        foreach (var blob in diagnosticsContainerTroubleshooting.ListBlobs(options))
                        {
                            DateTime dateTime;
                            bool isStats = GetDateForStatsBlob(blob.Uri.ToString(), out dateTime);

                            var now = DateTime.Now;
                            // Age is measured from the date in the name. A name with no date was
                            // dated now, so its age is about zero and it is kept.
                            if (now.Subtract(dateTime) > new TimeSpan(OLD_BLOB_GARBAGE_COLLECTION_DAYS, 0, 0, 0))
                            {
                                var oldBlob = diagnosticsContainer.GetBlobReference(blob.Uri.ToString());
                                oldBlob.Delete(options);
                            }
                            else if (isStats)
                            {
                                // Compares calendar days as yyyy-MM-dd strings. Only a stats blob
                                // dated yesterday is read; today's blobs and those 2 to 30 days
                                // old are left alone.
                                if (dateTime.ToString("yyyy-MM-dd").Equals(DateTime.Now.Subtract(new TimeSpan(24,0,0)).ToString("yyyy-MM-dd")))
                                {
                                    var statsBlob = diagnosticsContainer.GetBlobReference(blob.Uri.ToString());
                                    // Downloads the whole blob as text, and HandleStatsBlob
                                    // appends its parsed lines to statsList.
                                    HandleStatsBlob(statsBlob.DownloadText(options));
                                }
                            }
                        }
                    }
                }
            }

            String reportMessage = "";
            if (statsList.Count == 0)
            {
                reportMessage = "Could not download stats blob";
                LogHandler.WriteLine("Could not download stats blob");
            }
            else
            {
                StatsInfo serversInfo = new StatsInfo(true);
                StatsInfo clientsInfo = new StatsInfo(false);
                // Adds each record's fields into a server total or a client total. Received
                // controls are summed only for clients.
                foreach (var stat in statsList)
                {
                    if (stat.IsServer)
                    {
                        serversInfo.Count += stat.Count;
                        serversInfo.NumReceivedRelayPackets += stat.NumReceivedRelayPackets;
                        serversInfo.NumPings += stat.NumPings;
                        serversInfo.NumSuccessfulConnections += stat.NumSuccessfulConnections;
                        serversInfo.NumFailedConnections += stat.NumFailedConnections;
                        serversInfo.NumLeakedConnections += stat.NumLeakedConnections;
                        serversInfo.NumHourlyStats += stat.NumHourlyStats;
                    }
                    else
                    {
                        clientsInfo.Count += stat.Count;
                        clientsInfo.NumReceivedRelayPackets += stat.NumReceivedRelayPackets;
                        clientsInfo.NumPings += stat.NumPings;
                        clientsInfo.NumSuccessfulConnections += stat.NumSuccessfulConnections;
                        clientsInfo.NumFailedConnections += stat.NumFailedConnections;
                        clientsInfo.NumLeakedConnections += stat.NumLeakedConnections;
                        clientsInfo.NumReceivedControls += stat.NumReceivedControls;
                        clientsInfo.NumHourlyStats += stat.NumHourlyStats;
                    }
                }

                reportMessage += "\nServer Stats:";
                //hourly average ok
                reportMessage += "\nHourly Average Active Connections = " + serversInfo.Count / 24;
                reportMessage += "\nTotal Successful Connections = " + serversInfo.NumSuccessfulConnections;
                reportMessage += "\nTotal Failed Connections = " + serversInfo.NumFailedConnections;
                reportMessage += "\nTotal Leaked Connections = " + serversInfo.NumLeakedConnections;
                reportMessage += "\nTotal Pings = " + serversInfo.NumPings;
                reportMessage += "\nTotal Relay Packets = " + serversInfo.NumReceivedRelayPackets;

                reportMessage += "\n\nClient Stats:";
                reportMessage += "\nHourly Average Active Connections = " + clientsInfo.Count / 24;
                reportMessage += "\nTotal Successful Connections = " + clientsInfo.NumSuccessfulConnections;
                reportMessage += "\nTotal Failed Connections = " + clientsInfo.NumFailedConnections;
                reportMessage += "\nTotal Leaked Connections = " + clientsInfo.NumLeakedConnections;
                reportMessage += "\nTotal Pings = " + clientsInfo.NumPings;
                reportMessage += "\nTotal Relay Packets = " + clientsInfo.NumReceivedRelayPackets;
                reportMessage += "\nTotal Control Packets = " + clientsInfo.NumReceivedControls;
            }

            // The email goes out even when nothing was parsed, with the failure text as its body.
            // The subject carries yesterday's short date.
            SendEmail("Daily PC Remote Service Report: " + DateTime.Now.Subtract(new TimeSpan(24, 0, 0)).ToString("d"),
                reportMessage);

            // The date is recorded only when stats were found. A day with no stats is reported
            // again on the next tick or the next launch.
            if (statsList.Count > 0)
                SetLastReportDate();
        }

        /// <summary>
        /// Splits the text into lines. Each line containing NumServers or NumClients becomes one
        /// StatsInfo, read from fixed field positions. A short line throws IndexOutOfRangeException
        /// and a non-numeric value throws FormatException; either one passes up to StatsCallback.
        /// </summary>
        private void HandleStatsBlob(String blob)
        {
            var pieces = blob.Split('\n');
            foreach (var piece in pieces)
            {
                if (piece.Contains("NumServers"))
                {
                    // Splitting on both colon and space leaves empty entries between adjacent
                    // separators, and the fixed indexes count those too. For example, "a: 5"
                    // splits into "a", "" and "5", which puts the value at an odd index.
                    var fields = piece.Split(new char[] { ':', ' ' });
                    StatsInfo stat = new StatsInfo(true);
                    stat.NumHourlyStats += 1;
                    stat.Count += Int32.Parse(fields[7]);
                    stat.NumReceivedRelayPackets += Int32.Parse(fields[9]);
                    stat.NumPings += Int32.Parse(fields[11]);
                    stat.NumSuccessfulConnections += Int32.Parse(fields[13]);
                    stat.NumFailedConnections += Int32.Parse(fields[15]);
                    stat.NumLeakedConnections += Int32.Parse(fields[17]);

                    statsList.Add(stat);
                }
                else if (piece.Contains("NumClients"))
                {
                    var fields = piece.Split(new char[] { ':', ' ' });
                    StatsInfo stat = new StatsInfo(false);
                    stat.NumHourlyStats += 1;
                    stat.Count += Int32.Parse(fields[7]);
                    stat.NumReceivedRelayPackets += Int32.Parse(fields[9]);
                    stat.NumPings += Int32.Parse(fields[11]);
                    stat.NumSuccessfulConnections += Int32.Parse(fields[13]);
                    stat.NumFailedConnections += Int32.Parse(fields[15]);
                    stat.NumLeakedConnections += Int32.Parse(fields[17]);
                    // Client lines carry one more value, at index 19, beyond the six fields that
                    // server lines have.
                    stat.NumReceivedControls += Int32.Parse(fields[19]);

                    statsList.Add(stat);
                }
            }
        }

        private bool SkipReport()
        {
            // Only the date parts are compared, so the time of day stored with the last report has
            // no effect.
            var lastReportDate = GetLastReportDate();
            // The report is skipped if the last one was sent today. A report written on the
            // previous tick, slightly under 24 hours ago, does not hold back today's.
            if (DateTime.Now.Date == lastReportDate.Date)
                return true;
            return false;
        }

        /// <summary>
        /// Reads the last report date as a string from the current user's registry key. The string
        /// is written by SetLastReportDate and parsed with DateTime.Parse. If the value is missing,
        /// the default date is 48 hours ago, so a first run always reports.
        /// </summary>
        private DateTime GetLastReportDate()
        {
            DateTime lastReportDate;
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\PC Remote\PC Remote", true))
            {
                // STATS_INTERVAL*2 is 172800000 ms, which fits in an int; as a TimeSpan's
                // milliseconds it is two days.
                lastReportDate = DateTime.Parse(regKey.GetValue("CloudMonitorLastReportDate", DateTime.Now.Subtract(new TimeSpan(0, 0, 0, 0, STATS_INTERVAL*2)).ToString()).ToString());
            }
            return lastReportDate;
        }

        /// <summary>
        /// Stores the current time as a string under the same registry key and value name that
        /// GetLastReportDate reads. StatsCallback calls it only after a report built from parsed
        /// stats.
        /// </summary>
        private void SetLastReportDate()
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\PC Remote\PC Remote", true))
            {
                regKey.SetValue("CloudMonitorLastReportDate", DateTime.Now.ToString());
            }
        }
    }
}
