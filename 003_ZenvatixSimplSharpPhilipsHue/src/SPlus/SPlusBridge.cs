/*
 * Wraps one CrestronHueBridge behind SIMPL+ friendly types, turning SimplSharpString arguments
 * into strings and passing each call straight through. The bridge is created in the constructor,
 * and Initialise hands it the address and licence.
 */
using Crestron.SimplSharp;
using pelvaVia;

namespace Zenvatix.SimplSharp.PhilipsHue.SPlus
{
    public class SPlusBridge
    {
        private CrestronHueBridge bridge;

        public SPlusBridge()
        {
            bridge = new CrestronHueBridge();
        }

        public void Initialise(SimplSharpString ipAddress, SimplSharpString Licence)
        {
            bridge.Initialise(ipAddress.ToString(), Licence.ToString());
        }

        public void Debug(ushort isOn)
        {
            bridge.Debug(isOn);
        }

        public void RePair()
        {
            bridge.RePair();
        }

        public ushort IsRegistered()
        {
            return bridge.IsRegistered();
        }

        public SimplSharpString GetBridgeId()
        {
            return bridge.GetBridgeId();
        }
    }
}
