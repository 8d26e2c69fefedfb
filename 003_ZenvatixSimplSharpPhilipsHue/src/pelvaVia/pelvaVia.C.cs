/*
 * Mirrors the Application singleton's licence state to a single handler. The constructor sets
 * static Application settings before taking Instance(), subscribes to its licence and new-day
 * events, and seeds _licenced. A notification carrying Valid, the trial flag, the timeout and the
 * mode is raised after every application licence change and after any actual change of _licenced.
 * ApplyOfflineKey compares a key against a hash built from MAC values and a secret, then saves or
 * clears the licence record. Dispose detaches both handlers and disposes the application.
 */
using System;
using System.Text;
using Crestron.SimplSharp.Cryptography;

namespace pelvaVia {
   internal sealed class LicenceManager : IDisposable {
      private bool _licenced;
      private EventHandler<LicenceEventArgs> _licenceStateChanged;
      private int _trialTimeUsed;
      /// <summary>
      /// The static settings come first so that the instance fetched afterwards uses this location,
      /// MAC, proxy and flags. No handler can be attached during construction, so the final call
      /// only seeds _licenced.
      /// </summary>
      public LicenceManager(string licenceLocation, string macAddress, string proxyName, bool isEncrypted, bool allowByPassTimeout) {
         Application.Initialise(licenceLocation);
         Application.SetMac(macAddress);
         Application.SetProxy(proxyName);
         Application.IsEncrypted = isEncrypted;
         Application.AllowByPassTimeout = allowByPassTimeout;
         Application app = Application.Instance();
         app.LicenceStateChanged += OnApplicationLicenceStateChanged;
         app.NewDayWarning += OnNewDayWarning;
         OnLicenceIndicatorChanged(Application.Instance().Licenced);
      }
      /// <summary>
      /// This is a plain property, not an event, so assigning it replaces any earlier handler, and
      /// assigning null stops notifications.
      /// </summary>
      public EventHandler<LicenceEventArgs> LicenceStateChanged {
         get { return _licenceStateChanged; }
         set { _licenceStateChanged = value; }
      }
      public bool Licenced {
         get { return _licenced; }
      }
      private void OnLicenceIndicatorChanged(bool status) {
         // Notifies only on a real change, so a repeated status, such as from a new-day warning,
         // raises nothing.
         if (_licenced != status) {
            _licenced = status;
            NotifyLicenceStateChange();
         }
      }
      public bool Valid {
         // True when the mode is unconfigured, or a trial is running, or the manager is licenced
         // and the mode is neither revoked nor expired. When IsEncrypted is set, trial time used
         // must also not exceed TrialTimeout; e.g. unconfigured with 10 used against a timeout of
         // 5 gives false.
         get { return (Application.Instance().LicenceMode == LicenceModes.Unconfigured || IsTrialing() || Licenced && Application.Instance().LicenceMode != LicenceModes.LicenceRevoked && Application.Instance().LicenceMode != LicenceModes.LicenceExpired) && ((Application.IsEncrypted) ? (TrialTimeUsed() <= Application.Instance().TrialTimeout) : true); }
      }
      public void NotifyLicenceStateChange() {
         if (LicenceStateChanged != null) {
            LicenceEventArgs args = new LicenceEventArgs();
            args.Valid = Valid;
            args.IsTrialing = Application.Instance().IsTrialing;
            args.TrialTimeout = TrialTimeout();
            args.Mode = LicenceMode();
            LicenceStateChanged(this, args);
         }
      }
      private void OnApplicationLicenceStateChanged(object sender, LicenceEventArgs e) {
         // Application-raised changes always notify, whether or not _licenced changed.
         NotifyLicenceStateChange();
      }
      public bool IsTrialing() {
         return Application.Instance().IsTrialing;
      }
      public LicenceModes LicenceMode() {
         return Application.Instance().LicenceMode;
      }
      public int TrialTimeout() {
         return Application.Instance().TrialTimeout;
      }
      public void ApplyOfflineKey(string key) {
         if (string.IsNullOrEmpty(key))
            return;

         // The licence is cleared before the mode checks, so the unconfigured and revoked early
         // returns still leave it null.
         Application.Instance().Licence = null;

         if (Application.Instance().LicenceMode == LicenceModes.Unconfigured)
            return;

         if (Application.Instance().LicenceMode == LicenceModes.LicenceRevoked) {
            HueLogger.Log(Application.ErrorLogKey, "ApplyOfflineKey", "Offline key verification failed - Licence is revoked");
            return;
         }

         key = Application.Strip(key);

         MD5 md5 = MD5.Create();
         String source = string.Format("{0}{1}{2}", Application.GetMac().ToLower().Trim(),
                                        Application.Instance().HashedMac.ToLower(), Application.Secret.ToLower().Trim());
         byte[] inputBytes = Encoding.ASCII.GetBytes(source);
         byte[] hash = md5.ComputeHash(inputBytes);
         char[] lut = { 'A', 'C', 'E', 'G', 'J', 'L', 'N', 'P', 'R', 'T', 'V', 'X', 'B', 'D', 'F', 'H' };
         String expected = string.Empty;
         // Builds 32 characters from the 16 MD5 bytes: even i takes the high nibble of hash[i/2]
         // and odd i the low nibble, each indexing the 16-entry table, e.g. i=0 uses hash[0]>>4
         // and i=1 uses hash[0]&0xF.
         for (int i = 0; i < 32; ++i)
            expected += lut[i % 2 == 0 ? hash[i / 2] >> 4 : hash[i / 2] & 0xF];
         // An exact, case-sensitive comparison against the stripped key.
         if (expected == key) {
            HueLogger.Log(Application.ErrorLogKey, "ApplyOfflineKey", "Offline key applied successfully!");
            if (Application.Instance().IsTrialing) {
               HueLogger.Log(Application.ErrorLogKey, "TrialState", "Elevating from trial state to valid offline key.");
               // Elevation happens before the indicator update and the record save.
               Application.Instance().Elevate();
            }

            OnLicenceIndicatorChanged(true);

            Application.Instance().SaveLicenceFileRecord(key);
         } else {
            HueLogger.Log(Application.ErrorLogKey, "ApplyOfflineKey", "Invalid offline key entered [{0}] for MAC Address : {1}", key, Application.Instance().HashedMac);
            // A wrong key also removes any previously saved record and drops the licenced flag to
            // false.
            Application.Instance().ClearLicenceFileRecord();
            OnLicenceIndicatorChanged(false);
         }
      }
      public int TrialTimeUsed() {
         return _trialTimeUsed;
      }
      private void OnTrialTimeUsed(int amount) {
         _trialTimeUsed = amount;
      }
      private void OnNewDayWarning(object sender, EventArgs e) {
         // Re-reads the application's flag daily; this only notifies if it differs from the cached
         // value.
         OnLicenceIndicatorChanged(Application.Instance().Licenced);
      }
      public void Dispose() {
         var app = Application.Instance();
         app.LicenceStateChanged -= OnApplicationLicenceStateChanged;
         app.NewDayWarning -= OnNewDayWarning;
         app.Dispose();
      }
   }
}
