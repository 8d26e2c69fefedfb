// Stand-in for the licensing service that the library's LicenceManager talks to; the real
// service is not available here. It never accepts a key: its Secret is made afresh at each start,
// so no key can be made for it. It runs a trial of TrialTimeout days from the first start, which
// it records in the licence file; after that the licence has expired.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace pelvaVia
{
    public enum LicenceModes
    {
        Unconfigured,
        Trial,
        LicenceRevoked,
        LicenceExpired
    }

    public class LicenceEventArgs : EventArgs
    {
        public bool Valid { get; set; }
        public bool IsTrialing { get; set; }
        public int TrialTimeout { get; set; }
        public LicenceModes Mode { get; set; }
    }

    public sealed class Application : IDisposable
    {
        private const string TrialStartRecord = "trial-start";
        private const string KeyRecord = "key";
        private static readonly object sync = new object();
        private static Application instance;
        private static string location;
        private static string mac = string.Empty;

        private readonly string file;
        private readonly Timer expiryTimer;
        private readonly Timer dayTimer;

        public static readonly string Secret = Guid.NewGuid().ToString("N");
        public static readonly string ErrorLogKey = "PhilipsHue/Licence";
        public static bool IsEncrypted { get; set; }
        public static bool AllowByPassTimeout { get; set; }

        public event EventHandler<LicenceEventArgs> LicenceStateChanged;
        public event EventHandler NewDayWarning;

        public LicenceModes LicenceMode { get; private set; }
        public bool IsTrialing { get; private set; }
        public bool Licenced { get { return false; } }
        public int TrialTimeout { get { return 30; } }
        public string Licence { get; set; }
        public string HashedMac { get; private set; }

        /// <summary>
        /// The licence file is the one given here; a new location starts a new instance.
        /// </summary>
        public static void Initialise(string licenceLocation)
        {
            lock (sync)
            {
                if (instance != null && licenceLocation != location)
                {
                    instance.Dispose();
                }
                location = licenceLocation;
            }
        }

        public static void SetMac(string macAddress)
        {
            mac = macAddress ?? string.Empty;
        }

        /// <summary>
        /// No licence server is reached, so the proxy is not used.
        /// </summary>
        public static void SetProxy(string proxyName)
        {
        }

        public static string GetMac()
        {
            return mac;
        }

        public static string Strip(string key)
        {
            StringBuilder stripped = new StringBuilder();
            foreach (char c in key)
            {
                if (char.IsLetterOrDigit(c))
                {
                    stripped.Append(char.ToUpperInvariant(c));
                }
            }
            return stripped.ToString();
        }

        public static Application Instance()
        {
            lock (sync)
            {
                if (instance == null)
                {
                    instance = new Application(location);
                }
                return instance;
            }
        }

        private Application(string licenceFile)
        {
            file = licenceFile;
            HashedMac = Convert.ToHexString(SHA256.HashData(Encoding.ASCII.GetBytes(mac.ToUpperInvariant())), 0, 8);

            // The first start is recorded; a record that cannot be read or lies in the future
            // counts as an expired trial.
            Dictionary<string, string> records = ReadRecords();
            DateTime now = DateTime.UtcNow;
            DateTime trialStart;
            if (!records.ContainsKey(TrialStartRecord))
            {
                trialStart = now;
                records[TrialStartRecord] = now.ToString("o", CultureInfo.InvariantCulture);
                WriteRecords(records);
            }
            else if (!DateTime.TryParse(records[TrialStartRecord], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out trialStart) || trialStart.ToUniversalTime() > now)
            {
                trialStart = DateTime.MinValue;
            }

            TimeSpan left = trialStart == DateTime.MinValue ? TimeSpan.Zero : trialStart.ToUniversalTime().AddDays(TrialTimeout) - now;
            if (left > TimeSpan.Zero)
            {
                LicenceMode = LicenceModes.Trial;
                IsTrialing = true;
                expiryTimer = new Timer(delegate { Expire(); }, null, left, Timeout.InfiniteTimeSpan);
            }
            else
            {
                LicenceMode = LicenceModes.LicenceExpired;
            }
            dayTimer = new Timer(delegate { if (NewDayWarning != null) NewDayWarning(this, EventArgs.Empty); }, null, TimeSpan.FromDays(1), TimeSpan.FromDays(1));
        }

        private void Expire()
        {
            LicenceMode = LicenceModes.LicenceExpired;
            IsTrialing = false;
            EventHandler<LicenceEventArgs> handler = LicenceStateChanged;
            if (handler != null)
            {
                handler(this, new LicenceEventArgs { Valid = false, IsTrialing = false, TrialTimeout = TrialTimeout, Mode = LicenceMode });
            }
        }

        /// <summary>
        /// Leaves the trial for a licence; only reached with an accepted key.
        /// </summary>
        public void Elevate()
        {
            IsTrialing = false;
        }

        public void SaveLicenceFileRecord(string key)
        {
            Dictionary<string, string> records = ReadRecords();
            records[KeyRecord] = key;
            WriteRecords(records);
        }

        /// <summary>
        /// Removes the saved key; the trial's start stays recorded.
        /// </summary>
        public void ClearLicenceFileRecord()
        {
            Dictionary<string, string> records = ReadRecords();
            records.Remove(KeyRecord);
            WriteRecords(records);
        }

        private Dictionary<string, string> ReadRecords()
        {
            Dictionary<string, string> records = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        records[line.Substring(0, split)] = line.Substring(split + 1);
                    }
                }
            }
            return records;
        }

        private void WriteRecords(Dictionary<string, string> records)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> record in records)
            {
                lines.Add(record.Key + "=" + record.Value);
            }
            File.WriteAllLines(file, lines);
        }

        public void Dispose()
        {
            if (expiryTimer != null)
            {
                expiryTimer.Dispose();
            }
            dayTimer.Dispose();
            lock (sync)
            {
                if (instance == this)
                {
                    instance = null;
                }
            }
        }
    }
}
