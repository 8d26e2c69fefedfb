/*
 * Ties one named sensor device on a running bridge to its SIMPL+ device object. Refresh looks the
 * sensor up on the bridge found by id and links itself there. After that, the bridge's event
 * stream calls the change methods, and GetState reads current values on demand; both paths end in
 * the same device calls. Until a Refresh succeeds, GetState, SensorTurnOn and SensorTurnOff do
 * nothing.
 */
using System;
using Zenvatix.SimplSharp.PhilipsHue.SPlus;

namespace pelvaVia
{
    /// <summary>
    /// One sensor device, found on its bridge by name, with whichever of the motion, light level,
    /// temperature, contact and power services it has.
    /// </summary>
    internal sealed class CrestronHueSensor : ICrestronHueSensorDevice
    {
        private const string Category = "PhilipsHue/CrestronHueSensor";
        private SPlusDevice device;
        private string name;
        private Hue hue;

        /// <summary>
        /// Public so the bridge can match incoming event ids against its members.
        /// </summary>
        public l Services { get; private set; }

        public void Initialise(SPlusDevice device, string name)
        {
            this.device = device;
            this.name = name;
        }

        public bool Refresh(string bridgeId)
        {
            Hue Bridge = Hue.Find(bridgeId);
            // List.Find keeps the first sensor whose c equals the name, so with duplicate names
            // only the first is used.
            l Sensor = Bridge == null ? null : Bridge.sensors.Find(x => x.c == name);
            if (Sensor == null)
            {
                HueLogger.Log(Category, "Refresh", "Sensor {0} not found on bridge {1}", name, bridgeId);
                // A failed lookup leaves any earlier bridge and Services in place.
                return false;
            }
            hue = Bridge;
            Services = Sensor;
            // Link ignores an object that is already linked, so calling Refresh again adds no
            // second entry.
            hue.Link(this);
            return true;
        }

        public void GetState()
        {
            if (Services == null)
            {
                return;
            }
            // Each value is reported only when Services holds a non-empty id for it, so a sensor
            // lacking one of those members sends nothing for it.
            G State = hue.client.f(Services.R, Services.L, Services.M, Services.C);
            if (State != null)
            {
                if (!string.IsNullOrEmpty(Services.R))
                {
                    EnabledChanged(State.R);
                }
                if (!string.IsNullOrEmpty(Services.L))
                {
                    LightLevelChanged(State.L);
                }
                if (!string.IsNullOrEmpty(Services.M))
                {
                    TemperatureChanged(State.M);
                }
                if (!string.IsNullOrEmpty(Services.C))
                {
                    ContactChanged(State.u);
                }
            }
            // The battery level is read by a separate call, which still runs when the first read
            // gave null.
            if (!string.IsNullOrEmpty(Services.u))
            {
                e Power = hue.client.ez(Services.u);
                if (Power != null)
                {
                    BatteryLevelChanged(Power.R);
                }
            }
        }

        public void SensorTurnOn()
        {
            if (Services != null)
            {
                hue.client.f(Services.R, true);
            }
        }

        public void SensorTurnOff()
        {
            if (Services != null)
            {
                hue.client.f(Services.R, false);
            }
        }

        public void EnabledChanged(bool enabled)
        {
            device.SensorIsEnabled(enabled);
        }

        public void MotionDetected()
        {
            device.MotionSensorTriggered();
        }

        public void LightLevelChanged(int level)
        {
            device.LightLevelChanged((ushort)level);
        }

        /// <summary>
        /// Sent in tenths of a degree Celsius: 21.5 gives 215.
        /// </summary>
        public void TemperatureChanged(double temperature)
        {
            // Rounded before the cast: 21.46 becomes 214.6 and then 215.
            device.SensorTempUpdated((ushort)(int)Math.Round(temperature * 10.0));
        }

        public void ContactChanged(bool contact)
        {
            device.SensorContactUpdated(contact);
        }

        public void BatteryLevelChanged(int level)
        {
            device.BatteryLevelUpdated((ushort)level);
        }
    }
}
