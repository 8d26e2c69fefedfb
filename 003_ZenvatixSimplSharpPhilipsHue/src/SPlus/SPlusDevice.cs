/*
 * Lets SIMPL+ drive one Hue light or sensor through a single object chosen by a numeric kind code.
 * Initialise must run first: it stores the kind, creates the matching device and gives it this
 * wrapper and the name, and every later method uses that device field. Command methods check the
 * kind and cast the device to its light or sensor interface before forwarding, so a call that does
 * not fit the kind does nothing. The *Changed and *Updated methods pack plain values into
 * SPlusDeviceEventArgs, with bools as 0 or 1, and raise the matching event.
 */
using Crestron.SimplSharp;
using pelvaVia;

namespace Zenvatix.SimplSharp.PhilipsHue.SPlus
{
    public class SPlusDevice
    {
        /// <summary>
        /// Kind codes passed to Initialise; codes 0 and 1 both create a light object, but several
        /// light commands and events below act only for 0.
        /// </summary>
        private const ushort Light = 0;
        private const ushort ColourLight = 1;
        private const ushort Sensor = 2;

        /// <summary>
        /// Set by Initialise; until then it is null, so calling any other method first throws a
        /// NullReferenceException.
        /// </summary>
        private ICrestronHueDevice device;
        /// <summary>
        /// Stored by Initialise and compared by the command and event methods to decide whether
        /// they act.
        /// </summary>
        private ushort deviceKind;

        #region public methods
        public void Initialise(SimplSharpString deviceName, ushort deviceType)
        {
            this.deviceKind = deviceType;
            // Kinds 0 and 1 create the same light type; they differ only in which commands and
            // events later accept the kind.
            switch (this.deviceKind)
            {
                case Light:this.device = new CrestronHueLight();
                    break;
                case ColourLight: this.device = new CrestronHueLight();
                    break;
                case Sensor: this.device = new CrestronHueSensor();
                    break;
                default:
                    break;
            }

            // Passes this wrapper to the device along with its name, giving the device a reference
            // back to the object SIMPL+ holds.
            this.device.Initialise(this, deviceName.ToString());
        }

