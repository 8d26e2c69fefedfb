/*
 * Holds one bridge connection and fans its event stream's changes out to the light, sensor and
 * group objects linked to it. A static table keyed by bridge id, which is the address, lets those
 * objects find a running bridge. Start loads the bridge's contents into the public lists, starts
 * the listener on a background thread and only then registers the bridge; Stop reverses this. Each
 * linked list is locked whenever it is read or changed, because the listener runs on its own
 * thread while Link is called from elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace pelvaVia
{
    /// <summary>
    /// One bridge: its client, what it holds, the event stream, and the lights, sensors and groups
    /// linked to it, to which the stream's changes are passed on.
    /// </summary>
    internal sealed class Hue
    {
        /// <summary>
        /// Shared by every instance and locked for each read and write. It holds one entry per
        /// bridge id, and a later Start for the same id replaces the earlier entry.
        /// </summary>
        private static readonly Dictionary<string, Hue> Bridges = new Dictionary<string, Hue>();

        public bool debugEnabled;
        public readonly string bridgeId;
        public readonly I client;
        /// <summary>
        /// Replaced wholesale by Start; the light, sensor and group objects search these lists when
        /// they link.
        /// </summary>
        public List<t> lights = new List<t>();
        public List<l> sensors = new List<l>();
        public List<m> groups = new List<m>();
        public List<Z> scenes = new List<Z>();
        public List<Z> smartScenes = new List<Z>();

        private string key;
        private EventstreamListener listener;
        private readonly List<CrestronHueLight> linkedLights = new List<CrestronHueLight>();
        private readonly List<CrestronHueSensor> linkedSensors = new List<CrestronHueSensor>();
        private readonly List<Group> linkedGroups = new List<Group>();

        public Hue(string address)
        {
            bridgeId = address;
            client = new I();
            client.bg = address;
            client.M = this;
        }

        /// <summary>
        /// Finds a running bridge by its id; null when there is none.
        /// </summary>
        public static Hue Find(string bridgeId)
        {
            lock (Bridges)
            {
                Hue Bridge;
                // Null is turned into an empty key because Dictionary.TryGetValue throws on a null
                // key.
                return Bridges.TryGetValue(bridgeId ?? string.Empty, out Bridge) ? Bridge : null;
            }
        }

        public void SetKey(string applicationKey)
        {
            key = applicationKey;
            client.ew(applicationKey);
        }

        /// <summary>
        /// Loads what the bridge holds, then (re)starts the event stream on a background thread
        /// and makes the bridge findable by its id.
        /// </summary>
        public void Start()
        {
            lights = client.f();
            sensors = client.fd();
            groups = client.fe();
            scenes = client.ff();
            smartScenes = client.R();
            // A second Start disposes the old listener before making a new one, so only one stream
            // runs per instance.
            if (listener != null)
            {
                listener.Dispose();
            }
            listener = new EventstreamListener(bridgeId, key);
            listener.hueBridge = this;
            Thread Listening = new Thread(listener.Listen);
            // Background, so the listening thread does not keep the process alive on its own.
            Listening.IsBackground = true;
            Listening.Start();
            // Registered last, so Find never returns a bridge whose lists are still loading.
            lock (Bridges)
            {
                Bridges[bridgeId] = this;
            }
        }

        /// <summary>
        /// Ends the event stream and the client; the bridge can no longer be found.
        /// </summary>
        public void Stop()
        {
            lock (Bridges)
            {
                // Removed only when the entry is this instance, so stopping an older instance
                // leaves a newer one for the same id registered. Find's lock on the same table can
                // be taken again by this thread.
                if (Find(bridgeId) == this)
                {
                    Bridges.Remove(bridgeId);
                }
            }
            if (listener != null)
            {
                listener.Dispose();
            }
            client.Dispose();
        }

        public void Link(CrestronHueLight light)
        {
            Add(linkedLights, light);
        }

        public void Link(CrestronHueSensor sensor)
        {
            Add(linkedSensors, sensor);
        }

        public void Link(Group group)
        {
            Add(linkedGroups, group);
        }

        private static void Add<T>(List<T> list, T item)
        {
            // Locked because the same list is read by Each; an object already present is not added
            // twice.
            lock (list)
            {
                if (!list.Contains(item))
                {
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Passes a change on to each linked object that it matches.
        /// </summary>
        private static void Each<T>(List<T> list, Predicate<T> match, Action<T> change)
        {
            List<T> Matching;
            lock (list)
            {
                // Matches are copied under the lock and the changes run after it is released, so
                // the callbacks into SIMPL+ do not hold up Link.
                Matching = list.FindAll(match);
            }
            Matching.ForEach(change);
        }

        public void SetLightOn(string rid, bool on)
        {
            Each(linkedLights, x => x.LightId == rid, x => x.Switched(on));
        }

        public void SetLightBrightness(string rid, double brightness)
        {
            Each(linkedLights, x => x.LightId == rid, x => x.BrightnessChanged(brightness));
        }

        public void SetLightColour(string rid, double mirek, double x, double y)
        {
            Each(linkedLights, Item => Item.LightId == rid, Item => Item.ColourChanged(mirek, x, y));
        }

        public void SetLightTemperature(string rid, double mirek)
        {
            Each(linkedLights, x => x.LightId == rid, x => x.TemperatureChanged(mirek));
        }

        public void SetGroupOn(string rid, bool on)
        {
            Each(linkedGroups, x => x.GroupId == rid, x => x.Switched(on));
        }

        public void SetGroupBrightness(string rid, double brightness)
        {
            Each(linkedGroups, x => x.GroupId == rid, x => x.BrightnessChanged(brightness));
        }

        /// <summary>
        /// Each group looks for the scene among its own.
        /// </summary>
        public void SetScene(string rid)
        {
            Each(linkedGroups, x => true, x => x.SceneSet(rid));
        }

        public void SetSensorEnabled(string rid, bool enabled)
        {
            // Sensors are matched on a different member of Services for each kind of change: R for
            // enabled and motion, L for light level, M for temperature, u for battery and C for
            // contact.
            Each(linkedSensors, x => x.Services.R == rid, x => x.EnabledChanged(enabled));
        }

        public void SetMotionDetected(string rid)
        {
            Each(linkedSensors, x => x.Services.R == rid, x => x.MotionDetected());
        }

        public void SetLightLevel(string rid, int level)
        {
            Each(linkedSensors, x => x.Services.L == rid, x => x.LightLevelChanged(level));
        }

        public void SetTemperature(string rid, double temperature)
        {
            Each(linkedSensors, x => x.Services.M == rid, x => x.TemperatureChanged(temperature));
        }

        public void SetBatteryLevel(string rid, int level)
        {
            Each(linkedSensors, x => x.Services.u == rid, x => x.BatteryLevelChanged(level));
        }

        public void SetContact(string rid, bool contact)
        {
            Each(linkedSensors, x => x.Services.C == rid, x => x.ContactChanged(contact));
        }

        /// <summary>
        /// A percentage as a SIMPL+ analog, 0 to 65535.
        /// </summary>
        public static ushort ToAnalog(double percent)
        {
            // Clamped to 0-100 first: 100 or more gives 65535, below 0 gives 0, and 50 gives
            // 32767.5, which Math.Round takes to the even 32768.
            return (ushort)Math.Round(Math.Min(Math.Max(percent, 0.0), 100.0) / 100.0 * 65535.0);
        }
    }
}
