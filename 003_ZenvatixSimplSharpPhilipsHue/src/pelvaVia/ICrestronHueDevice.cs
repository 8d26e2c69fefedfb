/*
 * Declares the contracts for device wrappers: each is initialised with an SPlusDevice and a name,
 * refreshed for a bridge id and asked for its state; lights add switching, duration, brightness,
 * colour and temperature setters, sensors add turning on and off.
 */
using Zenvatix.SimplSharp.PhilipsHue.SPlus;

namespace pelvaVia
{
    internal interface ICrestronHueDevice
    {
        void Initialise(SPlusDevice device, string name);
        bool Refresh(string bridgeId);
        void GetState();
    }

    internal interface ICrestronHueLightDevice : ICrestronHueDevice
    {
        void LightOn();
        void LightOff();
        void LightSetDurationTime(uint duration);
        void LightSetBrightness(ushort brightness);
        void LightSetColour(ushort brightness, ushort hue, ushort saturation);
        void LightSetColourTempK(ushort brightness, ushort tempK);
    }

    internal interface ICrestronHueSensorDevice : ICrestronHueDevice
    {
        void SensorTurnOn();
        void SensorTurnOff();
    }
}
