/*
 * Runs one bridge connection per instance, gated by an offline licence file bound to the MAC
 * address of Ethernet adapter 0. Initialise tears down any earlier run and applies the licence
 * key. Only while the licence is valid does it build a Hue for the address, then either reuse the
 * app key stored for that address or pair afresh. The registered flag follows Start and Stop, and
 * an invalidated licence stops the bridge through the state-change handler.
 */
using System;
using System.IO;
using Crestron.SimplSharp;
using Directory = Crestron.SimplSharp.CrestronIO.Directory;

namespace pelvaVia
{
    /// <summary>
    /// Runs one bridge while the licence is valid: pairs with it (or reuses the app key kept for
    /// its address), loads it and listens to its event stream.
    /// </summary>
    internal sealed class CrestronHueBridge
    {
        private const string Category = "PhilipsHue/CrestronHueBridge";
        private LicenceManager licence;
        private Hue hue;
        private string address;
        private bool registered;
        private bool debug;

        public void Initialise(string address, string licenceKey)
        {
            // Stopping first keeps a second Initialise from leaving an earlier Hue running, and
            // leaves hue null if the licence check below fails.
            Stop();
            if (licence != null)
            {
                licence.Dispose();
            }
            this.address = address;
            string Folder = Directory.GetApplicationRootDirectory();
            licence = new LicenceManager(Path.Combine(Folder, "PhilipsHue.lic"), CrestronEthernetHelper.GetEthernetParameter(CrestronEthernetHelper.ETHERNET_PARAMETER_TO_GET.GET_MAC_ADDRESS, 0), string.Empty, false, false);
            // Attached before the key is applied; from then on, a licence that turns invalid stops
            // the bridge.
            licence.LicenceStateChanged = OnLicenceStateChanged;
            licence.ApplyOfflineKey(licenceKey);
            if (!licence.Valid)
            {
                HueLogger.Log(Category, "Initialise", "No valid licence ({0}) - bridge {1} not started", licence.LicenceMode(), address);
                return;
            }

            hue = new Hue(address);
            // The debug flag may have been set before any Hue existed, so it is copied onto each
            // new one.
            hue.debugEnabled = debug;
            string KeyFile = KeyFileName();
            if (File.Exists(KeyFile))
            {
                // Trim drops whitespace, such as a trailing newline, left in the key file.
                hue.SetKey(File.ReadAllText(KeyFile).Trim());
                Start();
            }
            else
            {
                RePair();
            }
        }

        /// <summary>
        /// Asks the bridge for a new app key (its link button must have been pressed) and keeps
        /// it; on success the bridge is loaded again.
        /// </summary>
        public void RePair()
        {
            if (hue == null)
            {
                return;
            }
            try
            {
                string Key;
                int Code;
                if (hue.client.f(out Key, out Code))
                {
                    // The key is written to file before use, so later Initialise calls reuse it
                    // instead of pairing again.
                    File.WriteAllText(KeyFileName(), Key);
                    hue.SetKey(Key);
                    Start();
                }
                else
                {
                    HueLogger.Log(Category, "RePair", "Pairing with {0} failed - press the link button and pair again", address);
                }
            }
            catch (Exception E)
            {
                HueLogger.Log(Category, "RePair", "Pairing with {0} failed - {1}", address, E.Message);
            }
        }

        private void Start()
        {
            hue.Start();
            // Set only after hue.Start returns, so a failure while loading leaves the bridge
            // unregistered.
            registered = true;
        }

        private void Stop()
        {
            registered = false;
            if (hue != null)
            {
                hue.Stop();
                hue = null;
            }
        }

        private void OnLicenceStateChanged(object sender, LicenceEventArgs args)
        {
            if (!args.Valid)
            {
                // Only invalidation is handled here: a licence that becomes valid again does not
                // restart the bridge until Initialise runs.
                HueLogger.Log(Category, "LicenceStateChanged", "Licence no longer valid ({0}) - bridge {1} stopped", args.Mode, address);
                Stop();
            }
        }

        private string KeyFileName()
        {
            // Colons become underscores, so an address such as a:b gives PhilipsHue_a_b.key in the
            // application root.
            return Path.Combine(Directory.GetApplicationRootDirectory(), "PhilipsHue_" + address.Replace(':', '_') + ".key");
        }

        public void Debug(ushort isOn)
        {
            // A value of 1 turns debugging on; any other value turns it off.
            debug = isOn == 1;
            if (hue != null)
            {
                hue.debugEnabled = debug;
            }
        }

        public ushort IsRegistered()
        {
            return (ushort)(registered ? 1 : 0);
        }

        public string GetBridgeId()
        {
            // Gives the address, which is also the Hue's bridge id, only while registered;
            // otherwise it gives an empty string.
            return registered ? address : string.Empty;
        }
    }
}