        /// <summary>
        /// Returns 1 when the device's Refresh against the given bridge id reports true, reading
        /// state through GetState first; otherwise it returns 0 and reads nothing.
        /// </summary>
        public ushort Refresh(SimplSharpString parentBridgeId)
        {
            if (this.device.Refresh(parentBridgeId.ToString()))
            {
                this.GetState();
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Has no kind check, so lights and sensors alike are asked for their state.
        /// </summary>
        public void GetState()
        {
            this.device.GetState();
        }

        /// <summary>
        /// Acts for kinds 0 and 1; the cast to the light interface happens only after the kind
        /// check, so a sensor never reaches it.
        /// </summary>
        public void SetOn()
        {
            if (this.deviceKind == SPlusDevice.Light ||
                this.deviceKind == SPlusDevice.ColourLight)
            {
                ((ICrestronHueLightDevice)this.device).LightOn();
            }
        }

        /// <summary>
        /// This and the brightness, colour and colour-temperature setters below forward only for
        /// kind 0; for kind 1 and sensors the call returns with no effect.
        /// </summary>
        public void SetDurationTime(uint duration)
        {
            if (this.deviceKind == SPlusDevice.Light)
            {
                ((ICrestronHueLightDevice)this.device).LightSetDurationTime(duration);
            }
        }

        public void SetBrightness(ushort brightness)
        {
            if (this.deviceKind == SPlusDevice.Light)
            {
                ((ICrestronHueLightDevice)this.device).LightSetBrightness(brightness);
            }
        }

        /// <summary>
        /// Brightness, hue and saturation go to the light together in one call, in that order.
        /// </summary>
        public void SetColour(ushort brightness, ushort hue, ushort saturation)
        {
            if (this.deviceKind == SPlusDevice.Light)
            {
                ((ICrestronHueLightDevice)this.device).LightSetColour(brightness, hue, saturation);
            }
        }

        public void SetColourTempK(ushort brightness,ushort tempK)
        {
            if (this.deviceKind == SPlusDevice.Light)
            {
                ((ICrestronHueLightDevice)this.device).LightSetColourTempK(brightness ,tempK);
            }
        }

        public void SetOff()
        {
            if (this.deviceKind == SPlusDevice.Light ||
                this.deviceKind == SPlusDevice.ColourLight)
            {
                ((ICrestronHueLightDevice)this.device).LightOff();
            }
        }

        /// <summary>
        /// Only kind 2 accepts this; the device is cast to the sensor interface just in that case.
        /// </summary>
        public void SetEnabled()
        {
            if(this.deviceKind == SPlusDevice.Sensor)
            {
                ((ICrestronHueSensorDevice)this.device).SensorTurnOn();
            }
        }

        public void SetDisabled()
        {
            if (this.deviceKind == SPlusDevice.Sensor)
            {
                ((ICrestronHueSensorDevice)this.device).SensorTurnOff();
            }
        }

        #endregion

        #region events

        public event SPlusDeviceEventHandler LightSwitch;

        /// <summary>
        /// Raises LightSwitch for kinds 0 and 1 with IsOn set to 1 for true and 0 for false;
        /// nothing is raised for a sensor or when no handler is subscribed.
        /// </summary>
        public void LightSwitched(bool isOn)
        {
            if (this.deviceKind == SPlusDevice.Light ||
                this.deviceKind == SPlusDevice.ColourLight)
            {
                // Invoking an event with no subscribers would throw, so each raiser checks for
                // null first.
                if (this.LightSwitch != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    if (isOn)
                    {
                        args.IsOn = 1;
                    }
                    else
                    {
                        args.IsOn = 0;
                    }

                    this.LightSwitch(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler LightBrightness;

        /// <summary>
        /// Raised only for kind 0, matching the setters; a kind 1 light never gets this event.
        /// </summary>
        public void LightBrightnessChanged(ushort value)
        {
            if (this.deviceKind == SPlusDevice.Light)
            {
                if (this.LightBrightness != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    args.Brightness = value;
                    this.LightBrightness(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler LightColour;

        /// <summary>
        /// The first argument is stored as TempK, so the temperature travels with Hue and
        /// Saturation in a single event.
        /// </summary>
        public void LightColourChanged(ushort temp, ushort hue, ushort saturation)
        {
            if (this.deviceKind == SPlusDevice.Light)
            {
                if (this.LightColour != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    args.TempK = temp;
                    args.Hue = hue;
                    args.Saturation = saturation;
                    this.LightColour(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler LightTemp;

        /// <summary>
        /// Carries only the colour temperature in TempK, and only for kind 0.
        /// </summary>
        public void  LightTempChanged(ushort temp)
        {
            if (this.deviceKind == SPlusDevice.Light)
            {
                if (this.LightTemp != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    args.TempK = temp;
                    this.LightTemp(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler MotionDetected;

        /// <summary>
        /// Raises MotionDetected with null args, so handlers must not read fields from them.
        /// </summary>
        public void MotionSensorTriggered()
        {
             if (this.deviceKind == SPlusDevice.Sensor)
             {
                 if (this.MotionDetected != null)
                 {
                     this.MotionDetected(this, null);
                 }
             }
        }

        public event SPlusDeviceEventHandler SensorEnabledChanged;

        /// <summary>
        /// For sensors only, turns the bool into IsEnabled, for example true gives 1 and false
        /// gives 0.
        /// </summary>
        public void SensorIsEnabled(bool isEnabled)
        {
            if (this.deviceKind == SPlusDevice.Sensor)
            {
                if (this.SensorEnabledChanged != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    if (isEnabled)
                    {
                        args.IsEnabled = 1;
                    }
                    else
                    {
                        args.IsEnabled = 0;
                    }

                    this.SensorEnabledChanged(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler LightLevel;

        public void LightLevelChanged(ushort lightLevel)
        {
            if (this.deviceKind == SPlusDevice.Sensor)
            {
                if (this.LightLevel != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    args.LightLevel = lightLevel;
                    this.LightLevel(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler SensorTemp;

        /// <summary>
        /// The value goes into SensorTemp rather than TempK, keeping sensor and light temperatures
        /// in separate fields.
        /// </summary>
        public void SensorTempUpdated(ushort temp)
        {
            if (this.deviceKind == SPlusDevice.Sensor)
            {
                if (this.SensorTemp != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    args.SensorTemp = temp;
                    this.SensorTemp(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler SensorContact;

        public void SensorContactUpdated(bool contact)
        {
            if (this.deviceKind == SPlusDevice.Sensor)
            {
                if (this.SensorContact != null)
                {
                    SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                    // Same 0 or 1 mapping as the other flags, written as a conditional; a false
                    // contact gives 0.
                    args.HasContact = (ushort)(contact ? 1 : 0);
                    this.SensorContact(this, args);
                }
            }
        }

        public event SPlusDeviceEventHandler BatteryLevel;

        /// <summary>
        /// The one event raiser with no kind check: a device of any kind with a subscriber passes
        /// its battery level on.
        /// </summary>
        public void BatteryLevelUpdated(ushort level)
        {
            if (this.BatteryLevel != null)
            {
                SPlusDeviceEventArgs args = new SPlusDeviceEventArgs();
                args.BatteryLevel = level;
                this.BatteryLevel(this, args);
            }
        }

        #endregion
    }
}
