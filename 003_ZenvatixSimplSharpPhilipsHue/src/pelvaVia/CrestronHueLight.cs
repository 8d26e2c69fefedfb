using System;
using Zenvatix.SimplSharp.PhilipsHue.SPlus;

namespace pelvaVia
{
    /// <summary>
    /// One light, found on its bridge by display name. Commands go out with the fade time set
    /// last; state comes back through the SPlusDevice events.
    /// </summary>
    internal sealed class CrestronHueLight : ICrestronHueLightDevice
    {
        private const string Category = "PhilipsHue/CrestronHueLight";
        private SPlusDevice device;
        private string name;
        private Hue hue;
        private t light;
        private int duration;

        public string LightId
        {
            get { return light == null ? null : light.R; }
        }

        public void Initialise(SPlusDevice device, string name)
        {
            this.device = device;
            this.name = name;
        }

        /// <summary>
        /// Links the light when its bridge runs and holds a light of this name.
        /// </summary>
        public bool Refresh(string bridgeId)
        {
            Hue Bridge = Hue.Find(bridgeId);
            t Light = Bridge == null ? null : Bridge.lights.Find(x => x.L == name);
            if (Light == null)
            {
                HueLogger.Log(Category, "Refresh", "Light {0} not found on bridge {1}", name, bridgeId);
                return false;
            }
            hue = Bridge;
            light = Light;
            hue.Link(this);
            return true;
        }

        public void GetState()
        {
            if (light == null)
            {
                return;
            }
            a State = hue.client.ex(light.R);
            if (State == null)
            {
                return;
            }
            Switched(State.R);
            BrightnessChanged(State.L);
            ColourChanged(State.M, State.u, State.C);
            if (State.M > 0)
            {
                TemperatureChanged(State.M);
            }
        }

        public void LightOn()
        {
            if (light != null)
            {
                hue.client.R(light.R, true, duration);
            }
        }

        public void LightOff()
        {
            if (light != null)
            {
                hue.client.R(light.R, false, duration);
            }
        }

        /// <summary>
        /// The fade time comes in 100 ms steps; the bridge takes milliseconds.
        /// </summary>
        public void LightSetDurationTime(uint duration)
        {
            this.duration = (int)duration * 100;
        }

        public void LightSetBrightness(ushort brightness)
        {
            if (light != null)
            {
                hue.client.R(light.R, brightness, duration);
            }
        }

        public void LightSetColour(ushort brightness, ushort hue, ushort saturation)
        {
            if (light != null)
            {
                this.hue.client.R(light.R, brightness, hue, saturation, duration);
            }
        }

        public void LightSetColourTempK(ushort brightness, ushort tempK)
        {
            if (light != null)
            {
                hue.client.R(light.R, brightness, tempK, duration);
            }
        }

        public void Switched(bool on)
        {
            device.LightSwitched(on);
        }

        public void BrightnessChanged(double brightness)
        {
            device.LightBrightnessChanged(Hue.ToAnalog(brightness));
        }

        /// <summary>
        /// Hue (degrees) and saturation (0 to 1) are worked out from x and y, and sent as 0 to
        /// 65535; the colour temperature goes with them in kelvin.
        /// </summary>
        public void ColourChanged(double mirek, double x, double y)
        {
            double[] Hsv = ColourConverter.To_CIE_RGB(x, y, 1.0);
            device.LightColourChanged(ToKelvin(mirek), (ushort)Math.Round(Math.Min(Hsv[0], 360.0) / 360.0 * 65535.0), (ushort)Math.Round(Math.Min(Hsv[1], 1.0) * 65535.0));
        }

        public void TemperatureChanged(double mirek)
        {
            device.LightTempChanged(ToKelvin(mirek));
        }

        private static ushort ToKelvin(double mirek)
        {
            return mirek > 0 ? (ushort)(1000000 / (int)mirek) : (ushort)0;
        }
    }
}
