/*
 * Event argument types and matching delegate signatures for passing device, group and scene-name
 * updates out to SIMPL+, with every numeric value carried as a ushort and names as strings;
 * nothing here raises the events.
 */
using System;

namespace Zenvatix.SimplSharp.PhilipsHue.SPlus
{
    /// <summary>
    /// Values travel as ushort because SIMPL+ has no bool or double type.
    /// </summary>
    public class SPlusDeviceEventArgs : EventArgs
    {
        public ushort IsOn { get; set; }
        public ushort Brightness { get; set; }
        public ushort TempK { get; set; }
        public ushort Hue { get; set; }
        public ushort Saturation { get; set; }
        public ushort IsEnabled { get; set; }
        public ushort LightLevel { get; set; }
        public ushort SensorTemp { get; set; }
        public ushort HasContact { get; set; }
        public ushort BatteryLevel { get; set; }
    }

    public delegate void SPlusDeviceEventHandler(object sender, SPlusDeviceEventArgs args);

    /// <summary>
    /// Group updates carry the on state, brightness and current scene name together in one object.
    /// </summary>
    public class SPlusGroupEventArgs : EventArgs
    {
        public ushort IsOn { get; set; }
        public ushort Brightness { get; set; }
        public string SceneName { get; set; }
    }

    public delegate void SPlusGroupEventHandler(object sender, SPlusGroupEventArgs args);

    /// <summary>
    /// Pairs Num with a scene name so a single event can set one numbered name.
    /// </summary>
    public class SPlusSceneNameArgs : EventArgs
    {
        public ushort Num { get; set; }
        public string SceneName { get; set; }
    }

    public delegate void SPlusSceneNameHandler(object sender, SPlusSceneNameArgs args);
}
